namespace Analytics.Events.FAC {
    /// <summary>
    /// A PayPal click on the unlimited purchase option; Action is the analytics action it is sent under.
    /// </summary>
    public class InfinitePackPayPalUnlimitedClickEvent : IEvent {
        public string Action => "pay_selected_unlimited";
    }
}

namespace Analytics.Events.FAC {
    /// <summary>
    /// A PayPal click on the one-year purchase option; Action is the analytics action it is sent under.
    /// </summary>
    public class InfinitePackPayPalOneYearClickEvent : IEvent {
        public string Action => "pay_selected_one_year";
    }
}

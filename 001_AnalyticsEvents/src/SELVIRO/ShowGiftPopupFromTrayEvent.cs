namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gift popup shown from the tray; it carries no data.
    /// </summary>
    public class ShowGiftPopupFromTrayEvent : IEvent
    {
    }
}

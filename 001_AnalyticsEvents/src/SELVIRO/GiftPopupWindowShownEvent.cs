namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The gift activation success window shown; it carries no data.
    /// </summary>
    public class GiftPopupWindowShownEvent : IEvent
    {
    }
}

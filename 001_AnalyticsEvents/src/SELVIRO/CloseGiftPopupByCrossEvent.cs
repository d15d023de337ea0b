namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The tray gift popup closed by its cross; it carries no data.
    /// </summary>
    public class CloseGiftPopupByCrossEvent : IEvent
    {
    }
}

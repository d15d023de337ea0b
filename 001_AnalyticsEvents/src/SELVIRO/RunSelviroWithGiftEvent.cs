namespace Analytics.Events.SELVIRO
{
    /// <summary>
    /// The tray gift popup clicked to run the program with the gift; it carries no data.
    /// </summary>
    public class RunSelviroWithGiftEvent : IEvent
    {
    }
}

/*
 * Holds one format string, which is set once when the event is constructed.
 */
namespace Analytics.Events.SELVIRO
{
    public class ShowFileInFolderClickEvent : IEvent
    {
        public ShowFileInFolderClickEvent(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }
}

/*
 * An event that holds a media description typed as object, stored as given with no conversion.
 */
namespace Analytics.Events.SELVIRO
{
    public class OpenWithFileEvent : IEvent
    {
        public OpenWithFileEvent(object mediaDescription)
        {
            MediaDescription = mediaDescription;
        }

        public object MediaDescription { get; }
    }
}

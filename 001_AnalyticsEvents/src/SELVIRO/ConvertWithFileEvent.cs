/*
 * Carries an arbitrary object as its media description; no type constraint is placed on it.
 */
namespace Analytics.Events.SELVIRO
{
    public class ConvertWithFileEvent : IEvent
    {
        public ConvertWithFileEvent(object mediaDescription)
        {
            MediaDescription = mediaDescription;
        }

        public object MediaDescription { get; }
    }
}

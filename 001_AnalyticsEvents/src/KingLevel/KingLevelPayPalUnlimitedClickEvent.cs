
/*
 * Holds an App value passed at construction, which cannot be reassigned afterwards.
 */
namespace Analytics.Events.KingLevel
{
    public class KingLevelPayPalUnlimitedClickEvent : IEvent
    {
        public App Application { get; }

        public KingLevelPayPalUnlimitedClickEvent(App application)
        {
            Application = application;
        }
    }
}

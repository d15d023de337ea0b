
/*
 * Carries an App value given to the constructor and exposed through a get-only property.
 */
namespace Analytics.Events.KingLevel
{
    public class KingLevelFastSpringUnlimitedClickEvent : IEvent
    {
        public App Application { get; }

        public KingLevelFastSpringUnlimitedClickEvent(App application)
        {
            Application = application;
        }
    }
}


/*
 * Carries an App value, which is set once by the constructor.
 */
namespace Analytics.Events.KingLevel
{
    public class KingLevelClosed : IEvent
    {
        public App Application { get; }

        public KingLevelClosed(App application)
        {
            Application = application;
        }
    }
}

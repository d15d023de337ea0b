
/*
 * Holds an App value that is fixed when the event is created.
 */
namespace Analytics.Events.KingLevel
{
    public class KingLevelOpened : IEvent
    {
        public App Application { get; }

        public KingLevelOpened(App application)
        {
            Application = application;
        }
    }
}

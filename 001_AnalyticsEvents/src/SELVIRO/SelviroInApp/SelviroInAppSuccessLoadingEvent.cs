/*
 * Holds a pack name and a loading time in whole seconds, both fixed at construction and stored
 * exactly as passed, with no range or null check.
 */
namespace Analytics.Events.SELVIRO.SelviroInApp {
    public class SelviroInAppSuccessLoadingEvent : IEvent {
        public SelviroInAppSuccessLoadingEvent(string packName, int loadingTimeInSeconds) {
            PackName = packName;
            LoadingTimeInSeconds = loadingTimeInSeconds;
        }

        public string PackName { get; }
        public int LoadingTimeInSeconds { get; }
    }
}

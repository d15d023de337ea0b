/*
 * Carries only a pack name, which is set once in the constructor and is read-only afterwards.
 */
namespace Analytics.Events.SELVIRO.SelviroInApp {
    public class SelviroInAppStartLoadingEvent : IEvent {
        public SelviroInAppStartLoadingEvent(string packName) {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

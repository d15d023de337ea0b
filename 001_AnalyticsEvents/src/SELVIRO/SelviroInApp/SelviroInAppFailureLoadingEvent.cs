/*
 * Immutable event holding one pack name; no other data is recorded with it.
 */
namespace Analytics.Events.SELVIRO.SelviroInApp {
    public class SelviroInAppFailureLoadingEvent : IEvent {
        public SelviroInAppFailureLoadingEvent(string packName) {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

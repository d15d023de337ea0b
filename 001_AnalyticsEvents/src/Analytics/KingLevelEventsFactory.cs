/*
 * Creates King level events bound to the App passed at construction, so every event from one
 * factory carries that same application. Each call returns a new event instance, and the factory
 * keeps no state besides that application reference.
 */
using Analytics.Events.KingLevel;

namespace Analytics {
    /// <summary>
    /// Builds the King level events for one application.
    /// </summary>
    public class KingLevelEventsFactory : IKingLevelEventsFactory {
        private readonly App _application;

        public KingLevelEventsFactory(App application) {
            _application = application;
        }

        public KingLevelOpened CreateKingLevelOpenedEvent() {
            return new KingLevelOpened(_application);
        }

        public KingLevelClosed CreateKingLevelClosedEvent() {
            return new KingLevelClosed(_application);
        }

        public KingLevelFastSpringUnlimitedClickEvent CreateKingLevelFastSpringUnlimitedClickEvent() {
            return new KingLevelFastSpringUnlimitedClickEvent(_application);
        }

        public KingLevelPayPalUnlimitedClickEvent CreateKingLevelPayPalUnlimitedClickEvent() {
            return new KingLevelPayPalUnlimitedClickEvent(_application);
        }
    }
}

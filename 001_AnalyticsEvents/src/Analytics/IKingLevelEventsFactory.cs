/*
 * Declares four parameterless methods, each returning a new object of one KingLevel event type:
 * opened, closed, and two kinds of click event.
 */
using Analytics.Events.KingLevel;

namespace Analytics {
    public interface IKingLevelEventsFactory {
        KingLevelOpened CreateKingLevelOpenedEvent();
        KingLevelClosed CreateKingLevelClosedEvent();
        KingLevelFastSpringUnlimitedClickEvent CreateKingLevelFastSpringUnlimitedClickEvent();
        KingLevelPayPalUnlimitedClickEvent CreateKingLevelPayPalUnlimitedClickEvent();
    }
}

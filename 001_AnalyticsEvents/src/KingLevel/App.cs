/*
 * Lists two app values, Selviro (0) and Fvd (1), under default enum numbering.
 */
namespace Analytics.Events.KingLevel {
    public enum App {
        Selviro,
        Fvd
    }
}

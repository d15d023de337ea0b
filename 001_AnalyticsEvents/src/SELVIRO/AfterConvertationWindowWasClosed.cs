/*
 * Declares an IEvent with no members; only its type can tell events apart.
 */
namespace Analytics.Events.SELVIRO
{
    public class AfterConvertationWindowWasClosed : IEvent
    {
    }
}

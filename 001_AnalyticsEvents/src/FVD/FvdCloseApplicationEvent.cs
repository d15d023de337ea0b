/*
 * Empty IEvent implementation; the type identifies the occurrence.
 */
namespace Analytics.Events.FVD
{
    public class FvdCloseApplicationEvent : IEvent
    {
    }
}

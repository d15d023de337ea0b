/*
 * Declares a data-free event type; only its class identifies it.
 */
namespace Analytics.Events.FVD
{
    public class FreeFvdForBrazilDownloadCompleteEvent : IEvent
    {
        public FreeFvdForBrazilDownloadCompleteEvent()
        {
        }
    }
}

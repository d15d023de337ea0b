/*
 * An event carrying one pack name string, fixed at construction.
 */
namespace Analytics.Events.SELVIRO
{
    public class ShowPackOfferEvent : IEvent
    {
        public ShowPackOfferEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

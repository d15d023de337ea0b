/*
 * Event holding one pack name, read-only after the constructor stores it.
 */
namespace Analytics.Events.FVD
{
    public class ShowOfferDiscountEvent : IEvent
    {
        public ShowOfferDiscountEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

/*
 * Event carrying one pack name, fixed at construction and stored without a null check.
 */
namespace Analytics.Events.FVD
{
    public class ClickCardDiscountEvent : IEvent
    {
        public ClickCardDiscountEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

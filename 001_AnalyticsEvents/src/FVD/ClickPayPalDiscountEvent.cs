/*
 * Same shape as the card discount click: one read-only pack name, set once.
 */
namespace Analytics.Events.FVD
{
    public class ClickPayPalDiscountEvent : IEvent
    {
        public ClickPayPalDiscountEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}

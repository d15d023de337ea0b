/*
 * An event holding one double price, set once at construction with no range or sign check.
 */
namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingPayPalUnlimitedClickEvent : IEvent
    {
        public RemoveBrandingPayPalUnlimitedClickEvent(double price)
        {
            Price = price;
        }

        public double Price { get; }
    }
}

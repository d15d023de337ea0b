/*
 * An event holding one double price, set once at construction with no range or sign check.
 */
namespace Analytics.Events.SELVIRO
{
    public class RemoveBrandingFastSpringOneYearClickEvent : IEvent
    {
        public RemoveBrandingFastSpringOneYearClickEvent(double price)
        {
            Price = price;
        }

        public double Price { get; }
    }
}

/*
 * An offer that also exposes an earlier price to compare against.
 */
namespace Monetization.Payments
{
    public interface  IOfferWithPreviousPrice : IOffer
    {
        double PreviousPrice { get; }
    }
}

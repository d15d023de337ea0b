/*
 * Produces a payment link string for the given payment info.
 */
namespace Monetization.Payments
{
    public interface ILinkGenerator
    {
        string GenerateLinkFor(IPaymentInfo paymentInfo);
    }
}

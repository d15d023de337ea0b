/*
 * Offer terms: one-year, unlimited, subscription lengths, original and static prolongation.
 */
namespace Monetization.Payments
{
    public enum OfferType
    {
        OneYear,
        Unlimited,
        SubscriptionMonth,
        SubscriptionSixMonths,
        Subscription,
        Original,
        StaticProlongation
    }
}

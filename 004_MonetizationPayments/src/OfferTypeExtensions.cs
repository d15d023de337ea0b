/*
 * Tests an offer type for Unlimited and maps offer types to snake_case analytics labels. Only four
 * types have labels. Any other value, such as an undefined cast, throws
 * ArgumentOutOfRangeException, so each new OfferType needs a case here.
 */
using System;

namespace Monetization.Payments
{
    public static class OfferTypeExtensions
    {
        public static bool IsUnlimited(this OfferType offerType)
        {
            return offerType == OfferType.Unlimited;
        }

        public static string ToAnalyticsString(this OfferType offerType)
        {
            switch (offerType)
            {
                case OfferType.OneYear:
                    return "one_year";
                case OfferType.Unlimited:
                    return "unlimited";
                case OfferType.SubscriptionMonth:
                    return "subscription_one_month";
                case OfferType.SubscriptionSixMonths:
                    return "subscription_six_months";
                default:
                    throw new ArgumentOutOfRangeException("offerType", offerType, null);
            }
        }
    }
}

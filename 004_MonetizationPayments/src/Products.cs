/*
 * Product identifiers, each pinned to an explicit number, grouped by pack with unlimited,
 * one-year, sale and subscription variants.
 */
namespace Monetization.Payments
{
    /// <summary>
    /// Numbers run from 0 to 71 without gaps; a new member should take 72 so existing numbers keep
    /// their meaning.
    /// </summary>
    public enum Products
    {
        /// <summary>
        /// Zero is also default(Products), so an uninitialized value reads as Unknown.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// The Infinite and Mega packs have unlimited and one-year members but no sale member.
        /// </summary>
        InfinitePackUnlimited = 1,
        InfinitePackOneYear = 2,

        MegaPackUnlimited = 3,
        MegaPackOneYear = 4,

        WebPackUnlimited = 5,
        WebPackOneYear = 6,
        WebPackSale = 7,

        GoldPackUnlimited = 8,
        GoldPackOneYear = 9,
        GoldPackSale = 10,

        RemoveBrandingPackUnlimited = 11,
        RemoveBrandingPackOneYear = 12,
        RemoveBrandingPackSale = 13,

        SubtitlesPackUnlimited = 14,
        SubtitlesPackOneYear = 15,
        SubtitlesPackSale = 16,

        SuperSpeedPackUnlimited = 17,
        SuperSpeedPackOneYear = 18,
        SuperSpeedPackSale = 19,

        Mp3PackUnlimited = 20,
        Mp3PackOneYear = 21,
        Mp3PackSale = 22,

        /// <summary>
        /// Two standalone products between the pack triples and the subscription block.
        /// </summary>
        SelviroKingLevel = 23,
        SuperSalePack = 24,

        /// <summary>
        /// Seven packs with four members each: one-month and six-month subscriptions plus their
        /// preselected forms, numbered 25 through 52.
        /// </summary>
        GoldPackOneMonthSubscription = 25,
        GoldPackSixMonthsSubscription = 26,
        GoldPackOneMonthPreselected = 27,
        GoldPackSixMonthsPreselected = 28,
        SuperSpeedPackOneMonthSubscription = 29,
        SuperSpeedPackSixMonthsSubscription = 30,
        SuperSpeedPackOneMonthPreselected = 31,
        SuperSpeedPackSixMonthsPreselected = 32,
        WebPackOneMonthSubscription = 33,
        WebPackSixMonthsSubscription = 34,
        WebPackOneMonthPreselected = 35,
        WebPackSixMonthsPreselected = 36,
        MegaPackOneMonthSubscription = 37,
        MegaPackSixMonthsSubscription = 38,
        MegaPackOneMonthPreselected = 39,
        MegaPackSixMonthsPreselected = 40,
        Mp3PackOneMonthSubscription = 41,
        Mp3PackSixMonthsSubscription = 42,
        Mp3PackOneMonthPreselected = 43,
        Mp3PackSixMonthsPreselected = 44,
        RemoveBrandingPackOneMonthSubscription = 45,
        RemoveBrandingPackSixMonthsSubscription = 46,
        RemoveBrandingPackOneMonthPreselected = 47,
        RemoveBrandingPackSixMonthsPreselected = 48,
        SubtitlesPackOneMonthSubscription = 49,
        SubtitlesPackSixMonthsSubscription = 50,
        SubtitlesPackOneMonthPreselected = 51,
        SubtitlesPackSixMonthsPreselected = 52,

        /// <summary>
        /// RemoveBranding new-design products: two subscription lengths and unlimited.
        /// </summary>
        RemoveBrandingPackNewDesignOneMonthSubscription = 53,
        RemoveBrandingPackNewDesignSixMonthsSubscription = 54,
        RemoveBrandingPackNewDesignUnlimited = 55,

        PremiumUnlimited = 56,
        PremiumOneYear = 57,
        PremiumSale = 58,

        ConversionPremiumUnlimited = 59,
        ConversionPremiumOneYear = 60,
        ConversionPremiumSale = 61,

        /// <summary>
        /// Fvd-prefixed members reuse the unlimited, one-year and sale pattern.
        /// </summary>
        FvdRemoveBrandingPackUnlimited = 62,
        FvdRemoveBrandingPackOneYear = 63,
        FvdRemoveBrandingPackSale = 64,

        FvdKingLevel = 65,
        FvdRemoveBrandingSubscriptionMonth = 66,
        FvdPremiumPackSubscriptionMonth = 67,

        /// <summary>
        /// FvdTotalPack adds a fourth, bare member after its triple.
        /// </summary>
        FvdTotalPackUnlimited = 68,
        FvdTotalPackOneYear = 69,
        FvdTotalPackSale = 70,
        FvdTotalPack = 71
    }
}

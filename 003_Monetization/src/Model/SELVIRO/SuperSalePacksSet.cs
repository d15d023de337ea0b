namespace Monetization.Model.SELVIRO
{
    /// <summary>
    /// describes, which pack contains of SuperSale
    /// </summary>
    public enum SuperSalePacksSet
    {
        /// <summary>
        /// PRO (GOLD) pack, Branding, PremiumSubtitles
        /// </summary>
        GoldBrandingPremium,
        /// <summary>
        /// Premium Subtitles pack
        /// </summary>
        PremiumSubtitles,
        /// <summary>
        /// PRO Subtitles pack, Premium
        /// </summary>
        GoldSubtitlesPremium
    }
}

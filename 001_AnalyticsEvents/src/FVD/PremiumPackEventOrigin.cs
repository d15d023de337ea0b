/*
 * Explicit numbers keep each member's value if the members are reordered; default(0) is Help.
 */
namespace Analytics.Events.FVD
{
    public enum PremiumPackEventOrigin
    {
        Help = 0,
        Download = 1,
        MainPageBanner = 2,
        DownloadFasterBanner = 3,
        SelectSpeed = 4,
        SelectPremiumConversionFormat = 5
    }
}

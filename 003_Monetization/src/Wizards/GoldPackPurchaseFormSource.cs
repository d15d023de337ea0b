/*
 * Names the places a gold pack purchase form can be opened from.
 */
namespace Monetization.Wizards
{
    public enum GoldPackPurchaseFormSource
    {
        FromMenu, FromAds, FromDvd, FromConversion, FromCustomWatermark
    }
}

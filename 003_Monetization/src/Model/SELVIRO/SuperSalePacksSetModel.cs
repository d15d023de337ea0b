/*
 * Chooses which super-sale bundle to offer from whether three licenses are valid (gold pack,
 * subtitles pack, remove branding), and gives it a list price. Each read of SuperSalePacksSet or
 * Price queries the license managers again, so the result follows the current license state.
 * DiscountPrice is just the packPrice passed to the constructor.
 */
using Common.Tools.License;

namespace Monetization.Model.SELVIRO
{
    public class SuperSalePacksSetModel
    {
        #region fields
        private readonly ILicenseManager _goldPackLicenseManager;
        private readonly ILicenseManager _subtitlesPackLicenseManager;
        private readonly ILicenseManager _removeBrandingLicenseManager;
        #endregion

        #region ctor
        public SuperSalePacksSetModel(
            double packPrice,
            ILicenseManager goldPackLicenseManager,
            ILicenseManager subtitlesPackLicenseManager,
            ILicenseManager removeBrandingLicenseManager)
        {
            DiscountPrice = packPrice;

            _goldPackLicenseManager = goldPackLicenseManager;
            _subtitlesPackLicenseManager = subtitlesPackLicenseManager;
            _removeBrandingLicenseManager = removeBrandingLicenseManager;
        }
        #endregion
        #region properties
        /// <summary>
        /// The list price is 38 only for the PremiumSubtitles set and 57 for every other set. It
        /// does not depend on DiscountPrice.
        /// </summary>
        public int Price => SuperSalePacksSet == SuperSalePacksSet.PremiumSubtitles
            ? 38
            : 57;

        public double DiscountPrice { get; }

        public SuperSalePacksSet SuperSalePacksSet
        {
            get
            {
                // Write G, S and R for the gold, subtitles and branding checks. The result is
                // GoldSubtitlesPremium when G and S are both invalid (whatever R is) or when all
                // three are valid. It is GoldBrandingPremium when S is valid and either G or R is
                // invalid, and PremiumSubtitles when G is valid and S is not. Example: G valid and
                // S invalid gives PremiumSubtitles, so Price is 38.
                if(!_goldPackLicenseManager.EnsureLicenseIsValid() &&
                  !_subtitlesPackLicenseManager.EnsureLicenseIsValid() &&
                  _removeBrandingLicenseManager.EnsureLicenseIsValid())
                {
                    return SuperSalePacksSet.GoldSubtitlesPremium;
                }
                if(!_goldPackLicenseManager.EnsureLicenseIsValid() &&
                    _subtitlesPackLicenseManager.EnsureLicenseIsValid())
                {
                    return SuperSalePacksSet.GoldBrandingPremium;
                }
                if(_goldPackLicenseManager.EnsureLicenseIsValid() &&
                  !_subtitlesPackLicenseManager.EnsureLicenseIsValid())
                {
                    return SuperSalePacksSet.PremiumSubtitles;
                }
                if (_goldPackLicenseManager.EnsureLicenseIsValid() &&
                    _subtitlesPackLicenseManager.EnsureLicenseIsValid() &&
                   !_removeBrandingLicenseManager.EnsureLicenseIsValid())
                {
                    return SuperSalePacksSet.GoldBrandingPremium;
                }
                if (_goldPackLicenseManager.EnsureLicenseIsValid() &&
                    _subtitlesPackLicenseManager.EnsureLicenseIsValid() &&
                    _removeBrandingLicenseManager.EnsureLicenseIsValid())
                {
                    return SuperSalePacksSet.GoldSubtitlesPremium;
                }

                // Reached only when none of the three licenses is valid.
                return SuperSalePacksSet.GoldSubtitlesPremium;
            }
        }
        #endregion
    }
}

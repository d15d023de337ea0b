/*
 * Remove-branding pack that adds nothing to BasePack, forwarding license storage and checker to
 * it.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class RemoveBrandingPack : BasePack
    {
        public RemoveBrandingPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker) : base(licenseStorage, licenseChecker)
        {
        }
    }
}

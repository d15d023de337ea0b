/*
 * Passes license storage and checker straight to BasePack, adding nothing of its own.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class WebPack : BasePack
    {
        public WebPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker) : base(licenseStorage, licenseChecker)
        {
        }
    }
}

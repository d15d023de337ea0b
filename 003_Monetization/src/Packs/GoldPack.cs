/*
 * Adds nothing to BasePack; the constructor only hands storage and checker to the base.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class GoldPack : BasePack
    {
        public GoldPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker) : base(licenseStorage, licenseChecker)
        {
        }
    }
}

/*
 * Adds nothing to BasePack; it only passes the license storage and the license checker to the base
 * constructor.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class SuperSpeedPack : BasePack
    {
        public SuperSpeedPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker) : base(licenseStorage, licenseChecker)
        {
        }
    }
}

/*
 * Subtitles pack that adds no behaviour, forwarding license storage and checker to BasePack.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class SubtitlesPack : BasePack
    {
        public SubtitlesPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker) : base(licenseStorage, licenseChecker)
        {
        }
    }
}

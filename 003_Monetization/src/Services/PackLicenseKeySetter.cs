/*
 * Passes a license key to one pack, activating it only while it is not yet installed; for an
 * installed pack the key is ignored without any signal.
 */
using Common.Services;
using Monetization.Packs;

namespace Monetization.Services
{
    public class PackLicenseKeySetter : ILicenseKeySetter
    {
        private readonly IPack _pack;

        public PackLicenseKeySetter(IPack pack)
        {
            _pack = pack;
        }

        public void SetLicenseKey(string key)
        {
            if (!_pack.IsInstalled)
            {
                _pack.Activate(key);
            }
        }
    }
}

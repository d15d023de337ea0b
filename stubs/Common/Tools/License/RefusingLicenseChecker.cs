// Stands in for the licence server's key checker, which cannot be had: it refuses every key.
// No key is ever valid through it.
using System;

namespace Common.Tools.License
{
    public class RefusingLicenseChecker : ILicenseChecker
    {
        public event EventHandler LicenseInvalid;

        public KeyValidationResult CheckKey(string key, bool allowedToActivateAnyUiVersion)
        {
            return new KeyValidationResult(false, false, key ?? string.Empty, false, false, false);
        }
    }
}

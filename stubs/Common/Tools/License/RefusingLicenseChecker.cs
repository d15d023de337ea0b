// Stands in for the licence server's key checker, which cannot be had: it refuses every key.
// No key is ever valid through it; a refused key that was given is reported as LicenseInvalid.
using System;

namespace Common.Tools.License
{
    public class RefusingLicenseChecker : ILicenseChecker
    {
        public event EventHandler LicenseInvalid;

        public KeyValidationResult CheckKey(string key, bool allowedToActivateAnyUiVersion)
        {
            var result = new KeyValidationResult(false, false, key ?? string.Empty, false, false, false);
            if (!string.IsNullOrEmpty(key))
                LicenseInvalid?.Invoke(this, EventArgs.Empty);
            return result;
        }
    }
}

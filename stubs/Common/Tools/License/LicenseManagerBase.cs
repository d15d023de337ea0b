// Replaces part of the maker's shared framework: the base of a licence manager, with only the
// members its subclasses call and override.
using System;

namespace Common.Tools.License
{
    public abstract class LicenseManagerBase : ILicenseManager
    {
        protected LicenseManagerBase(ILicenseChecker licenseChecker)
        {
            LicenseChecker = licenseChecker;
        }

        public event EventHandler LicenseUpdated;

        protected ILicenseChecker LicenseChecker { get; }

        public string Key { get; private set; }

        public bool IsLicenseKeyValid { get; protected set; }

        public abstract bool EnsureLicenseIsValid();

        public abstract void RemoveLicense();

        /// <summary>
        /// Reads the stored key and checks it. An invalid licence is handled by IsLicenseInvalid
        /// itself; otherwise UpdateLicenseInternal applies the check's result.
        /// </summary>
        public void UpdateLicense()
        {
            Key = GetLicenseKey();

            if (IsLicenseInvalid())
                return;

            UpdateLicenseInternal();
        }

        protected void OnLicenseUpdated()
        {
            LicenseUpdated?.Invoke(this, EventArgs.Empty);
        }

        protected abstract string GetLicenseKey();

        protected abstract bool IsLicenseInvalid();

        protected abstract void UpdateLicenseInternal();
    }
}

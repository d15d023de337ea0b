/*
 * Keeps a premium add-on's stored license key and activated flag in step with the base class's
 * license checker. EnsureLicenseIsValid calls UpdateLicense until _isInitialized is set, which
 * only IsLicenseInvalid does. A blacklisted key or one activated on another PC clears the flag and
 * overwrites the key. UpdateLicenseInternal sends a statistics message when a previously active
 * add-on loses its valid key, and runs the activation callback while the key is valid.
 */
using System;
using Common.Statistics;
using Common.Tools;
using Common.Tools.License;

namespace RalsaBex
{
    public class PremiumPackLicenseManager : LicenseManagerBase
    {
        private readonly IOptions _options;
        private readonly IStatisticsCollector _statisticsCollector;
        private readonly Action _onPremiumPackActivatedAction;
        private bool _isInitialized;

        public PremiumPackLicenseManager(IOptions options, ILicenseChecker licenseChecker,
            IStatisticsCollector statisticsCollector, Action onPremiumPackActivatedAction) 
            : base(licenseChecker)
        {
            _options = options;
            _statisticsCollector = statisticsCollector;
            _onPremiumPackActivatedAction = onPremiumPackActivatedAction;
        }

        public override bool EnsureLicenseIsValid()
        {
            // Once initialized, the cached IsLicenseKeyValid is returned without a new check.
            if (!_isInitialized)
                UpdateLicense();

            return IsLicenseKeyValid;
        }

        public override void RemoveLicense()
        {
            try
            {
                // A fresh random GUID (32 uppercase hex characters) replaces the stored key, so
                // the old key no longer passes; failures while writing are swallowed.
                _options.LicenseKey = Guid.NewGuid().ToString("N").ToUpper();
                _options.WriteToRegistry();
            }
            catch (Exception)
            { }
        }

        protected override string GetLicenseKey()
        {
            return _options.LicenseKey;
        }

		protected override bool IsLicenseInvalid()
		{
			var keyValidationResult = LicenseChecker.CheckKey(Key, true);
			IsLicenseKeyValid = keyValidationResult.IsKeyValid;
			
			if (!_isInitialized)
            {
                _isInitialized = true;
            }

			// A key that is merely invalid returns false here and keeps its flag and key.
			if (keyValidationResult.IsKeyBlackListed || keyValidationResult.IsKeyActivatedOnOtherPc)
            {
				_options.PremiumPackActivated = false;
				RemoveLicense();
				OnLicenseUpdated();
				return true;
            }

			return false;
		}

		protected override void UpdateLicenseInternal()
        {
            OnLicenseUpdated();

            // Reads the stored flag before it is overwritten below, so the message goes out only
            // when a previously active add-on has now lost a valid key.
            var shouldSendUninstallMessage = _options.PremiumPackActivated && !IsLicenseKeyValid;
            if (shouldSendUninstallMessage)
            {
                _statisticsCollector.SendMessage();
            }

            _options.PremiumPackActivated = IsLicenseKeyValid;

            // The callback runs on every update while the key is valid, not only on the first
            // activation.
            if (_options.PremiumPackActivated)
                _onPremiumPackActivatedAction.Invoke();
        }
    }
}

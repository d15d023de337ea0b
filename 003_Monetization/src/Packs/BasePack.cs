/*
 * Keeps one license key for a pack. The constructor loads any stored key, and Activate checks a
 * new key and saves it only if it can be used on this PC. IsInstalled needs a license object, a
 * saved key and a usable license together. When the checker raises LicenseInvalid, the stored key
 * is deleted.
 */
using System;
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
	public class BasePack : IPack
	{
		public event Action<IPack> Activated;

		public BasePack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
		{
			_licenseStorage = licenseStorage;
			_licenseChecker = licenseChecker;

			var key = _licenseStorage.Read();
			if (!string.IsNullOrEmpty(key))
			{
				_licenseSaved = true;
			}

			licenseChecker.LicenseInvalid += OnLicenseInvalid;
			_license = new License(licenseChecker, key);
		}

		private void OnLicenseInvalid(object sender, EventArgs e)
		{
			_licenseStorage.Delete();
		}

		public void Activate(string key)
		{
			// A second Activate on an installed pack throws instead of replacing the key.
			if (IsInstalled)
			{
				throw new InvalidOperationException("Pack already installed");
			}
			var license = new License(_licenseChecker, key);
			// A key that fails this check is dropped silently: nothing is saved, no event is
			// raised and nothing is thrown.
			if (license.CanBeUsedOnThisPc)
			{
				_licenseStorage.Save(license.Key);
				_license = license;
				_licenseSaved = true;
				Activated?.Invoke(this);
			}
		}

		public bool IsInstalled
		{
			get
			{
				return _license != null && _licenseSaved && _license.CanBeUsedOnThisPc;
			}
		}

		public ILicense GetLicense()
		{
			return _license;
		}

		private ILicense _license;
		private readonly ILicenseStorage _licenseStorage;
		private readonly ILicenseChecker _licenseChecker;
		private bool _licenseSaved;
	}
}

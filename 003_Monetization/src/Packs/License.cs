/*
 * Wraps one license key together with the result of a single check made when the object is built.
 * Its queries read that stored result, and CanBeUsedOnThisPc combines the stored flags.
 */
using Common.Tools;
using Common.Tools.License;

namespace Monetization.Packs
{
	public class License : ILicense
	{
		private readonly KeyValidationResult _keyValidationResult;

	    public License(ILicenseChecker licenseChecker, string key)
	    {
	        // The checker runs only here; every later query reads this cached result, so a status
	        // change needs a new License.
	        _keyValidationResult = licenseChecker.CheckKey(key, true);
	        Key = key;
	    }

	    public bool IsKeyValid()
	    {
	        return _keyValidationResult.IsKeyValid;
	    }

	    public bool IsKeyExpired()
	    {
	        return _keyValidationResult.IsKeyExpired;
	    }

	    public bool IsKeyBlacklisted()
	    {
	        return _keyValidationResult.IsKeyBlackListed;
	    }

	    public bool IsKeyActivatedOnAnotherPC()
	    {
	        return _keyValidationResult.IsKeyActivatedOnOtherPc;
	    }

	    /// <summary>
	    /// A key is usable only when it is valid and is not blacklisted, activated elsewhere or
	    /// expired; any one failing flag blocks use.
	    /// </summary>
	    public bool CanBeUsedOnThisPc => IsKeyValid()
	                                     && !IsKeyBlacklisted()
	                                     && !IsKeyActivatedOnAnotherPC()
	                                     && !IsKeyExpired();

	    public string Key { get; }
	}
}

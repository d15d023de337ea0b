// Replaces part of the maker's shared framework: the licence checker a host hands in.
// Only the members the parts call are declared.
using System;

namespace Common.Tools.License
{
    public interface ILicenseChecker
    {
        event EventHandler LicenseInvalid;

        KeyValidationResult CheckKey(string key, bool allowedToActivateAnyUiVersion);
    }
}

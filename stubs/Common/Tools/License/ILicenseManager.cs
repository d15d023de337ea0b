// Replaces part of the maker's shared framework: only the members the parts call.
namespace Common.Tools.License
{
    public interface ILicenseManager
    {
        bool EnsureLicenseIsValid();
    }
}

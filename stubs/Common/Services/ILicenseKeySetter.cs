// Replaces part of the maker's shared framework: hands an entered licence key to its owner.
namespace Common.Services
{
    public interface ILicenseKeySetter
    {
        void SetLicenseKey(string key);
    }
}

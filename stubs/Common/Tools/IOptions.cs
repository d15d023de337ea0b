// Replaces part of the maker's shared framework: the program options a host hands in.
// Only the members the parts call are declared.
namespace Common.Tools
{
    public interface IOptions
    {
        string LicenseKey { get; set; }

        bool PremiumPackActivated { get; set; }

        void WriteToRegistry();
    }
}

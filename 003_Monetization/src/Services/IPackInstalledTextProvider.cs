/*
 * Gives the title, body text and button caption of a pack-installed window.
 */
namespace Monetization.Services
{
    public interface IPackInstalledTextProvider
    {
        string PackInstalledWindowTitle { get; }
        string PackInstalledWindowText { get; }
        string PackInstalledButtonText { get; }
    }
}

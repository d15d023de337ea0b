/*
 * Title, body and button texts for the pack installed window; INotifyDialogShowerFactory takes
 * this provider.
 */
namespace Monetization.Services.TextProviders
{
    public interface IPackInstalledTextProvider
    {
        string PackInstalledWindowTitle { get; }
        string PackInstalledWindowText { get; }
        string PackInstalledButtonText { get; }
    }
}

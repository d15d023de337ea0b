using System.Windows;
using Common.DravotoDialogs;
using Monetization.Services.TextProviders;

namespace Monetization.Services
{
    /// <summary>
    /// Tells the user that a pack is installed, with the title and text of the given provider.
    /// </summary>
    public class PackActivationNotifyDialogShower : INotifyDialogShower
    {
        private readonly IPackInstalledTextProvider _textProvider;

        public PackActivationNotifyDialogShower(IPackInstalledTextProvider textProvider)
        {
            _textProvider = textProvider;
        }

        public void Show()
        {
            MessageBox.Show(_textProvider.PackInstalledWindowText, _textProvider.PackInstalledWindowTitle, MessageBoxButton.OK);
        }
    }
}

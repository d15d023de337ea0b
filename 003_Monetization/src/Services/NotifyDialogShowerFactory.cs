/*
 * Factory that wraps each given pack-installed text provider in a new
 * PackActivationNotifyDialogShower.
 */
using Common.DravotoDialogs;
using Monetization.Services.TextProviders;

namespace Monetization.Services
{
    public class NotifyDialogShowerFactory : INotifyDialogShowerFactory
    {
        public INotifyDialogShower CreateNotifyDialogShower(IPackInstalledTextProvider textProvider)
        {
            return new PackActivationNotifyDialogShower(textProvider);
        }
    }
}

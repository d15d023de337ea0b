using Monetization.Services.TextProviders;
using Common.DravotoDialogs;

namespace Monetization.Services
{
    /// <summary>
    /// Builds a notify dialog shower configured with the given pack-installed text provider.
    /// </summary>
    public interface INotifyDialogShowerFactory
    {
        INotifyDialogShower CreateNotifyDialogShower(IPackInstalledTextProvider textProvider);
    }
}

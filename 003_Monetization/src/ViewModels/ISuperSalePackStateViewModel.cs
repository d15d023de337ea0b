using System;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;
using Monetization.Payments;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Container view model for the super sale window, holding single-offer and enter-key view
    /// models, which SwitchTo accepts. Close is exposed as both a command and an event.
    /// </summary>
    public interface ISuperSalePackStateViewModel
    {
        event Action OnCloseClicked;

        string Title { get; }

        ISingleOfferViewModel OfferViewModel { get; set; }

        IEnterKeyViewModel EnterKeyViewModel { get; set; }

        ICommand CloseCommand { get; }

        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}

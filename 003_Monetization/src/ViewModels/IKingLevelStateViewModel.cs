using System;
using System.Windows.Input;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Container view model for the king level window, holding single-offer and enter-key view
    /// models. SwitchTo accepts any IViewModelWithVisibility, and both children are one.
    /// </summary>
    public interface IKingLevelStateViewModel
    {
        event Action OnCloseClicked;
        string Title { get; }

        ISingleOfferViewModel OfferViewModel { get; set; }

        IEnterKeyViewModel EnterKeyViewModel { get; set; }

        ICommand CloseCommand { get; }

        void SwitchTo(IViewModelWithVisibility viewModel);
    }
}

using System;
using System.Drawing.Printing;
using System.Windows;
using System.Windows.Input;

namespace Monetization.ViewModels
{
    /// <summary>
    /// Container view model of a pack sale window. It holds offer, discount offer and enter-key
    /// view models, and SwitchTo accepts each of them because all three have IsVisible. Close is
    /// exposed as both a command and an event.
    /// </summary>
    public interface IPackStateViewModel
    {
        event Action OnCloseClicked;
        string Title { get; }

        IOfferViewModel OfferViewModel { get; set; }
        IDiscountOfferViewModel DiscountOfferViewModel { get; set; }

        IEnterKeyViewModel EnterKeyViewModel { get; set; }

        ICommand CloseCommand { get; }

        void SwitchTo(IViewModelWithVisibility viewModel);

	    bool IsAnimalVisible { get; }	    
    }
}

namespace Monetization.ViewModels
{
	using System;
	using System.Windows.Input;
    using Payments;

    /// <summary>
    /// Shared base of the offer screens: PayPal, FastSpring and already-have-key commands and
    /// events. The payment events carry the chosen IOffer.
    /// </summary>
    public interface IOfferViewModelBase : IViewModelWithVisibility
	{
		ICommand PayPalCommand { get; }
		ICommand FastSpringCommand { get; }
		ICommand AlreadyHaveKeyCommand { get; }

		event Action<IOffer> OnPayPalButtonClicked;
		event Action<IOffer> OnFastSpringButtonClicked;
		event Action OnAlreadyHaveKeyButtonClicked;
	}
}

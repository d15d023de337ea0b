using Monetization.ViewModels;

namespace Monetization.Services
{
	/// <summary>
	/// Creates the discount offer view model without taking any arguments.
	/// </summary>
	public interface IDiscountOfferViewModelFactory
	{
		IDiscountOfferViewModel CreateDiscountOfferViewModel();
	}
}

using Monetization.Payments;

namespace Monetization.ViewModels
{
	/// <summary>
	/// An offer screen view model that presents a single IOffer.
	/// </summary>
	public interface IDiscountOfferViewModel : IOfferViewModelBase
	{
		IOffer Offer { get;}
	}
}

using Monetization.Payments;

namespace Monetization.ViewModels
{
	/// <summary>
	/// Offer screen for flows that sell one offer.
	/// </summary>
	public interface ISingleOfferViewModel : IOfferViewModelBase
	{
		IOffer Offer { get; }
	}
}

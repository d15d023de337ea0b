namespace Monetization.ViewModels
{
    using System.Collections.Generic;
    using Monetization.Payments;

    /// <summary>
    /// Multi-offer screen view model: the offers, the selected offer type, and the pack features
    /// with their visibility flag.
    /// </summary>
    public interface IOfferViewModel : IOfferViewModelBase
    {
        IEnumerable<IOffer> Offers { get; }

        OfferType SelectedOfferType { get; set; }

        bool IsPackFeaturesVisible { get; }
        List<string> PackFeatures { get; }
    }
}

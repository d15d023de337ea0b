/*
 * Offer view model with two fixed offers, month and unlimited. Each offer has a settable checked
 * flag, and the model also carries pack features with their visibility.
 */
namespace Monetization.ViewModels.PreselectedSubscription
{
    using System.Collections.Generic;
    using Payments;

    public interface IPreselectedOfferViewModel : IOfferViewModelBase
    {
        IOffer Month { get; }
        IOffer Unlimited { get; }

        bool MonthPriceChecked { get; set; }
        bool UnlimitedPriceChecked { get; set; }

        bool IsPackFeaturesVisible { get; }
        List<string> PackFeatures { get; }
    }
}

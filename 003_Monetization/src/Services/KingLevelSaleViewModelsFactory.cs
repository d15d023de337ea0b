/*
 * Builds the view models for the purchase window, giving each one the text providers, referral
 * flag and offers this factory was constructed with. Every Create call returns a new instance, so
 * KingLevelSaleUiService gets a separate object each time.
 */
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.ViewModels;

namespace Monetization.Services
{
   public class KingLevelSaleViewModelsFactory : IKingLevelSaleViewModelsFactory
   {
      #region fields

      private readonly IKeyValidationTextProvider _keyValidationTextProvider;
      private readonly IPackFormsTextProvider     _packFormsTextProvider;
      private readonly bool                       _isReferralSystemEnabled;
      /// <summary>
      /// Enumerated on every CreateOfferViewModel call, and only its first element is used.
      /// </summary>
      private readonly IEnumerable<IOffer>        _offers;

      #endregion

      #region constructor

      public KingLevelSaleViewModelsFactory(IKeyValidationTextProvider keyValidationTextProvider,
                                             IPackFormsTextProvider packFormsTextProvider,
                                             IEnumerable<IOffer> offers,
                                             bool isReferralSystemEnabled)
      {
         _keyValidationTextProvider = keyValidationTextProvider;
         _packFormsTextProvider = packFormsTextProvider;
         _offers = offers;
         _isReferralSystemEnabled = isReferralSystemEnabled;
      }

      #endregion

      #region public methods

      public IKingLevelStateViewModel CreatePackContainerViewModel()
      {
         return new KingLevelStateViewModel(_packFormsTextProvider);
      }

      public IEnterKeyViewModel CreateEnterKeyViewModel()
      {
         return new EnterKeyViewModel(_keyValidationTextProvider, _isReferralSystemEnabled);
      }

      public IKingLevelOfferViewModel CreateOfferViewModel()
      {
         // First throws InvalidOperationException on an empty sequence, so at least one offer must
         // be supplied.
         return new KingLevelOfferViewModel(_offers.First(), _packFormsTextProvider);
      }

      #endregion
   }
}

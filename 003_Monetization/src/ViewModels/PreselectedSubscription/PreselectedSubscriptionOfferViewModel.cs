/*
 * View model for a purchase form offering a month and an unlimited offer, with exactly one of them
 * selected through two mirrored check flags. Texts and features are copied from the providers at
 * construction. The PayPal and FastSpring buttons raise events carrying whichever offer is
 * selected at the time of the click.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Services.TextProviders;


namespace Monetization.ViewModels.PreselectedSubscription
{
    public class PreselectedSubscriptionOfferViewModel : ViewModelBase, IPreselectedOfferViewModel
    {
        private bool _monthPriceChecked;
        private bool _unlimitedPriceChecked;
        private bool _isVisible;
        private List<string> _packFeatures;


        /// <summary>
        /// Neither offer is null-checked; they are stored as given.
        /// </summary>
        public PreselectedSubscriptionOfferViewModel(IOffer monthOffer, IOffer unlimitedOffer, IPackFormsTextProvider formsTextProvider, IPackFeaturesTextProvider featuresTextProvider)
        {
            Month = monthOffer;
            Unlimited = unlimitedOffer;

            // Setting IsVisible to true also selects the unlimited offer, so a new instance starts
            // with Unlimited selected and Month unchecked.
            IsVisible = true;

            TitleLabelText = formsTextProvider.PurchaseBodyTopText;
            DescriptionLabelText = formsTextProvider.PurchaseBodyBottom;
            PayPalButtonText = formsTextProvider.PayPalButtonText;
            FastspringButtonText = formsTextProvider.FastspringButtonText;
            PackFeatures = featuresTextProvider.PackFeatures;
            ExtraFeaturesTitleLabelText = featuresTextProvider.ExtraFeaturesTitle;
        }

        public event Action<IOffer> OnPayPalButtonClicked;
        public event Action<IOffer> OnFastSpringButtonClicked;
        public event Action OnAlreadyHaveKeyButtonClicked;

        public IOffer Month { get; }
        public IOffer Unlimited { get; }

        public string PayPalButtonText { get; }
        public string FastspringButtonText { get; }

        public string TitleLabelText { get; }
        public string DescriptionLabelText { get; }

        /// <summary>
        /// Derived from the month flag alone; the unlimited flag is always kept as its inverse, so
        /// reading one flag is enough.
        /// </summary>
        private IOffer SelectedOffer => MonthPriceChecked ? Month : Unlimited;

        public bool MonthPriceChecked
        {
            get { return _monthPriceChecked; }
            set
            {
                _monthPriceChecked = value;
                // The other flag is set to the inverse directly on its field, bypassing the other
                // setter; both names are then notified. Example: setting MonthPriceChecked to
                // false leaves Unlimited selected.
                _unlimitedPriceChecked = !_monthPriceChecked;

                OnPropertyChanged(nameof(MonthPriceChecked));
                OnPropertyChanged(nameof(UnlimitedPriceChecked));
                OnPropertyChanged(nameof(SelectedOffer));
            }
        }

        public bool UnlimitedPriceChecked
        {
            get { return _unlimitedPriceChecked; }
            set
            {
                _unlimitedPriceChecked = value;
                _monthPriceChecked = !_unlimitedPriceChecked;

                OnPropertyChanged(nameof(MonthPriceChecked));
                OnPropertyChanged(nameof(UnlimitedPriceChecked));
                OnPropertyChanged(nameof(SelectedOffer));
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                // Every show resets the selection to Unlimited, even if Month was chosen earlier;
                // hiding leaves the selection as it is.
                if (_isVisible)
                {
                    UnlimitedPriceChecked = true;
                }
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// False for both a null and an empty feature list.
        /// </summary>
        public bool IsPackFeaturesVisible => PackFeatures != null && PackFeatures.Count > 0;

        public List<string> PackFeatures
        {
            get
            {
                return _packFeatures;
            }

            set
            {
                _packFeatures = value;
                OnPropertyChanged(nameof(PackFeatures));
                OnPropertyChanged(nameof(IsPackFeaturesVisible));
            }
        }

        public string ExtraFeaturesTitleLabelText { get; }


        /// <summary>
        /// Each read creates a new command instance rather than reusing one.
        /// </summary>
        public ICommand PayPalCommand => new DelegateCommand(PayPalCommandExecute);
        public ICommand FastSpringCommand => new DelegateCommand(FastSpringCommandExecute);
        public ICommand AlreadyHaveKeyCommand => new DelegateCommand(AlreadyHaveKeyCommandExecute);

        private void PayPalCommandExecute()
        {
            // The offer is read at click time, so it reflects the latest selection.
            OnPayPalButtonClicked?.Invoke(SelectedOffer);
        }

        private void FastSpringCommandExecute()
        {
            OnFastSpringButtonClicked?.Invoke(SelectedOffer);
        }

        private void AlreadyHaveKeyCommandExecute()
        {
            OnAlreadyHaveKeyButtonClicked?.Invoke();
        }
    }
}

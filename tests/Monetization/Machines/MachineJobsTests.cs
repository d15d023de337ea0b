using System;
using System.Collections.Generic;
using System.Linq;
using Analytics;
using Analytics.Events.KingLevel;
using Analytics.Events.SELVIRO;
using Monetization.Model;
using Monetization.Packs;
using Monetization.Packs.Downloader;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Monetization.Services;
using Monetization.Services.Downloader;
using Monetization.Services.KingLevel;
using Monetization.Services.TextProviders;
using Monetization.Services.TextProviders.KingLevel;
using Monetization.ViewModels;
using Monetization.Wizards;
using Monetization.Wizards.Downloader;
using Tests.Monetization.Wizards;
using Toggling.Experiments;
using Toggling.Experiments.FvdSoftOfferwallExperiment;
using Xunit;

namespace Tests.Monetization.Machines
{
    public class MachineJobsTests : IDisposable
    {
        private readonly WizardHost _host = new WizardHost();
        /// <summary>
        /// Counts Completed raisings over the whole test, so tests that restart a wizard expect one
        /// more per run.
        /// </summary>
        private int _completed;

        public void Dispose() => _host.Dispose();

        /// <summary>
        /// Looked up again on each use, so it always follows the state view model shown most
        /// recently.
        /// </summary>
        private IPackStateViewModel Container => _host.Shown.OfType<IPackStateViewModel>().Last();

        /// <summary>
        /// Types the host's refused key, then checks that the enter command stays disabled and that
        /// no key reaches storage.
        /// </summary>
        private void TypeRefusedKey(IEnterKeyViewModel enterKey)
        {
            enterKey.Key = WizardHost.RefusedKey;
            Assert.False(enterKey.EnterKeyCommand.CanExecute(null));
            Assert.Null(_host.StoredKey);
        }

        [Fact]
        public void M1_GoldPack_DiscountOfferReferralLinkAndPurchaseSource()
        {
            // WizardHost implements several of the services, so it fills many parameters; FromAds
            // is the source that the start event then reports.
            var wizard = new GoldPackSellingWizardFactory(_host.Pack(), _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, _host.Card, _host.Experiments, new Mp3PackFormsTextProvider(),
                new Mp3PackFeaturesTextProvider(), _host, _host, _host.Giraffe, _host.NoInApp, _host.Offers).CreateInstance(GoldPackPurchaseFormSource.FromAds);
            wizard.Completed += () => _completed++;

            wizard.Start();
            Assert.Contains(_host.Events, e => e is GoldPackShowWizardFromAdsEvent);
            // Closing the first offer does not end the wizard; it shows the discount offer and
            // reports the Giraffe form event.
            Container.CloseCommand.Execute(null);
            Assert.True(Container.DiscountOfferViewModel.IsVisible);
            Assert.Contains(_host.Events, e => e is GiraffeGoldPackShowFormEvent);

            // PayPal on the discount offer opens one URL, and the single click event names the
            // pack "Giraffe Gold Pack".
            Container.DiscountOfferViewModel.PayPalCommand.Execute(null);
            Assert.Single(_host.OpenedUrls);
            Assert.Contains(_host.Events, e => e is GiraffeGoldPackPayPalClickEvent);
            Assert.Equal("Giraffe Gold Pack", _host.Events.OfType<ClickPaymentButtonEvent>().Single().PackName);
            TypeRefusedKey(Container.EnterKeyViewModel);

            // The referral link taken from the discount branch returns to the first key entry: closing shows the discount offer again.
            Container.EnterKeyViewModel.GetFreeKeyCommand.Execute(null);
            Assert.Contains(_host.Events, e => e is GetFreeKeyButtonPressedEvent);
            Assert.Equal(GoldPackSellingState.EnterKeyTyping, wizard.State);
            Container.CloseCommand.Execute(null);
            Assert.True(Container.DiscountOfferViewModel.IsVisible);
            Container.CloseCommand.Execute(null);
            // Completed is raised only once across both branches, and the state is back to
            // Initial.
            Assert.Equal(1, _completed);
            Assert.Equal(GoldPackSellingState.Initial, wizard.State);
        }

        [Fact]
        public void M3_MegaPack_ClosingTheOfferCompletesWithoutDiscount()
        {
            var wizard = new MegaPackSellingWizardFactory(_host.Pack(), _host, _host.Prices, _host.KeyTexts, _host.LicenseChecker, _host, _host.Executor, null, _host,
                _host.PayPal, _host.Card, _host.Card, _host.NoInApp, new MegaPackFormsNewDesignTextProvider(), new MegaPackFeaturesNewDesignTextProvider(),
                _host, _host.Offers, _host.Experiments).CreateInstance(MegaPackPurchaseFormSource.FromMenu);
            wizard.Completed += () => _completed++;

            wizard.Start();
            Assert.Contains(_host.Events, e => e is MegaPackShowWizardFromMenuEvent);
            // The mega pack lists three offers; after PayPal and the refused key, one close
            // completes the run.
            Assert.Equal(3, Container.OfferViewModel.Offers.Count());
            Container.OfferViewModel.PayPalCommand.Execute(null);
            Assert.Single(_host.OpenedUrls);
            TypeRefusedKey(Container.EnterKeyViewModel);
            Container.CloseCommand.Execute(null);

            Assert.Equal(1, _completed);
            // Unlike the gold pack, no discount offer is shown on closing.
            Assert.False(Container.DiscountOfferViewModel.IsVisible);
        }

        [Fact]
        public void M9_InfinitePack_BarrierLeadsToTheOfferAndItsCloseCompletes()
        {
            var wizard = new InfinitePackSellingWizardFactory(_host.Pack(), _host, new PackTwoPricesProvider(new PriceExtractor(null, "US", "infinite"), 19.95, 39.95, 29.95, 25),
                _host.KeyTexts, _host.LicenseChecker, _host, _host.Executor, null, _host.PayPal, _host.Card, new InfinitePackFormsTextProvider(),
                new Mp3PackFeaturesTextProvider(), _host, _host.Experiments).CreateInstance();
            wizard.Completed += () => _completed++;

            wizard.Start();
            // Start first shows only the audio duration barrier; its GetPack closes that barrier
            // and opens the offer.
            var barrier = Assert.IsType<AudioDurationConstraintPopupViewModel>(Assert.Single(_host.Shown));
            barrier.GetPackCommand.Execute(null);
            Assert.Contains(barrier, _host.Closed);
            Assert.True(Container.OfferViewModel.IsVisible);
            Container.CloseCommand.Execute(null);
            Assert.Equal(1, _completed);

            // On the second run, closing the barrier itself completes the wizard, so no new state
            // view model is shown.
            wizard.Start();
            _host.Shown.OfType<AudioDurationConstraintPopupViewModel>().Last().CloseCommand.Execute(null);
            Assert.Equal(2, _completed);
            Assert.Single(_host.Shown.OfType<IPackStateViewModel>());
        }

        [Fact]
        public void M10_PackThroughKingLevel_PaysTheOfferAndClosingDeclinesIt()
        {
            var declined = 0;
            // This wizard raises OfferDeclined separately from Completed, and each is counted.
            var wizard = new PackThroughKingLevelSellingWizardFactory(_host.Pack(), Products.PremiumUnlimited, _host, _host, new KingLevelDefaultPriceProvider(), _host,
                new FvdKingLevelFormsTextProvider(), _host.KeyTexts, _host.LicenseChecker, _host, _host.Executor, null, _host.PayPal, _host.Card, _host,
                new KingLevelEventsFactory(App.Fvd), _host.Experiments).CreateInstance();
            wizard.Completed += () => _completed++;
            wizard.OfferDeclined += () => declined++;

            wizard.Start();
            var container = Assert.IsAssignableFrom<IKingLevelStateViewModel>(Assert.Single(_host.Shown));
            Assert.Contains(_host.Events, e => e is KingLevelOpened);
            container.OfferViewModel.PayPalCommand.Execute(null);
            Assert.Single(_host.OpenedUrls);
            Assert.Contains(_host.Events, e => e is KingLevelPayPalUnlimitedClickEvent);
            TypeRefusedKey(container.EnterKeyViewModel);
            // Paying and typing the refused key decline nothing yet.
            Assert.Equal(0, declined);

            wizard.HandleGetKeyLink();
            container.CloseCommand.Execute(null);
            // After HandleGetKeyLink and the close, there is one decline, one completion and a
            // KingLevelClosed event.
            Assert.Equal(1, declined);
            Assert.Equal(1, _completed);
            Assert.Contains(_host.Events, e => e is KingLevelClosed);
        }

        /// <summary>
        /// Records Obtain, so the test can check whether the gift was taken.
        /// </summary>
        private class Gift : IGift
        {
            public void Obtain() => IsObtained = true;
            public bool IsObtained { get; private set; }
        }

        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(2, false)]
        [InlineData(2, true)]
        public void M11_PremiumPacks_BarrierOfferDiscountAndTheGiftOnce(int factory, bool contextualCommerce)
        {
            // Saves "Enabled" under the key that StorageKeyProvider maps the experiment type to,
            // and the host is also passed to the experiment as its storage.
            var keys = new StorageKeyProvider(new Dictionary<Type, string> { { typeof(FvdSoftOfferwallExperiment), "offerwall" } });
            ((IVariantStorage)_host).Save("offerwall", "Enabled");
            _host.Experiments.Add(new FvdSoftOfferwallExperiment(new ExperimentVariants<FvdSoftOfferwallExperimentVariants>(),
                new FairCroupier<FvdSoftOfferwallExperimentVariants>(), _host, new VariantConverter<FvdSoftOfferwallExperimentVariants>(), keys, false));
            var prices = new PackTwoPricesProvider(new PriceExtractor(null, "US", "premium"), 19.95, 39.95, 29.95, 25);
            var gift = new Gift();
            // Contextual commerce picks which card link generator the FastSpring system uses.
            var card = new FastSpringSystem(_host.Executor, _host, contextualCommerce
                ? new FvdFastSpringContextualCommerceLinkGenerator("US", null, _host) : new FvdFastSpringLinkGenerator(), null);
            // All three factories accept this same argument list, so a single array and
            // Activator.CreateInstance build whichever one the case selects.
            var arguments = new object[] { _host.Pack(), _host, prices, _host, _host.KeyTexts, _host.LicenseChecker, _host, _host.Executor, null,
                _host.PayPal, card, _host.Experiments, new PremiumPackFormsTextProvider(), new PremiumPackFeaturesTextProvider(), _host, _host.Giraffe,
                gift, _host, _host };
            var factoryType = new[] { typeof(PremiumPackSellingWizardFactory), typeof(ConversionPremiumPackSellingWizardFactory), typeof(FvdRemoveBrandingPackSellingWizardFactory) }[factory];
            // CreateInstance is invoked by reflection with no arguments, and its result is cast to
            // the shared wizard interface.
            var wizard = (IPremiumPackSellingWizard)factoryType.GetMethod("CreateInstance").Invoke(Activator.CreateInstance(factoryType, arguments), null);
            wizard.Completed += () => _completed++;

            wizard.StartWithBarrier();
            _host.Shown.OfType<VideoDurationConstraintPopupViewModel>().Single().GetPackCommand.Execute(null);
            Container.OfferViewModel.PayPalCommand.Execute(null);
            var unlimited = new[] { "dravotovideodownloaderpremiumpackunlimited", "premiumconversionunlimited", "dravotovideodownloaderremovebrandingunlimited" }[factory];
            // PayPal from the offer makes one request to the host's server, whose query carries
            // the price 39.95 and the unlimited product name of the chosen factory.
            Assert.Contains("price=39.95&", Assert.Single(_host.Server.ReceivedRequests).Query);
            Assert.Contains($"product_name={unlimited}&", _host.Server.ReceivedRequests[0].Query);
            Container.CloseCommand.Execute(null);
            Assert.True(Container.DiscountOfferViewModel.IsVisible);
            Container.DiscountOfferViewModel.FastSpringCommand.Execute(null);
            var sale = new[] { "premiumpacksale", "premiumpacksale", "removebrandingsale" }[factory];
            // The card button on the discount opens a link priced at 29.95: contextual commerce
            // sends it as price=29.95 with productName, and the plain link writes it as total=2995
            // in cents.
            Assert.Contains(contextualCommerce ? $"price=29.95&productName={sale}&" : $"/{sale}?tags=total=2995&", _host.OpenedUrls.Last().ToString());
            Container.CloseCommand.Execute(null);
            // Closing the discount offer obtains the gift and completes the first run.
            Assert.True(gift.IsObtained);
            Assert.Equal(1, _completed);

            // Without the barrier, closing the discount offer leads to the gift too, which is not shown a second time.
            wizard.Start();
            Container.CloseCommand.Execute(null);
            Container.CloseCommand.Execute(null);
            Assert.Equal(2, _completed);
            // Both runs reached the gift, yet its popup was shown once, and the wizard ends in
            // Initial.
            Assert.Single(_host.Shown.OfType<UnlimitedDownloadsGiftPopupViewModel>());
            Assert.Equal(PremiumPackSellingState.Initial, wizard.State);
        }

        [Fact]
        public void M14_SaleStateMachine_RaisesTheFunnelEvents()
        {
            var machine = new SaleStateMachine();
            var raised = new List<string>();
            // Each handler appends a label, so both the order and the count of raises can be
            // compared.
            machine.PurchaseFormShownOnMainPageBanner += (s, e) => raised.Add("from banner");
            machine.PayPalOneYearClickedOnTwoPricesWindow += (s, e) => raised.Add("paypal one year");
            machine.ShowPremiumPackDiscountOffer += (s, e) => raised.Add("discount shown");
            machine.CardPremiumPackDiscountButtonClicked += (s, e) => raised.Add("discount card");
            machine.PurchaseFormShownOnSelectSpeed += (s, e) => raised.Add("from speed");
            machine.PurchaseFormShownAfterClickOnVideoDurationConstraintView += (s, e) => raised.Add("from popup");
            var download = SaleStateMachine.Trigger.UserClickedDownloadButtonOnSelectQualityForm;
            var close = SaleStateMachine.Trigger.UserClickedCloseOnTwoPricesWindow;

            // A reselected speed, a repeated download click or a closed popup shows no form and reports none.
            foreach (var trigger in new[] { SaleStateMachine.Trigger.UserClickedBannerOnMainPage, SaleStateMachine.Trigger.PremiumPackPurchaseFormShown,
                SaleStateMachine.Trigger.UserClickedPayPalOneYearButtonOnTwoPricesWindow, close,
                SaleStateMachine.Trigger.NeedShowOffer, SaleStateMachine.Trigger.UserClickedCardUnlimitedButtonOnTwoPricesWindow, close,
                SaleStateMachine.Trigger.UserSelectLimitedSpeed, SaleStateMachine.Trigger.UserSelectLimitedSpeed, SaleStateMachine.Trigger.PremiumPackPurchaseFormShown,
                close, close, download, download, SaleStateMachine.Trigger.UserClickedCloseOnVideoDurationConstraintPopupWindow, download,
                SaleStateMachine.Trigger.PremiumPackPurchaseFormShown })
            {
                // Seventeen triggers are fired in order, including repeated speed selections,
                // closes and download clicks.
                machine.Fire(trigger);
            }

            // Seven raises in this order, with the discount offer shown twice; the final form
            // shown leaves the machine in TwoPricesPremiumPackShown.
            Assert.Equal(new[] { "from banner", "paypal one year", "discount shown", "discount card", "from speed", "discount shown", "from popup" }, raised);
            Assert.Equal(SaleStateMachine.State.TwoPricesPremiumPackShown, machine.CurrentState);
        }
    }
}

/*
 * Drives each pack selling wizard through the host the way a screen would, by executing view-model
 * commands and setting the key, then checks what the host recorded. xUnit builds a fresh
 * WizardHost, with its own server and empty records, for every test and disposes it afterwards.
 * SellAsAScreenWould holds the shared script for the pack wizards. The super sale and
 * already-have-key wizards follow their own shorter paths, and two tests cover the skipped
 * discount and refused reactivation branches.
 */
using System.Globalization;
using System.Linq;
using Monetization.Model.SELVIRO;
using Monetization.Packs;
using Monetization.Services.TextProviders;
using Monetization.Payments;
using Monetization.Services;
using Monetization.ViewModels;
using Monetization.Wizards;
using Xunit;

namespace Tests.Monetization.Wizards
{
    public class WizardJobsTests : System.IDisposable
    {
        private readonly WizardHost _host = new WizardHost();

        public void Dispose() => _host.Dispose();

        /// <summary>
        /// Offer with three offers, PayPal pays the selected one and moves to key entry, a typed key
        /// is refused and shown so, the first close goes to the discount offer and the second
        /// completes.
        /// </summary>
        private void SellAsAScreenWould(System.Action start, System.Action<System.Action> onCompleted)
        {
            var completed = 0;
            // Subscribes the counter through onCompleted, so each wizard's differently typed
            // Completed event can feed it.
            onCompleted(() => completed++);
            start();

            // Start must show exactly one container view model, and every later step reads it.
            var container = Assert.IsAssignableFrom<IPackStateViewModel>(Assert.Single(_host.Shown));
            Assert.True(container.OfferViewModel.IsVisible);
            Assert.Equal(3, container.OfferViewModel.Offers.Count());

            // Paying through PayPal asks the server for a link, opens it once and then shows key
            // entry.
            container.OfferViewModel.PayPalCommand.Execute(null);
            Assert.Single(_host.OpenedUrls);
            // The link provider is asked for the preselected Unlimited offer.
            Assert.Contains("price=39.95", Assert.Single(_host.Server.ReceivedRequests).Query);
            Assert.True(container.EnterKeyViewModel.IsVisible);

            // Setting the key alone runs the check; no command is executed.
            container.EnterKeyViewModel.Key = WizardHost.RefusedKey;
            // A refusal shows the cross, disables the enter command, shows the unsuccessful
            // instructions and stores nothing.
            Assert.True(container.EnterKeyViewModel.IsCrossVisible);
            Assert.False(container.EnterKeyViewModel.EnterKeyCommand.CanExecute(null));
            Assert.Equal(_host.KeyTexts.UnsuccessfulCaseHandlingInstructionsText, container.EnterKeyViewModel.Text);
            Assert.Null(_host.StoredKey);

            // The first close does not finish the wizard: with ShowDiscount true, the discount
            // offer and the animal are shown instead.
            container.CloseCommand.Execute(null);
            Assert.True(container.DiscountOfferViewModel.IsVisible);
            Assert.True(container.IsAnimalVisible);
            Assert.Equal(0, completed);
            // The second close completes the wizard once, and no success dialog appears because no
            // key was accepted.
            container.CloseCommand.Execute(null);
            Assert.Equal(1, completed);
            Assert.Equal(0, _host.SuccessDialogs);
        }

        /// <summary>
        /// Passes the host for most service arguments, so everything the wizard does ends up in its
        /// records.
        /// </summary>
        private IMp3PackSellingWizard CreateMp3(GoldPack pack) =>
            new Mp3PackSellingWizardFactory(pack, _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, _host.Card, _host.NoInApp, new Mp3PackFormsTextProvider(),
                new Mp3PackFeaturesTextProvider(), _host, _host, _host.Giraffe, _host.Offers, _host.Experiments).CreateInstance();

        [Fact]
        public void M2_Mp3Pack()
        {
            var wizard = CreateMp3(_host.Pack());

            // Completed here is a parameterless event, so the counter's action is subscribed
            // directly.
            SellAsAScreenWould(wizard.Start, c => wizard.Completed += c);
        }

        [Fact]
        public void DiscountOfferIsSkippedWhenItsConditionSaysNo()
        {
            // Set before the wizard is created, though the condition reads it only when asked.
            _host.ShowDiscount = false;
            var wizard = CreateMp3(_host.Pack());
            var completed = 0;
            wizard.Completed += () => completed++;

            wizard.Start();
            var container = (IPackStateViewModel)_host.Shown.Single();
            // With the discount offer skipped, a single close completes the wizard.
            container.CloseCommand.Execute(null);

            Assert.Equal(1, completed);
            Assert.False(container.DiscountOfferViewModel.IsVisible);
            // No analytics event whose type name starts with Giraffe is sent when the offer is not
            // shown.
            Assert.DoesNotContain(_host.Events, e => e.GetType().Name.StartsWith("Giraffe"));
        }

        [Fact]
        public void RefusedReactivationLeavesThePackOutAndTheKeyEntryOpen()
        {
            var pack = _host.Pack();
            var wizard = CreateMp3(pack);
            wizard.Start();
            var container = (IPackStateViewModel)_host.Shown.Single();
            // Opens key entry directly from the offer, without paying.
            container.OfferViewModel.AlreadyHaveKeyCommand.Execute(null);
            container.EnterKeyViewModel.Key = WizardHost.RefusedKey;

            // The host records the key and refuses it, so the pack stays out, nothing closes and
            // key entry stays visible.
            container.EnterKeyViewModel.ReactivateKeyCommand.Execute(null);

            Assert.Equal(new[] { WizardHost.RefusedKey }, _host.ReactivationsAsked);
            Assert.False(pack.IsInstalled);
            Assert.Empty(_host.Closed);
            Assert.True(container.EnterKeyViewModel.IsVisible);
        }

        [Fact]
        public void M4_SubtitlesPack()
        {
            // The subtitles factory takes the same services in a different order and needs the
            // form source at CreateInstance.
            var wizard = new SubtitlesPackSellingWizardFactory(_host.Pack(), _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, _host.Card, _host.NoInApp, _host.Experiments, new Mp3PackFormsTextProvider(),
                new Mp3PackFeaturesTextProvider(), _host, _host.Giraffe, _host.Offers).CreateInstance(SubtitlesPackPurchaseFormSource.FromMenu);

            SellAsAScreenWould(wizard.Start, c => wizard.Completed += c);
        }

        [Fact]
        public void M5_WebPack()
        {
            var wizard = new WebPackSellingWizardFactory(_host.Pack(), _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, new Mp3PackFormsTextProvider(), new Mp3PackFeaturesTextProvider(), _host,
                _host.Giraffe, _host.Offers, _host.Card, _host.NoInApp, _host.Experiments).CreateInstance();

            SellAsAScreenWould(wizard.Start, c => wizard.Completed += c);
        }

        [Fact]
        public void M6_SuperSpeedPack()
        {
            var wizard = new SuperSpeedPackSellingWizardFactory(_host.Pack(), _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, _host.Card, _host.Card, _host.Card, _host.NoInApp, _host.Experiments,
                new Mp3PackFormsTextProvider(), new Mp3PackFeaturesTextProvider(), _host, _host.Giraffe, _host.Offers).CreateInstance(SuperSpeedPackPurchaseFormSource.FromMenu);

            SellAsAScreenWould(wizard.Start, c => wizard.Completed += c);
        }

        [Fact]
        public void M7_RemoveBrandingPack()
        {
            // Uses RemoveBrandingExperiments so that both design experiments find the stored
            // Disabled variant; the host is also passed as the last argument.
            var wizard = new RemoveBrandingPackSellingWizardFactory(_host.Pack(), _host, _host.Discount, _host.Prices, _host, _host.KeyTexts, _host.LicenseChecker, _host,
                _host.Executor, null, _host, _host.PayPal, _host.Card, _host.Card, _host.NoInApp, new RemoveBrandingPackFormsTextProvider(),
                new Mp3PackFeaturesTextProvider(), _host, _host.Giraffe, _host.Offers, _host.RemoveBrandingExperiments(), _host).CreateInstance(RemoveBrandingPackPurchaseFormSource.FromMenu);

            // This Completed event has a sender and arguments, so the counter is wrapped to ignore
            // them.
            SellAsAScreenWould(wizard.Start, c => wizard.Completed += (o, e) => c());
        }

        [Fact]
        public void M8_SuperSaleBundle()
        {
            // SuperSalePacksSetModel is built with 19, the price the link request must carry.
            var wizard = new SuperSalePackSellingWizardFactory(_host.Pack(), _host, _host.KeyTexts, _host.LicenseChecker, _host, _host.Executor, null,
                _host, _host.PayPal, _host.Card, _host.Card, _host.Experiments, new SuperSaleFormsTextProvider(), _host, _host.NoInApp, _host.Offers, _host,
                new SuperSalePacksSetModel(19, _host, _host, _host), CultureInfo.InvariantCulture).CreateInstance();
            var completed = 0;
            wizard.Completed += () => completed++;

            wizard.Start();
            var container = Assert.IsAssignableFrom<ISuperSalePackStateViewModel>(Assert.Single(_host.Shown));
            Assert.True(container.OfferViewModel.IsVisible);
            container.OfferViewModel.PayPalCommand.Execute(null);
            Assert.Contains("price=19", Assert.Single(_host.Server.ReceivedRequests).Query);
            Assert.Single(_host.OpenedUrls);
            container.EnterKeyViewModel.Key = WizardHost.RefusedKey;
            Assert.True(container.EnterKeyViewModel.IsCrossVisible);
            // There is no discount step here: one close after the refused key completes the
            // wizard.
            container.CloseCommand.Execute(null);

            Assert.Equal(1, completed);
            Assert.Null(_host.StoredKey);
        }

        [Fact]
        public void M12_AlreadyHaveKeyChecksTheKeyAndDoesNotActivateARefusedOne()
        {
            var pack = _host.Pack();
            var texts = new AlreadyHaveKeyTexts();
            // The key setter is bound to this pack, whose IsInstalled the test checks afterwards.
            var wizard = new AlreadyHaveKeyWizardFactory(_host, _host, _host, null, _host.LicenseChecker, new PackLicenseKeySetter(pack), _host, _host,
                new SelviroApplicationShortNameProvider(), texts, new NotifyDialogShowerFactory()).CreateInstance();

            wizard.Start();
            var window = Assert.IsAssignableFrom<IAlreadyHaveKeyViewModel>(Assert.Single(_host.Shown));
            // Setting the key triggers the check without any command; the refusal keeps the window
            // open and the pack uninstalled.
            window.Key = WizardHost.RefusedKey;

            Assert.True(window.IsCrossVisible);
            Assert.False(window.AcceptCommand.CanExecute(null));
            Assert.Equal(texts.UnsuccessfulCaseHandlingInstructionsText, window.Text);
            Assert.False(pack.IsInstalled);
            Assert.Null(_host.StoredKey);
            Assert.Empty(_host.Closed);
        }
    }
}

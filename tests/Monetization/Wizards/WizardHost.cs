/*
 * Gives wizard tests one object that implements every host service they need, recording what the
 * wizards do instead of doing it: shown and closed view models, opened links, analytics events,
 * success dialogs, the stored key and reactivation requests. The constructor starts the
 * StandInServer first and sends the PayPal generator's HTTP calls to its port, so payment links
 * come from it. The licence storage is the StoredKey property, shared by every pack from Pack()
 * and cleared by Delete. Experiment variants live in one dictionary that the experiments and
 * RemoveBrandingExperiments both write, and Load throws for any key not stored beforehand.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Analytics;
using Common.DravotoDialogs;
using Common.Models;
using Common.Services;
using Common.Tools;
using Common.Tools.License;
using Common.Tools.LicenseValidation;
using Common.Tools.Web;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Services;
using Monetization.Services.Giraffe;
using Monetization.Services.ReactivateKey;
using Monetization.Services.TextProviders;
using Servers;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;
using Toggling.Experiments.SelviroNewDesignPurchaseWindowRbExperiment;
using Toggling.Experiments.SelviroNewDesignRbExperiment;

namespace Tests.Monetization.Wizards
{
    /// <summary>
    /// What a host hands the wizard factories: its own services as small doubles, the real
    /// packs, payment systems (003 link generators, links to the stand-in server) and offers.
    /// </summary>
    public class WizardHost : IDisposable, INavigator, INotifyDialogShower, IUrlOpener, IAnalytics, ILicenseStorage,
        IReactivateKeyService, IReferralSystemService, IEnvironmentProvider,
        IOfferCurrencyProvider, IPaymentParametersBuilder, IVariantStorage, ILicenseManager,
        IActivatedKeysProvider, ICompositeValidator
    {
        /// <summary>
        /// Tests type this key into the key fields, and the host's RefusingLicenseChecker is
        /// expected to turn it down.
        /// </summary>
        public const string RefusedKey = "0123456789ABCDEF0123456789ABCDEF";

        private readonly StandInServer _server = new StandInServer();
        private readonly Dictionary<string, string> _variants = new Dictionary<string, string>();

        public WizardHost()
        {
            _server.Start();
            var httpClient = new HttpClient(new RedirectToStandInHandler(_server.Port));
            // The host serves as URL opener, environment and analytics here, so links land in
            // OpenedUrls and analytics events in Events.
            PayPal = new PayPalSystem(Executor, this, new PayPalLinkGenerator(this, this, httpClient, "en"), null);
            // Card links are built against the environment that GetEnvironment returns, which is
            // staging.
            Card = new FastSpringSystem(Executor, this, new SelviroFastSpringLinkGenerator("US", null, new DirectContextualCommerceUriProvider(this)), null);
            // Offers take their currency from GetCurrency, so they are priced in dollars.
            Offers = new PackOffersFactory(this, false);
            // The experiment the screens read, registered as a host's start does (example/Program.cs).
            Experiments.Add(new SinglePaymentButtonExperiment(new ExperimentVariants<SinglePaymentButtonExperimentVariants>(),
                new FairCroupier<SinglePaymentButtonExperimentVariants>(), this, new VariantConverter<SinglePaymentButtonExperimentVariants>(),
                new StorageKeyProvider(new Dictionary<Type, string> { [typeof(SinglePaymentButtonExperiment)] = "singlePaymentButton" }), false));
        }

        public List<object> Shown { get; } = new List<object>();
        public List<object> Closed { get; } = new List<object>();
        public List<Uri> OpenedUrls { get; } = new List<Uri>();
        public List<IEvent> Events { get; } = new List<IEvent>();
        public int SuccessDialogs { get; private set; }
        public string StoredKey { get; private set; }
        public List<string> ReactivationsAsked { get; } = new List<string>();
        /// <summary>
        /// The Giraffe condition reads this each time it is asked, so a test can turn the discount
        /// offer off before starting a wizard.
        /// </summary>
        public bool ShowDiscount { get; set; } = true;

        public SyncExecutor Executor { get; } = new SyncExecutor();
        public RefusingLicenseChecker LicenseChecker { get; } = new RefusingLicenseChecker();
        public IPaymentSystem PayPal { get; }
        public IPaymentSystem Card { get; }
        public PackOffersFactory Offers { get; }
        public AlwaysNotCompatibleCompatibilityChecker NoInApp { get; } = new AlwaysNotCompatibleCompatibilityChecker();
        public KeyValidationTextProvider KeyTexts { get; } = new KeyValidationTextProvider("Thank you");
        public AvailableExperimentsRegistry Experiments { get; } = new AvailableExperimentsRegistry();
        /// <summary>
        /// The unlimited price of 39.95 is the one the offer screens preselect and send to the link
        /// provider.
        /// </summary>
        public SubscriptionPricesProvider Prices { get; } = new SubscriptionPricesProvider(new PriceExtractor(null, "US", "gold"), 9.95, 19.95, 39.95);
        /// <summary>
        /// The arguments are one-year 19.95, unlimited 39.95, discount price 29.95 and discount 25,
        /// in the order PricesTests checks.
        /// </summary>
        public PackTwoPricesProvider Discount { get; } = new PackTwoPricesProvider(new PriceExtractor(null, "US", "gold"), 19.95, 39.95, 29.95, 25);

        /// <summary>
        /// Creates a new condition on each access; its lambda reads ShowDiscount at call time, not
        /// when the wizard is built.
        /// </summary>
        public SelviroGiraffeDisplayCondition Giraffe => new SelviroGiraffeDisplayCondition(() => ShowDiscount);

        /// <summary>
        /// Every pack shares this host's storage and checker, so a key saved through one pack is
        /// read by all of them.
        /// </summary>
        public GoldPack Pack() => new GoldPack(this, LicenseChecker);

        /// <summary>
        /// The two remove branding design experiments, with the Disabled variant already stored.
        /// </summary>
        public AvailableExperimentsRegistry RemoveBrandingExperiments()
        {
            var keys = new StorageKeyProvider(new Dictionary<Type, string>
            {
                { typeof(SelviroNewDesignRbExperiment), "rb" }, { typeof(SelviroNewDesignPurchaseWindowRbExperiment), "rbWindow" }
            });
            // Stored before the experiments are registered, so that Load finds a variant for both
            // keys.
            _variants["rb"] = _variants["rbWindow"] = "Disabled";
            Experiments.Add(new SelviroNewDesignRbExperiment(new ExperimentVariants<SelviroNewDesignRbExperimentVariants>(),
                new FairCroupier<SelviroNewDesignRbExperimentVariants>(), this, new VariantConverter<SelviroNewDesignRbExperimentVariants>(), keys, false));
            Experiments.Add(new SelviroNewDesignPurchaseWindowRbExperiment(new ExperimentVariants<SelviroNewDesignPurchaseWindowRbExperimentVariants>(),
                new FairCroupier<SelviroNewDesignPurchaseWindowRbExperimentVariants>(), this, new VariantConverter<SelviroNewDesignPurchaseWindowRbExperimentVariants>(), keys, false));
            // Returns the shared registry, which already holds the single payment button
            // experiment; each call adds both experiments again.
            return Experiments;
        }

        public StandInServer Server => _server;

        public void Dispose() => _server.Dispose();

        /// <summary>
        /// Tests take the wizard's window from Shown, usually with Single.
        /// </summary>
        public void NavigateTo(object viewModel) => Shown.Add(viewModel);
        public void CloseByInstance(object viewModel) => Closed.Add(viewModel);
        public void Close(Type viewModelType) { }
        public void Show() => SuccessDialogs++;
        public void OpenUrl(Uri url) => OpenedUrls.Add(url);
        public void HandleEvent(IEvent e) => Events.Add(e);
        public void Save(string key) => StoredKey = key;
        public void Delete() => StoredKey = null;
        public string Read() => StoredKey;
        /// <summary>
        /// Records the key and always refuses reactivation.
        /// </summary>
        public bool TryReactivateKey(string key)
        {
            ReactivationsAsked.Add(key);
            return false;
        }
        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult) { }
        public void NavigateToReferralPage() { }
        public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
        public Currency GetCurrency() => Currency.Usd;
        public void SetAdditionalParameter(string name, string value) { }
        public void RemoveAdditionalParameter(string name) { }
        void IVariantStorage.Save(string key, string value) => _variants[key] = value;
        /// <summary>
        /// Uses the dictionary indexer, so a key never saved throws KeyNotFoundException;
        /// ValueExists is the check to use first.
        /// </summary>
        public string Load(string key) => _variants[key];
        public bool ValueExists(string key) => _variants.ContainsKey(key);
        public bool EnsureLicenseIsValid() => false;
        public IEnumerable<string> GetActivatedKeys() => new string[0];
        public string GetNameOfSuitableValidator(string key) => "Gold Pack";
    }

    /// <summary>
    /// Key validation texts with the extra pack name and title that the already-have-key window
    /// asks for.
    /// </summary>
    public class AlreadyHaveKeyTexts : KeyValidationTextProvider, IAlreadyHaveKeyTextProvider
    {
        public AlreadyHaveKeyTexts() : base("Thank you") { }

        public string PackName { get; set; }
        public string Title => "Activate";
    }
}

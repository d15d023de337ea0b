/*
 * Runs one scripted sale of the mp3 pack against a local server. It builds the services, creates
 * the wizard through its factory, drives the window's view model the way clicks would, and reports
 * whether the wizard completed. Every HTTP call goes through a handler pointed at the local
 * server's port, so the Google Analytics hits land there and are listed at the end. The exit code
 * is 0 when completed, 1 when not, and 2 for an unknown pack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Analytics.Google;
using Common.Tools.License;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Services;
using Monetization.Services.Giraffe;
using Monetization.Services.TextProviders;
using Monetization.ViewModels;
using Monetization.Wizards;
using Servers;
using Stubs.ReactivateKey;
using Toggling;
using Toggling.Experiments;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;

namespace Example
{
    /// <summary>
    /// A host's part around one pack sale: Example &lt;pack&gt; &lt;key&gt; builds the library's services,
    /// runs the pack's selling wizard as a window would (pay with PayPal, pay by card, type the key,
    /// close, close) and prints what the stand-in servers received.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The host's remote settings: prices per country ("all_others" for the rest), per pack.
        /// </summary>
        private const string PricesJson = @"{
            ""US,CA"": { ""mp3"": { ""OneMonth"": 4.95, ""SixMonths"": 19.95, ""Unlimited"": 29.95, ""Discount"": 85, ""DiscountPrice"": 4.49 } },
            ""all_others"": { ""mp3"": { ""OneMonth"": 3.95, ""SixMonths"": 14.95, ""Unlimited"": 24.95, ""Discount"": 85, ""DiscountPrice"": 3.74 } }
        }";

        public static int Main(string[] args)
        {
            // With no arguments, the pack is mp3 and the key typed later is empty.
            var pack = args.Length > 0 ? args[0] : "mp3";
            var key = args.Length > 1 ? args[1] : string.Empty;
            // Only the mp3 pack has a wizard and prices here; anything else exits with code 2
            // before the server starts.
            if (pack != "mp3")
            {
                Console.Error.WriteLine($"No wizard for pack '{pack}'. Usage: Example mp3 <key>");
                return 2;
            }

            // The invariant culture has an empty Name, which RegionInfo cannot take, so en-US is
            // used instead.
            var culture = string.IsNullOrEmpty(CultureInfo.CurrentCulture.Name) ? "en-US" : CultureInfo.CurrentCulture.Name;
            // The region code, for example US for en-US, goes to both the card link generator and
            // the price extractor.
            var country = new RegionInfo(culture).TwoLetterISORegionName;

            using (var server = new StandInServer())
            {
                server.Start();
                var httpClient = new HttpClient(new RedirectToStandInHandler(server.Port));

                var navigator = new PrintingNavigator();
                var urlOpener = new PrintingUrlOpener();
                var googleAnalyticsSender = new GoogleAnalyticsSender(httpClient, Guid.NewGuid().ToString());
                var analytics = new GoogleAnalytics(googleAnalyticsSender);
                var licenseChecker = new RefusingLicenseChecker();
                var environment = new ProductionEnvironment();
                var executor = new SyncExecutor();
                var currency = new DollarOffers();
                var experiments = new AvailableExperimentsRegistry();

                // A host's start: the features named on its command line (e.g. -WarmupInappBrowserFeature)
                // and the experiments the screens read, each variant kept in the host's store.
                IncompleteFeatures.Add(new WarmupInappBrowserFeature());
                experiments.Add(new SinglePaymentButtonExperiment(new ExperimentVariants<SinglePaymentButtonExperimentVariants>(),
                    new FairCroupier<SinglePaymentButtonExperimentVariants>(), new RegistryVariantStorage(),
                    new VariantConverter<SinglePaymentButtonExperimentVariants>(),
                    new StorageKeyProvider(new Dictionary<Type, string> { [typeof(SinglePaymentButtonExperiment)] = "singlePaymentButton" }), false));
                Console.Write(IncompleteFeatures.GetReport());
                Console.WriteLine($"SinglePaymentButtonExperiment: {experiments.Get<SinglePaymentButtonExperiment, SinglePaymentButtonExperimentVariants>().Variant}");

                var payPal = new PayPalSystem(executor, urlOpener, new PayPalLinkGenerator(environment, analytics, httpClient, culture), null);
                var card = new FastSpringSystem(executor, urlOpener,
                    new SelviroFastSpringLinkGenerator(country, null, new DirectContextualCommerceUriProvider(environment)), null);
                // Reads the prices for this country and pack from PricesJson; the providers built
                // next use it with their own fallback values.
                var prices = new PriceExtractor(PricesJson, country, pack);

                // SubscriptionPricesProvider's defaults of 4.95, 19.95 and 29.95 for one month,
                // six months and unlimited equal the US,CA values, and apply only for a key the
                // settings lack.
                var factory = new Mp3PackSellingWizardFactory(new BasePack(new MemoryLicenseStorage(), licenseChecker), navigator,
                    new PackTwoPricesProvider(prices, 0, 29.95, 4.49, 85), new SubscriptionPricesProvider(prices, 4.95, 19.95, 29.95), currency, new KeyValidationTextProvider(Monetization.Resources.Monetization.SELVIROGoldPackWasInstalledSuccessfully),
                    licenseChecker, null, executor, null, analytics, payPal, card, null, new AlwaysNotCompatibleCompatibilityChecker(),
                    new Mp3PackFormsTextProvider(), new Mp3PackFeaturesTextProvider(), new RefusingReactivateKeyService(), null,
                    new SelviroGiraffeDisplayCondition(() => true), new PackOffersFactory(currency, false), experiments);

                Console.WriteLine($"{pack} pack, country {country}: start");
                var wizard = factory.CreateInstance();
                var completed = false;
                // Subscribed before Start, so a completion raised during any later step is
                // counted.
                wizard.Completed += () => completed = true;
                wizard.Start();

                // What a window does with the view model it was given.
                var window = (IPackStateViewModel)navigator.Shown;
                Step("pay with PayPal", () => window.OfferViewModel.PayPalCommand.Execute(null));
                Step("get a key: back to the offer", () => ((EnterKeyViewModel)window.EnterKeyViewModel).GetKeyCommand.Execute(null));
                Step("pay by card", () => window.OfferViewModel.FastSpringCommand.Execute(null));
                // Assigning Key is what typing does to the view model; any KeyValidationResult
                // change it causes is printed by the navigator.
                Step($"type the key \"{key}\"", () => window.EnterKeyViewModel.Key = key);
                // Close runs twice. The navigator ignores a NavigateTo for the container it
                // already shows, so a container shown again is neither printed nor subscribed a
                // second time.
                Step("close", () => window.CloseCommand.Execute(null));
                Step("close", () => window.CloseCommand.Execute(null));
                // wizard.State names where the wizard stopped when Completed was never raised.
                Console.WriteLine(completed ? "Completed." : $"Not completed: {wizard.State}.");

                // A host's shutdown: the analytics in flight are sent before it exits.
                googleAnalyticsSender.HandleApplicationShutdown();
                Console.WriteLine("Google Analytics hits the stand-in received:");
                // Only posts to /collect are listed. In the Measurement Protocol, tid is the
                // property id, and ec, ea and el are the event category, action and label; el is
                // printed only when present.
                foreach (var hit in server.ReceivedRequests.Where(request => request.Path == "/collect"))
                {
                    Console.WriteLine($"  {hit.Form["tid"]} {hit.Form["ec"]} / {hit.Form["ea"]}{(hit.Form.TryGetValue("el", out var label) ? " / " + label : "")}");
                }
                return completed ? 0 : 1;
            }
        }

        /// <summary>
        /// Prints the action before running it, so any output the click causes follows its label.
        /// </summary>
        private static void Step(string action, Action click)
        {
            Console.WriteLine($"> {action}");
            click();
        }
    }
}

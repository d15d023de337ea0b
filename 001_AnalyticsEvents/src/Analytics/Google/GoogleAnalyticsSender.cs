/*
 * Turns application events into Google Analytics event hits and posts them over HTTP. Send matches
 * each event's runtime type and picks a tracking id, category, action and optional label. Most
 * cases post at once, some pass through a dedupe set keyed by wizard session, and delayed events
 * are only held in a list. Each post is started without being awaited, and its task stays in a
 * lock-guarded list until it completes. On shutdown the held delayed events are posted and pending
 * posts are waited on, with two ten-second limits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Analytics.Events;
using Analytics.Events.FAC;
using Analytics.Events.SELVIRO;
using Analytics.Events.SELVIRO.SelviroInApp;
using Analytics.Events.SELVIRO.NewDesignRemoveBranding;
using Analytics.Events.FVD;
using Analytics.Events.KingLevel;
using Analytics.Events.ProductUpdater;
using Analytics.Google.DSL;
using Toggling;
using Toggling.Experiments;
using Toggling.Experiments.SelviroNewDesignRbExperiment;
using Toggling.Experiments.FvdSinglePaymentButtonExperiment;
using Toggling.Experiments.FvdSoftOfferwallExperiment;
using Toggling.Experiments.NewRemoveBrandingPopupExperiment;

namespace Analytics.Google
{
    /// <summary>
    /// The sending and shutdown roles sit on one instance, so the instance that collected pending
    /// requests and delayed events is the one that flushes them; another instance would not see
    /// this one's state.
    /// </summary>
    public class GoogleAnalyticsSender : IAnalyticsSender, IApplicationShutdownHandler
    {
        /// <summary>
        /// Every hit, whatever its tracking id, is posted to this one endpoint; only the form
        /// content differs between hits.
        /// </summary>
        private const string GoogleAnalyticsApiUrl = "http://www.google-analytics.com/collect";
        /// <summary>
        /// Shared by all posts and never disposed here, so the caller keeps ownership and has to
        /// keep it usable until shutdown has finished waiting for pending requests.
        /// </summary>
        private readonly HttpClient _httpClient;
        /// <summary>
        /// Passed to the builder on every hit, so all hits from this instance carry the same client
        /// id.
        /// </summary>
        private readonly string _clientId;
        /// <summary>
        /// Formats prices with '.' whatever the current culture. A new NumberFormatInfo starts from
        /// culture-independent defaults and only the decimal separator is set, so a price of 9.99
        /// is written "9.99" even where the UI culture uses a comma.
        /// </summary>
        private readonly System.Globalization.NumberFormatInfo _numberFormatInfo;
        /// <summary>
        /// Posts that have started but not finished. Guarded by _locker. A task is added before its
        /// completion continuation is attached and removed by that continuation, so shutdown can
        /// wait for exactly the work still in flight.
        /// </summary>
        private readonly List<Task> _runningRequests = new List<Task>();
        /// <summary>
        /// Keys of once-only events already sent, built by GetEventKey. Entries are never removed,
        /// so a key suppresses repeats for the lifetime of this instance.
        /// </summary>
        private readonly HashSet<string> _eventHashes = new HashSet<string>();
        /// <summary>
        /// Guards _runningRequests. Monitor locks are re-entrant, and shutdown relies on that when
        /// it posts delayed events while already holding this lock.
        /// </summary>
        private readonly object _locker = new object();
        /// <summary>
        /// Events whose sending waits until shutdown. Whether each one is sent is decided then,
        /// from its NeedToSend value at that moment.
        /// </summary>
        private readonly IList<IDelayedEvent> _delayedEvents = new List<IDelayedEvent>();
        /// <summary>
        /// Tracking ids select the analytics property that receives a hit. Many unrelated
        /// categories share this first id, so for those hits the category, not the id, tells them
        /// apart.
        /// </summary>
        private const string GoldPackSalesPipelineTrackingId = "UA-00000000-10";
        private const string SubtitlesPackTrackingId = "UA-00000000-50";
        private const string SelviroExperimentsTrackingId = "UA-00000000-54";
        private const string SelviroPackBannedKeysTrackingId = "UA-00000000-8";
        private const string FvdPremiumPackTrackingId = "UA-00000000-48";
        private const string FvdExperimentsTrackingId = "UA-00000000-53";
        private const string FvdStatTrackingId = "UA-00000000-2";
        private const string ProductUpdaterTrackingId = "UA-00000001-5";
        private const string FacExperimentsTrackingId = "UA-00000000-51";
        /// <summary>
        /// Category names are sent verbatim with each hit. Changing a value sends later hits under
        /// a different category from earlier ones.
        /// </summary>
        private const string Donate = "Donate";
        private const string NPS = "NPS";
        private const string CommonActivationWindow = "Common Activation Window";
        private const string MegaPack = "Mega Pack";
        private const string SpeedPack = "Speed Pack";
        private const string WebPack = "Web Pack";
        private const string SubtitlesPack = "Subtitles Pack";
        private const string LicenseServerStatusInaccessibility = "License Server Status Inaccessibility";
        private const string SalesPipeline = "Sales Pipeline";
        private const string CustomWatermark = "Custom Watermark";
        private const string ReactivateKey = "ReactivationKey";
        private const string ParsingErrors = "ParsingErrors";
        private const string Download = "Download";
        private const string PremiumPack = "Premium Pack";
        private const string PremiumConversion = "Premium Conversion";
        private const string RemoveBranding = "Remove Branding";
        private const string RemoveBrandingPopup = "Popup Remove Branding";
        private const string ToMp3 = "to MP3";
        private const string SuperSale = "Super Sale";
        /// <summary>
        /// ToMp3 and ToMp3Giraffe differ only in letter case and serve different cases, so each
        /// path sends its own exact string.
        /// </summary>
        private const string ToMp3Giraffe = "To MP3";
        private const string PushOffer = "Push offer";
        private const string DDL = "DDL";
        private const string Gift = "Gift_Web_Pack";
        private const string PacksBans = "SELVIRO PacksBans";
        private const string Launch = "Launch";
        private const string InfinitePack = "Infinite Pack";
        private const string InAppAllPacks = "InApp All Packs";
        private const string InAppAllPacksEnhanced = "InApp All Packs Enhanced";
        private const string LaunchFreeVersion = "Launch_free";
        private const string DownloadFreeVersion = "Download_free";
        private const string FvdOnlineServiceAndSoft = "FVD online service and soft";
        private const string SelviroPayabilityRate = "Payability Rate";
        private const string ExperimentService = "Experiment Service";
        private const string FvdSoftOfferwall = "FVD soft offerwall";
        private const string FvdSinglePaymentButton = "Single payment button experiment";
        private const string RemoveBrandingPopupExperiment = "Remove Branding Popup Experiment";
        private const string NewDesignRbExperiment = "New design RB experiment";
        /// <summary>
        /// Stores the shared client and the client id, and builds the '.'-separator number format
        /// once for all later price labels.
        /// </summary>
        public GoogleAnalyticsSender(HttpClient httpClient,
            string clientId)
        {
            _httpClient = httpClient;
            _clientId = clientId;
            _numberFormatInfo = new System.Globalization.NumberFormatInfo { NumberDecimalSeparator = "." };
        }

        /// <summary>
        /// Runs in three steps under one lock. It waits up to 10 seconds for posts already in
        /// flight, posts the held delayed events, then waits up to 10 more seconds, so exit can
        /// take about 20 seconds at worst. A timeout does not throw: WaitAll just returns false and
        /// the method carries on.
        /// </summary>
        public void HandleApplicationShutdown()
        {
            // Any failure here is swallowed so analytics can never block or break application
            // exit. A faulted request surfacing through the first WaitAll does not keep the held
            // events from being sent.
            try
            {
                // While the lock is held, a post started on another thread blocks in
                // AddRunningRequest until shutdown releases it. Completion continuations also
                // block in RemoveRunningRequest, but WaitAll waits on the post tasks themselves,
                // not on those continuations, so the waits still end.
                lock (_locker)
                {
                    try
                    {
                        // ToArray gives WaitAll the array it needs. With no running requests the
                        // array is empty and the wait returns at once.
                        Task.WaitAll(_runningRequests.ToArray(), TimeSpan.FromSeconds(10));
                    }
                    catch (AggregateException)
                    {
                        // ignored
                    }
                    
                    // Called on the thread that already holds _locker. Each post it starts
                    // re-enters the lock in AddRunningRequest, which works only because the lock
                    // is re-entrant.
                    SendDelayedEvents();
                    
                    // A fresh snapshot, so it holds the posts just started for delayed events as
                    // well as any earlier ones still unfinished after the first wait. An
                    // AggregateException here is not caught locally and ends in the outer catch.
                    Task.WaitAll(_runningRequests.ToArray(), TimeSpan.FromSeconds(10));
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// NeedToSend is read here, at shutdown, through the lazy Where, so the event's state at
        /// exit decides, not its state at registration. Of the held events that need sending, only
        /// MegaPackAdvertisingShow produces a hit; any other delayed type is passed over.
        /// </summary>
        private void SendDelayedEvents()
        {
            foreach (var @event in _delayedEvents.Where(e => e.NeedToSend))
            {
                if (@event is MegaPackAdvertisingShow)
                {
                    // One hit per held event, so two registered show events that both need sending
                    // produce two identical show_banner hits.
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, MegaPack, "show_banner");
                } 
            }
        }

        /// <summary>
        /// Only records the event; nothing is posted until HandleApplicationShutdown. A list holds
        /// them, so registering the same event twice keeps both entries.
        /// </summary>
        private void RegisterForSend(IDelayedEvent @event)
        {
            _delayedEvents.Add(@event);
        }

        /// <summary>
        /// Returns true whenever the event's type has a case, even if nothing is posted: a
        /// once-only event already seen, or a paste event with its toggle off, still returns true.
        /// Returns false only for types with no case. Exceptions from a case, such as an unknown
        /// application in the exit popup events, are not caught here.
        /// </summary>
        public bool Send(IEvent @event)
        {
            // Cases are tested top to bottom and the first matching pattern wins. The compiler
            // rejects a case whose type an earlier case already covers, so a more specific type
            // must sit above its base. Pattern variables belong to their own section, which is why
            // a name like showFormEvent can be reused.
            switch (@event)
            {
                // Tested first, so any event implementing IDelayedEvent is held for shutdown and
                // never reaches the cases below, even if it also matches one of them.
                case IDelayedEvent delayedEvent:
                    RegisterForSend(delayedEvent);
                    break;
                case FeedbackSentEvent feedbackSentEvent:
                    // The rating's own ToString text becomes the label, so each rating value forms
                    // its own label.
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "send_feedback", feedbackSentEvent.Rate.ToString());
                    break;
                case FeedbackBannerClosedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "close_banner");
                    break;
                case FeedbackBannerShownEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_banner");
                    break;
                case ShareWithFriendsBannerShownEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_share_banner");
                    break;
                case ShareWithFriendsSocialButtonClickEvent socialButtonClickEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "click_share",
                        socialButtonClickEvent.SocialNetwork);
                    break;
                case LicenseKeyActivatedInCommonActivationWindowEvent activatedInCommonActivationWindowEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "activation",
                        activatedInCommonActivationWindowEvent.ApplicationShortName);
                    break;
                case CommonActivationWindowClosedEvent closedEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "close_window",
                        closedEvent.ApplicationShortName);
                    break;
                case ToolbarActivateKeyButtonClickedEvent buttonClickedEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "show_window",
                        buttonClickedEvent.ApplicationShortName);
                    break;
                case GiraffeGoldPackShowFormEvent showFormEvent:
                    // The show-form hit goes through the once-only path, keyed by event type and
                    // wizard session. The two payment clicks that follow are sent on every
                    // occurrence, so repeated clicks in one session are each counted.
                    SendGoogleAnalyticsEventOnce(GetEventKey(showFormEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "sale_gold", "show_gold_purchase_form_85%");
                    break;
                case GiraffeGoldPackPayPalClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold",
                        "paypal_85%");
                    break;
                case GiraffeGoldPackFastSpringClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold",
                        "card_85%");
                    break;
                case GiraffeRemoveBrandingPackShowFormEvent giraffeRemoveBrandingPackShowFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeRemoveBrandingPackShowFormEvent),
                        GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "show_remove_purchase_form_85%");
                    break;
                case GiraffeSubtitlesPackShowFormEvent giraffeSubtitlesPackShowFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeSubtitlesPackShowFormEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "sale_sub", "show_sub_purchase_form_85%");
                    break;
                case GiraffeSubtitlesPackPayPalClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "paypal_85%");
                    break;
                case GiraffeSubtitlesPackFastSpringClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "card_85%");
                    break;
                // Sends on every call. The Once variant below sends the same category, action and
                // label but only once per wizard session, so the two paths produce identical hits.
                case GiraffeSpeedPackShowFormEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack",
                        "show_speed_pack_purchase_form_45%");
                    break;
                case GiraffeSpeedPackShowFormOnceEvent giraffeSpeedPackShowForm:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeSpeedPackShowForm), GoldPackSalesPipelineTrackingId, SpeedPack,
                        "sale_speed_pack", "show_speed_pack_purchase_form_45%");
                    break;
                case GiraffeSpeedPackSaleEvent speedPackSaleEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack,
                        "sale_speed_pack", speedPackSaleEvent.CodePaymentSystem);
                    break;
                // Sent with no label; the optional label parameter stays null.
                case WebPackShowOfferEvent showFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(showFormEvent), GoldPackSalesPipelineTrackingId, WebPack,
                        "show_purchase_form");
                    break;
                case GiraffeWebPackShowFormEvent giraffeWebPackShowFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackShowFormEvent), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "show_web_pack_purchase_form");
                    break;
                // These web pack clicks are once-only, so a second click on the same payment
                // system in the same wizard session is not reported. A click on the other payment
                // system is a different event type, so its key differs and it is still sent.
                case WebPackPayPalClickEvent payPalClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(payPalClickEvent), GoldPackSalesPipelineTrackingId, WebPack,
                        "pay_selected", "paypal");
                    break;
                case WebPackFastspringClickEvent fastspringClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(fastspringClickEvent), GoldPackSalesPipelineTrackingId, WebPack,
                        "pay_selected", "card");
                    break;
                case SuperSalePackShowOfferEvent showFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(showFormEvent), GoldPackSalesPipelineTrackingId, SuperSale,
                        "show_purchase_form");
                    break;
                // The label is whatever payment system string the event carries.
                case SuperSalePaymentButtonClickEvent clickEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SuperSale,
                        "pay_selected", clickEvent.PaymentSystem);
                    break;
                case GiraffeWebPackPayPalClickEvent giraffeWebPackPayPalClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackPayPalClickEvent), GoldPackSalesPipelineTrackingId,
                        WebPack, "sale_web_pack", "paypal");
                    break;
                case GiraffeWebPackFastspringClickEvent giraffeWebPackFastspringClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeWebPackFastspringClickEvent), GoldPackSalesPipelineTrackingId,
                        WebPack, "sale_web_pack", "card");
                    break;
                case LicenseServerStatusInaccessibilityEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, LicenseServerStatusInaccessibility,
                        "host_server_changed_v2");
                    break;
                // The wizard-show events differ only in the label naming where the wizard was
                // opened from; GoldPackShowWizardEvent sends none.
                case GoldPackShowWizardFromMenuEvent goldPackShowWizardFromMenuEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "show_gold_purchase_form", "2_prices_help");
                    break;
                case GoldPackShowWizardFromAdsEvent goldPackShowWizardFromAdsEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromAdsEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "show_gold_purchase_form", "2_prices_main_banner_install");
                    break;
                case GoldPackShowWizardFromDvdEvent goldPackShowWizardFromDvdEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromDvdEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "show_gold_purchase_form", "2_prices_DVD");
                    break;
                case GoldPackShowWizardFromConversionEvent goldPackShowWizardFromConversionEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromConversionEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "show_gold_purchase_form", "2_prices_conversion");
                    break;
                case GoldPackShowWizardEvent goldPackShowWizardEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardEvent), GoldPackSalesPipelineTrackingId, SalesPipeline,
                        "show_gold_purchase_form");
                    break;
                // Same action as other show-purchase hits, but filed under the Custom Watermark
                // category instead of Sales Pipeline.
                case GoldPackShowWizardFromCustomWatermarkEvent goldPackShowWizardFromCustomWatermarkEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(goldPackShowWizardFromCustomWatermarkEvent), GoldPackSalesPipelineTrackingId, CustomWatermark,
                        "show_purchase_form");
                    break;
                case CustomWatermarkShowBannerEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CustomWatermark, "show_banner");
                    break;
                case GoldPackFastSpringOneYearClickEvent toFastSpringBuyOneYearButtonClickedEvent:
                    // The category depends on the event: IsCustomWatermark true gives "Custom
                    // Watermark" and false gives "Sales Pipeline", so the same price click lands
                    // in one of two categories while action and label stay fixed.
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
                        GetCategoryForCustomWatermarkTaggedEvent(toFastSpringBuyOneYearButtonClickedEvent),
                        "gold_9_price_selected",
                        "card");
                    break;
                case GoldPackFastSpringUnlimitedClickEvent toFastSpringBuyUnlimitedButtonClickedEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
                        GetCategoryForCustomWatermarkTaggedEvent(toFastSpringBuyUnlimitedButtonClickedEvent),
                        "gold_19_price_selected",
                        "card");
                    break;
                case GoldPackPayPalOneYearClickEvent toPayPalBuyOneYearButtonClickedEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
                        GetCategoryForCustomWatermarkTaggedEvent(toPayPalBuyOneYearButtonClickedEvent),
                        "gold_9_price_selected",
                        "paypal");
                    break;
                case GoldPackPayPalUnlimitedClickEvent toPayPalBuyUnlimitedButtonClickedEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId,
                        GetCategoryForCustomWatermarkTaggedEvent(toPayPalBuyUnlimitedButtonClickedEvent),
                        "gold_19_price_selected", "paypal");
                    break;
                // The same pattern as the gold pack wizards, one once-only hit per wizard session,
                // but sent to the subtitles tracking id.
                case SubtitlesPackShowWizardFromMenuEvent subtitlesPackShowWizardFromMenuEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMenuEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form", "2_prices_help");
                    break;
                case SubtitlesPackShowWizardFromAdsEvent subtitlesPackShowWizardFromAdsEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromAdsEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form", "2_prices_install");
                    break;
                case SubtitlesPackShowWizardFromEditorEvent subtitlesPackShowWizardFromEditorEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromEditorEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form", "2_prices_editor");
                    break;
                case SubtitlesPackShowWizardFromConversionEvent subtitlesPackShowWizardFromConversionEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromConversionEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form", "2_prices_conversion");
                    break;
                case SubtitlesPackShowWizardFromMainWindowEvent subtitlesPackShowWizardFromMainWindowEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardFromMainWindowEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form", "2_prices_main_window");
                    break;
                case SubtitlesPackShowWizardEvent subtitlesPackShowWizardEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(subtitlesPackShowWizardEvent), SubtitlesPackTrackingId, SubtitlesPack,
                        "show_purchase_form");
                    break;
                // Subtitle price clicks are sent on every occurrence; the action names the price
                // tier and the label the payment method.
                case SubtitlesPackFastSpringOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected",
                        "card");
                    break;
                case SubtitlesPackFastSpringUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected",
                        "card");
                    break;
                case SubtitlesPackPayPalOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected",
                        "paypal");
                    break;
                case SubtitlesPackPayPalUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected",
                        "paypal");
                    break;
                case ReactivateKeyShowEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_button");
                    break;
                case ReactivateKeySuccessEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_success");
                    break;
                case ReactivateKeyFailedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_fail");
                    break;
                // A success carries no label; a failure puts the failing URL from the event in the
                // label.
                case YoutubeParsingSucceedEvent _:
                    SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "YoutubeParsingSucceed");
                    break;
                case YoutubeParsingFailedEvent youtubeParsingFailedEvent:
                    SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors,
                        "YoutubeParsingFailed", youtubeParsingFailedEvent.ErrorUrl);
                    break;
                case MaxDownloadsCountAtSameTimeEvent maxDownloadsCountEvent:
                    // Delegated so the category can follow the free-version toggle.
                    SendMaxDownloadsCountEvent(maxDownloadsCountEvent.Count);
                    break;
                case ShowGiftPopupFromTrayEvent _:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, Gift, "show_tray_popup");
                    break;
                case RunSelviroWithGiftEvent _:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, Gift, "click_tray_popup");
                    break;
                case CloseGiftPopupByCrossEvent _:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, Gift, "close_tray_popup");
                    break;
                // Category and action come straight from the event, so this case only supplies the
                // tracking id.
                case CustomProductUpdaterEvent customProductUpdaterEvent:
                    SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, customProductUpdaterEvent.Category, customProductUpdaterEvent.Action);
                    break;
                case ShowPushOfferEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "show_offer");
                    break;
                case ClickOnPushOfferEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "click_offer");
                    break;
                case CloseByCrossPushOfferEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "close_offer");
                    break;
                case DefaultCardPaymentLinkGeneratedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "card");
                    break;
                case DefaultPaypalPaymentLinkGeneratedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "paypal");
                    break;
                case GiftPopupWindowShownEvent _:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, Gift, "show_success_activation");
                    break;
                case ExperimentGiftOnFirstStartEvent experimentGiftOnFirstStartEvent:
                    // The variant string is the action here, not the label.
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, Gift, experimentGiftOnFirstStartEvent.Variant);
                    break;
                case GetFreeKeyButtonPressedEvent getFreeKeyButtonPressedEvent:
                    // The key carried by the event is sent as the label.
                    SendGoogleAnalyticsEvent(SelviroPackBannedKeysTrackingId, PacksBans, "Get Free Key Button Pressed", getFreeKeyButtonPressedEvent.Key);
                    break;
                case ApplicationLaunchEvent applicationLaunchEvent:
                    SendApplicationLaunchEvent(applicationLaunchEvent);
                    break;
                case InfinitePackFastSpringOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_one_year", "FS");
                    break;
                case InfinitePackFastSpringUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_unlimited", "FS");
                    break;
                // The two cases above use fixed actions with label "FS"; these two take the action
                // from the event, with label "PP".
                case InfinitePackPayPalOneYearClickEvent infinitePackPayPalOneYearClickEvent:
                    SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, infinitePackPayPalOneYearClickEvent.Action, "PP");
                    break;
                case InfinitePackPayPalUnlimitedClickEvent infinitePackPayPalUnlimitedClickEvent:
                    SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, infinitePackPayPalUnlimitedClickEvent.Action, "PP");
                    break;
                case InfinitePackShowBarrierEvent _:
                    SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "show_banner");
                    break;
                case InfinitePackPurchaseFormShowEvent infinitePackPurchaseFormShowEvent:
                    // Once-only per wizard session, unlike the show_banner hit just above, which
                    // is sent every time.
                    SendGoogleAnalyticsEventOnce(GetEventKey(infinitePackPurchaseFormShowEvent), FacExperimentsTrackingId, InfinitePack, "show_purchase_form");
                    break;
                case MegaPackPayPalOneYearClickEvent megaPackPayPalOneYearClickEvent:
                    // Mega pack payment clicks are once-only per wizard session, like the web pack
                    // clicks.
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackPayPalOneYearClickEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "paypal");
                    break;
                case MegaPackPayPalUnlimitedClickEvent megaPackPayPalUnlimitedClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackPayPalUnlimitedClickEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "paypal");
                    break;
                case MegaPackFastSpringOneYearClickEvent megaPackFastSpringOneYearClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackFastSpringOneYearClickEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "card");
                    break;
                case MegaPackFastSpringUnlimitedClickEvent megaPackFastSpringUnlimitedClickEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackFastSpringUnlimitedClickEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "card");
                    break;
                case MegaPackShowWizardEvent megaPackShowWizardEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form");
                    break;
                case MegaPackShowWizardFromMenuEvent megaPackShowWizardFromMenuEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardFromMenuEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "help");
                    break;
                case MegaPackShowWizardFromAdsEvent megaPackShowWizardFromAdsEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(megaPackShowWizardFromAdsEvent), 
                        GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "main_window");
                    break;
                case RemoveBrandingPackShowWizardFromMenuEvent removeBrandingPackShowWizardFromMenuEvent:
                    // Each entry point gets its own action and no label, and each is reported once
                    // per wizard session.
                    SendGoogleAnalyticsEventOnce(GetEventKey(removeBrandingPackShowWizardFromMenuEvent), GoldPackSalesPipelineTrackingId, 
                        RemoveBranding, "clicked_help_remove_branding");
                    break; 
                case RemoveBrandingPackShowWizardFromOutputProperties outputProperties:
                    SendGoogleAnalyticsEventOnce(GetEventKey(outputProperties), GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "clicked_output_remove_branding");
                    break;
                case RemoveBrandingPackShowPurchaseFormEvent removeBrandingPackShowPurchaseFormEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(removeBrandingPackShowPurchaseFormEvent), GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "show_purchase_form", "2_prices");
                    break;
                // Remove branding price clicks are sent on every occurrence; the action names the
                // price tier and the label the payment method.
                case RemoveBrandingFastSpringOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "9_price_selected",
                        "card");
                    break;
                case RemoveBrandingPayPalOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "9_price_selected",
                        "paypal");
                    break;
                case RemoveBrandingFastSpringUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "19_price_selected",
                        "card");
                    break;
                case RemoveBrandingPayPalUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "19_price_selected",
                        "paypal");
                    break;
                case GiraffeRemoveBrandingFastSpringClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "sale_remove_branding",
                        "card_85%");
                    break;
                case GiraffeRemoveBrandingPayPalClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, 
                        "sale_remove_branding",
                        "paypal_85%");
                    break;
                case Mp3PackShowWizardEvent mp3PackShowWizardEvent:
                    SendGoogleAnalyticsEventOnce(GetEventKey(mp3PackShowWizardEvent), GoldPackSalesPipelineTrackingId, ToMp3, 
                        "show_mp3_purchase_form", "2_prices");
                    break;
                case Mp3PackFastSpringOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, 
                        "mp3_9_price_selected",
                        "card");
                    break;
                case Mp3PackFastSpringUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, 
                        "mp3_19_price_selected",
                        "card");
                    break;
                case Mp3PackPayPalOneYearClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, 
                        "mp3_9_price_selected",
                        "paypal");
                    break;
                case Mp3PackPayPalUnlimitedClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, 
                        "mp3_19_price_selected",
                        "paypal");
                    break;
                case GiraffeMp3PackShowFormEvent giraffeMp3PackShowFormEvent:
                    // Uses ToMp3Giraffe, the capital-T category, while the mp3 cases above it use
                    // ToMp3.
                    SendGoogleAnalyticsEventOnce(GetEventKey(giraffeMp3PackShowFormEvent), GoldPackSalesPipelineTrackingId, 
                        ToMp3Giraffe, "sale_mp3", "show_mp3_purchase_form_85%");
                    break;
                case GiraffeMp3PackPayPalClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3",
                        "paypal_85%");
                    break;
                case GiraffeMp3PackFastSpringClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3",
                        "card_85%");
                    break;
                case FreeFvdForWebDownloaderApplicationLaunchEvent _:
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_launch");
                    break;
                case FreeFvdForWebDownloaderApplicationCloseEvent _:
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_close");
                    break;
                case FreeFvdForWebDownloaderDownloadCompleteEvent _:
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_download");
                    break;
                case PasteUrlEvent _:
                    // Posted only while the toggle is enabled; with it off nothing is sent, but
                    // Send still returns true.
                    if (Configuration.IsEnabled<FreeFvdForWebDownloaderConfigToggle>())
                    {
                        SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_export");
                    }
                    break;
                case KingLevelOpened kingLevelOpenedEvent:
                    // The tracking property is chosen by application inside
                    // SendGoogleAnalyticsEventForKingLevel. An application other than Selviro or Fvd
                    // throws out of Send.
                    SendGoogleAnalyticsEventForKingLevel(kingLevelOpenedEvent.Application, "Exit Popup", "exit_popup_show");
                    break;
                case KingLevelFastSpringUnlimitedClickEvent kingLevelFastSpringUnlimitedClickEvent:
                    SendGoogleAnalyticsEventForKingLevel(kingLevelFastSpringUnlimitedClickEvent.Application, "Exit Popup", "exit_popup_clicked_card");
                    break;
                case KingLevelPayPalUnlimitedClickEvent kingLevelPayPalUnlimitedClickEvent:
                    SendGoogleAnalyticsEventForKingLevel(kingLevelPayPalUnlimitedClickEvent.Application, "Exit Popup", "exit_popup_clicked_paypal");
                    break;
                case KingLevelClosed kingLevelClosedEvent:
                    SendGoogleAnalyticsEventForKingLevel(kingLevelClosedEvent.Application, "Exit Popup", "exit_popup_closed");
                    break;
                case ShowPremiumConversionPurchaseFormEvent showPremiumConversionPurchaseFormEvent:
                {
                    // The premium format carried by the event becomes the label.
                    SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "show_purchase_form", showPremiumConversionPurchaseFormEvent.PremiumFormat );
                }
                    break;
                case InternetExplorerVersionOnAppFirstStartEvent ieVersionEvent:
                    // Only the major part of the version is sent, so version 8.1.2 gives label
                    // "8".
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetInappCategory(), "internet_explorer_version", ieVersionEvent.Version.Major.ToString());
                    break;
                case SelviroInAppStartLoadingEvent startLoadingEvent:
                    // The category for the three in-app loading cases is chosen per hit by
                    // GetInappCategory, so a feature change during the run moves later hits to the
                    // other category.
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetInappCategory(), "inapp_window_open_start", startLoadingEvent.PackName);
                    break;
                case SelviroInAppSuccessLoadingEvent successLoadingEvent:
                    // The label joins loading time and pack name with an underscore. For example,
                    // 2 seconds and pack "Web" gives "2_Web". The time is whole seconds, so the
                    // label has no decimal separator, unlike the giraffe price labels below.
                    string message = $"{successLoadingEvent.LoadingTimeInSeconds}_{successLoadingEvent.PackName}";
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetInappCategory(), "inapp_window_open_success", message);
                    break;
                case SelviroInAppFailureLoadingEvent failureLoadingEvent:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetInappCategory(), "inapp_window_open_fail", failureLoadingEvent.PackName);
                    break;
                case FvdSoftOfferwallExperimentOnStartEvent offerwallOnStartEvent:
                    // The variant's analytics string is appended to a fixed "soft_offerwall_"
                    // prefix in the label.
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSoftOfferwall, "first_open_fvd",
                        "soft_offerwall_" + offerwallOnStartEvent.ExperimentVariant.ToAnalyticsString());
                    break;
                case FvdSoftOfferwallShowEvent _:
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSoftOfferwall, "show_soft_offerwall");
                    break;
                case FvdShowPurchaseWithOfferwall purchaseWithOfferwall:
                    // Here the variant suffix goes into the action, and no label is sent.
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSoftOfferwall,
                        "show_purchase_offerwall_" + purchaseWithOfferwall.ExperimentVariant.ToAnalyticsString());
                    break;
                case FvdShowPurchaseFromSoftOfferwall _:
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSoftOfferwall, "show_purchase_from_soft_offerwall");
                    break;
                
                // NewDesignRbExperiment
                case SelviroNewDesignRbShowPropertiesEvent showPropertiesEvent:
                    // The variant is interpolated into the action, so each variant forms its own
                    // action string.
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, NewDesignRbExperiment, $"show_format_properities_{showPropertiesEvent.Variant}");
                    break;
                case SelviroNewDesignClickRbButtonOnFormatPropertiesEvent clickRbButtonEvent:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, NewDesignRbExperiment, $"click_remove_branding_format_properities_{clickRbButtonEvent.Variant}");
                    break;
                
                case SelviroNewDesignRbShowPackOfferEvent showPackOfferEvent:
                     // The variant goes into the action and the event's Label into the label.
                     SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, NewDesignRbExperiment, $"show_purchase_{showPackOfferEvent.Variant}", showPackOfferEvent.Label);
                    break;
                
                // Payability Rate
                case PayabilityRateDeterminationEvent determinationEvent:
                    // Whole seconds, truncated toward zero, so 12.9 seconds gives "12". The status
                    // name is lower-cased with invariant rules, so the action does not depend on
                    // the UI culture.
                    var elapsedLabel = ((int) determinationEvent.Elapsed.TotalSeconds).ToString();
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, SelviroPayabilityRate,
                        $"determination_{determinationEvent.Status.ToString().ToLowerInvariant()}", elapsedLabel);
                    break;
                
                case RemoteExperimentDeterminationEvent remoteDeterminationEvent :
                    // Whole seconds, truncated toward zero, as for the payability rate above. For
                    // example, 75 seconds elapsed gives "75".
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, ExperimentService, remoteDeterminationEvent.DeterminationStatus, ((int) remoteDeterminationEvent.TimerElapsed.TotalSeconds).ToString());
                    break;
                
                // Remove Branding Single Payment Button Experiment
                case ShowPackOfferWithSingleButtonExperimentEvent showOfferEvent:
                    // Once-only per wizard session; the variant string is the label.
                    SendGoogleAnalyticsEventOnce(GetEventKey(showOfferEvent), FvdExperimentsTrackingId, FvdSinglePaymentButton, "show_offer", showOfferEvent.ExperimentVariant);
                    break;
                case ClickPayOnSinglePaymentButtonExperimentEvent clickPayEvent:
                    // Only the Enabled (single button) variant maps to "click". Every other variant is reported as
                    // "click_two_buttons".
                    var clickAction = clickPayEvent.ExperimentVariant == SinglePaymentButtonExperimentVariants.Enabled ? "click" : "click_two_buttons";
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSinglePaymentButton, clickAction, clickPayEvent.PaymentSystem);
                    break;
                case FirstLaunchWithSingleButtonExperimentEvent firstLaunchEvent:
                    // The variant's enum name is the label.
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSinglePaymentButton, "open_fvd", firstLaunchEvent.SinglePaymentButtonExperimentVariant.ToString());
                    break;
                case ShowDiscountOfferWithSinglePaymentButtonExperimentEvent showDiscountOfferEvent:
                    // Once-only per wizard session, with the variant's enum name as the label.
                    SendGoogleAnalyticsEventOnce(GetEventKey(showDiscountOfferEvent), FvdExperimentsTrackingId, FvdSinglePaymentButton, "show_discount_offer", showDiscountOfferEvent.SinglePaymentButtonExperimentVariant.ToString());
                    break;
                case ClickDiscountPayOnSinglePaymentButtonExperimentEvent clickDiscountPayEvent:
                    // Same rule as the pay click: Enabled gives the single-button action and every
                    // other variant the two-button action.
                    var paramAction = clickDiscountPayEvent.ExperimentVariant == SinglePaymentButtonExperimentVariants.Enabled ? "click_discount_single_button" : "click_discount_two_buttons";
                    SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdSinglePaymentButton, paramAction , clickDiscountPayEvent.PaymentSystem);
                    break;
                
                // New design RB experiment
                case NewDesignRbExperimentFirstLaunchEvent newDesignFirstLaunchEvent:
                    // The Enabled variant maps to the "new design" action and every other variant
                    // maps to "old design". Changing this mapping splits the historical series.
                    var launchVariant = newDesignFirstLaunchEvent.ExperimentVariant == SelviroNewDesignRbExperimentVariants.Enabled
                        ? "open_selviro_new_design_RB"
                        : "open_selviro_old_design_RB";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, NewDesignRbExperiment, launchVariant);
                    break;
                
                // Remove Branding Popup experiment
                case RemoveBrandingPopupExperimentOnFirstStartEvent popupFirstStartEvent:
                    // As with the design experiment, the new design reports the "new" popup and any other
                    // variant reports the "old" one.
                    var popupVariant = popupFirstStartEvent.Variant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "open_selviro_new_RB_popup"
                        : "open_selviro_old_RB_popup";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, popupVariant);
                    break;
                case ShowRemoveBrandingPopupEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_show_ver2");
                    break;
                case CloseRemoveBrandingPopupEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_closed");
                    break;
                case ClickRemoveBrandingOnRemoveBrandingPopupEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_remove_branding");
                    break;
                case ClickContinueOnRemoveBrandingPopupEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_continue");
                    break;
                
                case ShowRemoveBrandingPopupWithExperimentEvent showPopupEvent:
                    // These experiment cases each pick one of two fixed action strings: the
                    // new-design variant gives the "new" string and any other value the "old" one.
                    var notificationVariant = showPopupEvent.DesignExperimentVariant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "show_notification_popup_new_RB_popup"
                        : "show_notification_popup_old_RB_popup";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, notificationVariant);
                    break;
                case ClickConvertWithoutLogoNewRemoveBrandingPopupExperimentEvent convertWithoutLogoEvent:
                    var withoutLogoVariant = convertWithoutLogoEvent.Variant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "click_convert_without_logo_new_RB_popup"
                        : "click_convert_without_logo_old_RB_popup";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, withoutLogoVariant);
                    break;
                case ClickConvertWithLogoNewRemoveBrandingPopupExperimentEvent convertWithLogoEvent:
                    var withLogoVariant = convertWithLogoEvent.Variant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "click_convert_with_logo_new_RB_popup"
                        : "click_convert_with_logo_old_RB_popup";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, withLogoVariant);
                    break;
                case ClickCloseWindowButtonNewRemoveBrandingPopupExperimentEvent _:
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, "click_close_old_RB_popup");
                    break;
                case RemoveBrandingPopupExperimentFastspringPaymentButtonClickEvent popupFastspringClickEvent:
                    var cardVariant = popupFastspringClickEvent.DesignExperimentVariant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "pay_selected_card_new_RB_popup"
                        : "pay_selected_card_old_RB_popup";
                    // The offer type goes into the label. The action tells the payment method and
                    // the design apart, and the label tells which offer was chosen.
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, cardVariant, popupFastspringClickEvent.OfferType);
                    break;
                case RemoveBrandingPopupExperimentPaypalPaymentButtonClickEvent popupPaypalClickEvent:
                    var paypalVariant = popupPaypalClickEvent.DesignExperimentVariant == RemoveBrandingPopupDesignExperimentVariant.RemoveBrandingPopupNewDesign
                        ? "pay_selected_paypal_new_RB_popup"
                        : "pay_selected_paypal_old_RB_popup";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, RemoveBrandingPopupExperiment, paypalVariant, popupPaypalClickEvent.OfferType);
                    break;
                
                case UnblockMp3PopupShowEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "show_mp3_popup");
                    break;
                case UnblockMp3PopupGetGoldPackClickEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "clicked_get_gold_mp3_popup");
                    break;
                case UnblockMp3PopupCloseEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "closed_mp3_popup");
                    break;
                case WebPackPopupShowEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, WebPack, "show_banner");
                    break;
                
                case RemoveBrandingOutputConvertClickedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_output_convert");
                    break;
                case RemoveBrandingOutputFormShownEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "show_output_form");
                    break;
                case GoldPackBannerShowEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "show_banner");
                    break;
                case GoldPackBannerInstallClickedEvent _:
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "clicked_install");
                    break;
                case SubtitlesPackBannerShowEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "show_banner");
                    break;
                case SubtitlesPackBannerInstallClickedEvent _:
                    SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "clicked_install");
                    break;
                case DonateClickedEvent _:
                {
                    SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, Donate, "donate_clicked");
                }
                    break;
                
                // PreselectedCrossSellItemsExperiment
                case PreselectedCrossSellItemsExperimentOnFirstStartEvent preselectedEvent:
                {
                    // The braces around this section and the next three are needed. Variables
                    // declared in a switch section share the whole switch block's scope, so the
                    // repeated declarations of variant and label would clash without their own
                    // blocks.
                    var variant = preselectedEvent.Variant.ToString();
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, "A/B_Preselected_Cross_Sell_Items", "open_selviro", variant);
                }
                    break;
                // Subscription Giraffe experiment
                case AbSubscriptionGiraffeExperimentOnFirstStartEvent giraffeFirstStartEvent:
                {
                    var variant = giraffeFirstStartEvent.Variant.ToString();
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, "A/B_Subscription_Giraffe", "open_selviro_giraffe", variant);
                }
                    break;
                case AbSubscriptionGiraffeExperimentPaymentButtonClickedEvent giraffePaymentEvent:
                {
                    // For example, payment system "card" gives action "pay_selected_card_giraffe",
                    // and pack "Web" at price 9.99 gives label "Web_9.99", with '.' from
                    // _numberFormatInfo whatever the current culture.
                    var action = $"pay_selected_{giraffePaymentEvent.PaymentSystem}_giraffe";
                    var label = $"{giraffePaymentEvent.Pack}_{giraffePaymentEvent.Price.ToString(this._numberFormatInfo)}";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, "A/B_Subscription_Giraffe", action, label);
                }
                    break;
                case AbSubscriptionGiraffePackShowFormEvent giraffeShowFormEvent:
                {
                    // Uses the same pack-and-price label form as the payment click, so show and
                    // pay hits carry matching labels.
                    var label = $"{giraffeShowFormEvent.PackName}_{giraffeShowFormEvent.Price.ToString(this._numberFormatInfo)}";
                    SendGoogleAnalyticsEvent(SelviroExperimentsTrackingId, "A/B_Subscription_Giraffe", "show_giraffe", label);
                }
                    break;
                
                default:
                    // Unknown types are reported as not handled and nothing is posted.
                    return false;
            }

            return true;
        }

        private string GetInappCategory()
        {
            // Read on every call, not cached, so the feature state at the moment of each hit
            // decides between the enhanced and the plain in-app category.
            return IncompleteFeatures.IsEnabled<WarmupInappBrowserFeature>() ? InAppAllPacksEnhanced : InAppAllPacks;
        }

        /// <summary>
        /// Maps the application to a tracking id: App.Selviro goes to the gold pack id and App.Fvd
        /// to the FVD premium id. Any other value throws NotSupportedException before anything is
        /// posted, and Send does not catch it.
        /// </summary>
        private void SendGoogleAnalyticsEventForKingLevel(App app, string category, string action)
        {
            string trackingId;
            switch (app)
            {
                case App.Selviro:
                    trackingId = GoldPackSalesPipelineTrackingId;
                    break;
                case App.Fvd:
                    trackingId = FvdPremiumPackTrackingId;
                    break;
                default:
                    throw new NotSupportedException($"Unknown application {app}");
            }

            SendGoogleAnalyticsEvent(trackingId, category, action);
        }

        private void SendMaxDownloadsCountEvent(int count)
        {
            // The category follows the free-version toggle: enabled gives "Download_free",
            // otherwise "Download". The count becomes the label, so 3 simultaneous downloads gives
            // "3".
            var category = Configuration.IsEnabled<FreeFvdConfigToggle>() ? DownloadFreeVersion : Download;
            SendGoogleAnalyticsEvent(FvdStatTrackingId, category, "download", count.ToString());
        }

        /// <summary>
        /// Builds the hit itself instead of using the four-argument overload, because it needs
        /// custom dimensions and session control. The category follows the same free-version toggle
        /// as downloads.
        /// </summary>
        private void SendApplicationLaunchEvent(ApplicationLaunchEvent applicationLaunchEvent)
        {
            var eventCategory = Configuration.IsEnabled<FreeFvdConfigToggle>() ? LaunchFreeVersion : Launch;
            // The collection initializer adds to the list the constructor created, since
            // CustomDimensions has no setter. The short app name goes first and the version
            // second, and the builder receives them in that order. SessionControl.Start becomes
            // "start" when the hit is built.
            var info = new GoogleAnalyticsEventInfo(FvdStatTrackingId, eventCategory, "Start")
            {
                CustomDimensions =
                {
                    applicationLaunchEvent.ShortAppName,
                    applicationLaunchEvent.AppVersion
                },
                SessionControl = SessionControl.Start
            };

            SendGoogleAnalyticsEvent(info);
        }

        /// <summary>
        /// Shared by the four gold pack price clicks so that all of them split categories by the
        /// same flag.
        /// </summary>
        private string GetCategoryForCustomWatermarkTaggedEvent(CustomWatermarkTaggedEvent @event) =>
            @event.IsCustomWatermark ? CustomWatermark : SalesPipeline;

        /// <summary>
        /// The key is the event's full type name followed directly by its wizard session id, with
        /// no separator. For example, type X.ClickEvent with session id 7 gives "X.ClickEvent7".
        /// Different event types in one session get different keys, and the same type in a new
        /// session is sent again.
        /// </summary>
        private string GetEventKey(IWizardSessionId @event) =>
            string.Concat(@event.GetType().FullName, @event.WizardSessionId);

        /// <summary>
        /// Check, send, then record. The key is added only after SendGoogleAnalyticsEvent returns,
        /// so if that call throws before posting, the key is not recorded and a later call tries
        /// again. A post that fails later, asynchronously, has already been recorded and is not
        /// retried.
        /// </summary>
        private void SendGoogleAnalyticsEventOnce(string eventKey,
            string trackingId,
            string category,
            string action,
            string label = null)
        {
            if (_eventHashes.Contains(eventKey))
            {
                return;
            }

            SendGoogleAnalyticsEvent(trackingId, category, action, label);

            _eventHashes.Add(eventKey);
        }

        private void SendGoogleAnalyticsEvent(GoogleAnalyticsEventInfo analyticsEventInfo)
        {
            // None maps to null; any other member is sent as its lower-cased name, so Start
            // becomes "start".
            var sessionControl = analyticsEventInfo.SessionControl == SessionControl.None
                ? null
                : analyticsEventInfo.SessionControl.ToString().ToLower();

                // The builder gathers the hit's fields in one chain. Label, dimensions and session
                // control are null or empty for most hits.
                var content = Build.HttpContentForGoogleAnalytics
                    .WithTrackingId(analyticsEventInfo.TrackingId)
                    .WithClientId(_clientId)
                    .WithCategory(analyticsEventInfo.Category)
                    .WithAction(analyticsEventInfo.Action)
                    .WithLabel(analyticsEventInfo.Label)
                    .WithCustomDimensions(analyticsEventInfo.CustomDimensions)
                    .WithSessionControl(sessionControl);

            // PostAsync is started but not awaited, so Send returns before the request finishes,
            // and any failure shows only in the task. The builder's result is cast to
            // FormUrlEncodedContent to serve as the request body.
            var runningRequestTask = _httpClient.PostAsync(GoogleAnalyticsApiUrl, (FormUrlEncodedContent)content);
            // The task is registered before the continuation is attached. In the other order, a
            // request that finished at once could be removed before it was added and then stay in
            // the list.
            AddRunningRequest(runningRequestTask);

            // ContinueWith without options runs after success, fault and cancellation alike, so
            // every finished post leaves the list. The continuation's own task is not tracked.
            runningRequestTask.ContinueWith(task =>
            {
                RemoveRunningRequest(runningRequestTask);
            });
        }

        /// <summary>
        /// Shortcut for hits with no custom dimensions or session control; a null label means the
        /// hit carries none.
        /// </summary>
        private void SendGoogleAnalyticsEvent(string trackingId, string category, string action, string label = null)
        {
            var info = new GoogleAnalyticsEventInfo(trackingId, category, action, label);
            SendGoogleAnalyticsEvent(info);
        }

        private void AddRunningRequest(Task task)
        {
            // Taken under _locker so the add cannot interleave with a shutdown snapshot. When
            // shutdown posts delayed events, this re-enters the lock it already holds.
            lock (_locker)
            {
                _runningRequests.Add(task);
            }
        }

        private void RemoveRunningRequest(Task result)
        {
            lock (_locker)
            {
                // A task that is already gone is ignored, so a second removal does nothing.
                if (_runningRequests.Contains(result))
                {
                    _runningRequests.Remove(result);
                }
            }
        }

        /// <summary>
        /// Carries one hit's fields from the overloads to the builder. Tracking id, category,
        /// action and label are fixed at construction. The dimension list is created empty so
        /// callers can add to it, and SessionControl starts as None.
        /// </summary>
        private class GoogleAnalyticsEventInfo
        {
            public string TrackingId { get; }
            public string Category { get; }
            public string Action { get; }
            public string Label { get; }
            public IList<string> CustomDimensions { get; }
            /// <summary>
            /// The only settable property, so an object initializer can turn one hit into a session
            /// start.
            /// </summary>
            public SessionControl SessionControl { get; set; }

            public GoogleAnalyticsEventInfo(string trackingId, string category, string action, string label = null)
            {
                TrackingId = trackingId;
                Category = category;
                Action = action;
                Label = label;
                CustomDimensions = new List<string>();
                SessionControl = SessionControl.None;
            }
        }

        /// <summary>
        /// The session instruction for a hit: None means no session value is passed on, and the
        /// other members are sent by their lower-cased names.
        /// </summary>
        private enum SessionControl
        {
            None,
            Start,
            End
        }
    }
}

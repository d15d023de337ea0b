/*
 * Runs the standalone key-entry flow. Start logs a toolbar click and opens the entry view, which
 * then calls back into HandleKeyChanged, HandleEnteredKeyAccept, HandleReactivateKey or
 * HandleCancel. Each keystroke is validated, and the result goes back to the view with the pack
 * name and an activated-here flag added when the key qualifies. Accepting or reactivating a key
 * stores it, reports the activation and closes the view, but only acceptance also shows a
 * pack-installed dialog. Each analytics event carries the application short name while
 * AlreadyHaveKeyFeature is enabled, and null otherwise.
 */
namespace Monetization.Wizards
{
    using System.Linq;
    using Analytics;
    using Analytics.Events.SELVIRO;
    using Common.Models;
    using Common.Services;
    using Common.Tools;
    using Common.Tools.License;
    using Common.Tools.LicenseValidation;
    using ResultHandlers;
    using Services;
    using Services.ReactivateKey;
    using Services.TextProviders;
    using Toggling;
    using EventHandler = System.EventHandler;

    public class AlreadyHaveKeyWizard : IAlreadyHaveKeyWizard, IAlreadyHaveKeyResultHandler, IAlreadyHaveKeyWizardSpy
    {
        private readonly IAlreadyHaveKeyUiService _uiService;
        private readonly ILicenseKeySetter _licenseKeySetter;
        private readonly ILicenseChecker _licenseChecker;
        private readonly ICompositeValidator _compositeValidator;
        private readonly IActivatedKeysProvider _activatedKeysProvider;
        private readonly IApplicationShortNameProvider _applicationShortNameProvider;
        private readonly IAlreadyHaveKeyTextProvider _textProvider;
        private readonly INotifyDialogShowerFactory _notifyDialogShowerFactory;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly IAnalytics _analytics;
        private readonly IReactivateKeyService _reactivateKeyService;

        /// <summary>
        /// Exposes the UI service through its spy interface. The cast throws InvalidCastException
        /// if the injected service does not also implement IAlreadyHaveKeyUiServiceSpy.
        /// </summary>
        public IAlreadyHaveKeyUiServiceSpy AlreadyHaveKeyUiService => (IAlreadyHaveKeyUiServiceSpy)_uiService;

        public AlreadyHaveKeyWizard(IAlreadyHaveKeyUiService uiService, ILicenseKeySetter licenseKeySetter, ILicenseChecker licenseChecker,
            ICompositeValidator compositeValidator, IActivatedKeysProvider activatedKeysProvider,
            IApplicationShortNameProvider applicationShortNameProvider, IAlreadyHaveKeyTextProvider textProvider,
            INotifyDialogShowerFactory notifyDialogShowerFactory, IKeyActivationStatisticsSender keyActivationStatisticsSender,
            IAnalytics analytics, IReactivateKeyService reactivateKeyService)
        {
            _uiService = uiService;
            _licenseKeySetter = licenseKeySetter;
            _licenseChecker = licenseChecker;
            _compositeValidator = compositeValidator;
            _activatedKeysProvider = activatedKeysProvider;
            _applicationShortNameProvider = applicationShortNameProvider;
            _textProvider = textProvider;
            _notifyDialogShowerFactory = notifyDialogShowerFactory;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            // Registers the shared text provider with the view, and this wizard as its callback
            // handler, so user input on the view arrives in the Handle methods below.
            _uiService.InitializeViewModel(_textProvider, this);
            _analytics = analytics;
            _reactivateKeyService = reactivateKeyService;
        }

        public void Start()
        {
            if (IncompleteFeatures.IsEnabled<AlreadyHaveKeyFeature>())
            {
                _analytics.HandleEvent(new ToolbarActivateKeyButtonClickedEvent(_applicationShortNameProvider.GetApplicationShortName()));
            }
            else
            {
                _analytics.HandleEvent(new ToolbarActivateKeyButtonClickedEvent(null));
            }

            _uiService.ShowEnterKey();
        }

        public void HandleKeyChanged(string key)
        {
            var result = _licenseChecker.CheckKey(key, true);
            _reactivateKeyService.HandleKeyValidationResult(result);

            // Only a key that is valid, not blacklisted, not activated on another PC and not
            // flagged as mail gets a pack name and the activated-here check. Any other result goes
            // to the view as the checker returned it.
            if (result.IsKeyValid && !result.IsKeyBlackListed && !result.IsKeyActivatedOnOtherPc && !result.IsMail)
            {
                // PackName is written into the text provider shared with the view before the
                // result is applied below, so the view can read the matching pack name when it
                // renders that result.
                _textProvider.PackName = _compositeValidator.GetNameOfSuitableValidator(result.Key);
                // The activated-keys list is matched against the key as typed, not against
                // result.Key.
                if (_activatedKeysProvider.GetActivatedKeys().Contains(key))
                {
                    result.IsKeyActivatedOnThisPc = true;
                }
            }
            _uiService.ApplyKeyValidationResult(result);
        }

        public void HandleEnteredKeyAccept(string key)
        {
            // Stores the key first. The remaining steps report the activation and close the entry
            // view, and only then open a pack-installed dialog named after the validator that
            // matched the key.
            _licenseKeySetter.SetLicenseKey(key);
            var suitableValidatorName = _compositeValidator.GetNameOfSuitableValidator(key);
            if (IncompleteFeatures.IsEnabled<AlreadyHaveKeyFeature>())
            {
                _analytics.HandleEvent(new LicenseKeyActivatedInCommonActivationWindowEvent(_applicationShortNameProvider.GetApplicationShortName()));
            }
            else
            {
                _analytics.HandleEvent(new LicenseKeyActivatedInCommonActivationWindowEvent(null));
            }
            _keyActivationStatisticsSender.SendKeyActivation(key);
            _uiService.CloseEnterKey();
            _notifyDialogShowerFactory.CreateNotifyDialogShower(new PackInstalledTextProvider(suitableValidatorName)).Show();
        }

        public void HandleCancel()
        {
            // Only records the close in analytics; this method does not call CloseEnterKey.
            if (IncompleteFeatures.IsEnabled<AlreadyHaveKeyFeature>())
            {
                _analytics.HandleEvent(new CommonActivationWindowClosedEvent(_applicationShortNameProvider.GetApplicationShortName()));
            }
            else
            {
                _analytics.HandleEvent(new CommonActivationWindowClosedEvent(null));
            }
        }

        public void HandleReactivateKey(string key)
        {
            // When reactivation fails, nothing is stored and the view stays open. On success the
            // key is stored, reported and the view closed as on acceptance, but no analytics event
            // or installed dialog follows.
            if(_reactivateKeyService.TryReactivateKey(key))
            {
                _licenseKeySetter.SetLicenseKey(key);
                var packType = _compositeValidator.GetNameOfSuitableValidator(key);
                _keyActivationStatisticsSender.SendKeyActivation(key);
                _uiService.CloseEnterKey();
            }
        }
    }
}

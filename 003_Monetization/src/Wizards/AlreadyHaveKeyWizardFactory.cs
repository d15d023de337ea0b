/*
 * Builds AlreadyHaveKeyWizard instances from dependencies injected once into the factory.
 * CreateInstance gives each wizard a new AlreadyHaveKeyUiService over the shared navigator. Every
 * other dependency is the same object for all wizards it creates, including the text provider
 * whose PackName a wizard writes while the user types.
 */
namespace Monetization.Wizards
{
    using Analytics;
    using Common.Models;
    using Common.Services;
    using Common.Tools.LicenseValidation;
    using Common.Tools.License;
    using Services;
    using Services.ReactivateKey;
    using Services.TextProviders;

    /// <summary>
    /// Holds only the dependencies it passes on to the wizard and keeps no per-wizard state between
    /// calls.
    /// </summary>
    public class AlreadyHaveKeyWizardFactory : IAlreadyHaveKeyWizardFactory
    {
        private readonly INavigator _navigator;
        private readonly IAnalytics _analytics;
        private readonly IReactivateKeyService _reactivateKeyService;
        private readonly IKeyActivationStatisticsSender _keyActivationStatisticsSender;
        private readonly ILicenseChecker _licenseChecker;
        private readonly ILicenseKeySetter _licenseKeySetter;
        private readonly IActivatedKeysProvider _activatedKeysProvider;
        private readonly ICompositeValidator _validator;
        private readonly IAlreadyHaveKeyTextProvider _textProvider;
        private readonly INotifyDialogShowerFactory _notifyDialogShowerFactory;
        private readonly IApplicationShortNameProvider _applicationShortNameProvider;

        public AlreadyHaveKeyWizardFactory(INavigator navigator, IAnalytics analytics, IReactivateKeyService reactivateKeyService, IKeyActivationStatisticsSender keyActivationStatisticsSender,
            ILicenseChecker licenseChecker, ILicenseKeySetter licenseKeySetter, IActivatedKeysProvider activatedKeysProvider,
            ICompositeValidator validator, IApplicationShortNameProvider applicationShortNameProvider,
            IAlreadyHaveKeyTextProvider textProvider, INotifyDialogShowerFactory notifyDialogShowerFactory)
        {
            _navigator = navigator;
            _analytics = analytics;
            _reactivateKeyService = reactivateKeyService;
            _keyActivationStatisticsSender = keyActivationStatisticsSender;
            _licenseChecker = licenseChecker;
            _licenseKeySetter = licenseKeySetter;
            _activatedKeysProvider = activatedKeysProvider;
            _validator = validator;
            _applicationShortNameProvider = applicationShortNameProvider;
            _textProvider = textProvider;
            _notifyDialogShowerFactory = notifyDialogShowerFactory;
        }

        /// <summary>
        /// Each call returns a separate wizard with its own UI service. The wizard constructor
        /// already registers the text provider and the wizard itself with that UI service, before
        /// any Start call.
        /// </summary>
        public IAlreadyHaveKeyWizard CreateInstance()
        {
            return new AlreadyHaveKeyWizard(new AlreadyHaveKeyUiService(_navigator), _licenseKeySetter, _licenseChecker, _validator,
                _activatedKeysProvider, _applicationShortNameProvider, _textProvider, _notifyDialogShowerFactory,
                _keyActivationStatisticsSender, _analytics, _reactivateKeyService);
        }
    }
}

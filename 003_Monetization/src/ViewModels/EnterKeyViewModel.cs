/*
 * View model for entering a license key. The key text is stored without spaces, and each
 * assignment of a KeyValidationResult recomputes the message, the free-key link, the check and
 * cross marks, the link visibility and whether the accept and enter commands can run. Validation
 * itself happens elsewhere; this class only reacts to the result it is handed. Button presses are
 * forwarded as events, with the accept event carrying the current key.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Common.Tools;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
    public class EnterKeyViewModel : ViewModelBase, IEnterKeyViewModel
    {
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        private bool _isVisible;
        private string _key;
        private string _text;
        private KeyValidationResult _keyValidationResult;
        /// <summary>
        /// Stays false when the one-argument constructor is used.
        /// </summary>
        private readonly bool _isReferralSystemEnabled;
        private bool _isEnterKeyFieldDisabled;

        private bool _getFreeKeyVisibility;

        private DelegateCommand _enterKeyCommand;
        private DelegateCommand _getKeyCommand;
        private DelegateCommand _acceptCommand;
        private DelegateCommand _reactivateKeyCommand;
        private DelegateCommand _getFreeKeyCommand;

        public event Action<string> OnAcceptButtonClicked;
        public event EventHandler OnEnterKeyButtonClicked;
        public event EventHandler OnGetKeyLinkClicked;
        public event EventHandler OnReactivateKeyClicked;
        public event EventHandler OnGetFreeKeyClicked;

        public EnterKeyViewModel(IKeyValidationTextProvider keyValidationTextProvider, bool isReferralSystemEnabled)
            : this(keyValidationTextProvider)
        {
            // Assigned after the chained constructor has already computed free-key visibility with
            // false, so GetFreeKeyVisibility catches up only on the next KeyValidationResult
            // assignment.
            _isReferralSystemEnabled = isReferralSystemEnabled;
        }

        public EnterKeyViewModel(IKeyValidationTextProvider keyValidationTextProvider)
        {
            // Must be set before KeyValidationResult below, because that setter calls UpdateText,
            // which reads this provider; with Key still null at this point the text becomes
            // KeyInstructionsText.
            _keyValidationTextProvider = keyValidationTextProvider;
            // A result is assigned before anything reads it, so the derived properties never
            // dereference a null KeyValidationResult.
            KeyValidationResult = new KeyValidationResult(false, false, string.Empty, false, false, false);
            EnterKeyOrEmail = keyValidationTextProvider.EnterKeyOrEmailText;
            UpdateText();
        }

        /// <summary>
        /// Commands are created lazily on first read and then cached; until then the
        /// KeyValidationResult setter has nothing to notify, hence the null-conditional calls
        /// there.
        /// </summary>
        public ICommand EnterKeyCommand => _enterKeyCommand ?? (_enterKeyCommand = new DelegateCommand(EnterKeyCommandExecute, () => CanAcceptKey));
        public ICommand GetKeyCommand => _getKeyCommand ?? (_getKeyCommand = new DelegateCommand(GetKeyCommandExecute));
        public ICommand AcceptCommand => _acceptCommand ?? (_acceptCommand = new DelegateCommand((() =>
        {
            OnAcceptButtonClicked?.Invoke(Key);
        }), () => CanAcceptKey));

        public ICommand ReactivateKeyCommand => _reactivateKeyCommand ?? (_reactivateKeyCommand = new DelegateCommand(ReactivateKeyCommandExecute));
        public ICommand GetFreeKeyCommand => _getFreeKeyCommand ?? (_getFreeKeyCommand = new DelegateCommand(GetFreeKeyCommandExecute));

        public string EnterKeyOrEmail { get; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        public string Key
        {
            get { return _key; }
            set
            {
                // Strips every space, so "AB CD 12" is stored as "ABCD12"; a null value throws.
                // Setting Key does not refresh Text or the marks, which change only when a new
                // KeyValidationResult is assigned.
                _key = value.Replace(" ", string.Empty);
                OnPropertyChanged(nameof(Key));
            }
        }

        public string Text
        {
            get { return _text; }
            set
            {
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        public KeyValidationResult KeyValidationResult
        {
            get { return _keyValidationResult; }
            set
            {
                // All derived properties read this field, so it is stored first, then the text and
                // free-key flag are recomputed before listeners are notified.
                _keyValidationResult = value;
                UpdateText();
                UpdateGetFreeKeyVisibility();

                OnPropertyChanged(nameof(IsCrossVisible));
                OnPropertyChanged(nameof(IsCheckmarkVisible));
                OnPropertyChanged(nameof(KeyValidationResult));
                OnPropertyChanged(nameof(IsGetKeyLinkVisible));
                OnPropertyChanged(nameof(IsReactivationLinkLinkVisible));

                _acceptCommand?.RaiseCanExecuteChanged();
                _enterKeyCommand?.RaiseCanExecuteChanged();
            }
        }

        public bool IsGetKeyLinkVisible
        {
            // Shown for an invalid key or one activated on another PC, unless it is blacklisted
            // and not expired. Example: invalid and blacklisted hides it; invalid, blacklisted and
            // expired shows it.
            get { return (!KeyValidationResult.IsKeyValid || KeyValidationResult.IsKeyActivatedOnOtherPc) && (!KeyValidationResult.IsKeyBlackListed || KeyValidationResult.IsKeyExpired); }
        }

        public bool IsReactivationLinkLinkVisible
        {
            // An expired key never offers reactivation, even when CanReactivate is true.
            get { return KeyValidationResult.CanReactivate && !KeyValidationResult.IsKeyExpired; }
        }

        public bool IsEnterKeyFieldDisabled
        {
            get { return _isEnterKeyFieldDisabled; }
            set
            {
                _isEnterKeyFieldDisabled = value;
                OnPropertyChanged(nameof(IsEnterKeyFieldDisabled));
            }
        }

        public bool CanAcceptKey
        {
            get
            {
                // Example: a valid key that is also flagged as an email address cannot be
                // accepted, and the checkmark stays hidden.
                return KeyValidationResult.IsKeyValid 
                    && !KeyValidationResult.IsMail 
                    && !KeyValidationResult.IsKeyBlackListed 
                    && !KeyValidationResult.IsKeyActivatedOnOtherPc;
            }
        }

        public bool IsCheckmarkVisible => CanAcceptKey;

        public bool IsCrossVisible
        {
            get
            {
                // An empty or null key shows no cross just for being invalid, so an empty field
                // starts unmarked; the email, blacklist and other-PC flags show it even then.
                return (!KeyValidationResult.IsKeyValid && !string.IsNullOrEmpty(Key)) 
                    || KeyValidationResult.IsMail 
                    || KeyValidationResult.IsKeyBlackListed
                    || KeyValidationResult.IsKeyActivatedOnOtherPc;
            }
        }

        public bool GetFreeKeyVisibility
        {
            get { return _getFreeKeyVisibility;}
            set
            {
                // Change notification is raised only when the value actually changes.
                if (_getFreeKeyVisibility == value)
                {
                    return;
                }
                _getFreeKeyVisibility = value;
                OnPropertyChanged(nameof(GetFreeKeyVisibility));
            }
        }

        private void EnterKeyCommandExecute()
        {
            OnEnterKeyButtonClicked?.Invoke(this, EventArgs.Empty);
        }

        private void GetKeyCommandExecute()
        {
            OnGetKeyLinkClicked?.Invoke(this, EventArgs.Empty);
        }

        private void ReactivateKeyCommandExecute()
        {
            OnReactivateKeyClicked?.Invoke(this, EventArgs.Empty);
        }

        private void GetFreeKeyCommandExecute()
        {
            OnGetFreeKeyClicked?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateText()
        {
            // Checks run in priority order and the first match wins: empty key, email, expired,
            // blacklisted, activated elsewhere, then valid or not. Example: a key both expired and
            // blacklisted shows KeyHasExpiredText.
            if (string.IsNullOrEmpty(Key))
            {
                Text = _keyValidationTextProvider.KeyInstructionsText;
                return;
            }

            if (KeyValidationResult.IsMail)
            {
                Text = _keyValidationTextProvider.KeyInstructionsText;
                return;
            }

            if (KeyValidationResult.IsKeyExpired)
            {
                Text = _keyValidationTextProvider.KeyHasExpiredText;
                return;
            }

            if (KeyValidationResult.IsKeyBlackListed)
            {
                Text = _keyValidationTextProvider.IllegalKeyText;
                return;
            }

            if (KeyValidationResult.IsKeyActivatedOnOtherPc)
            {
                Text = _keyValidationTextProvider.HasAlreadyBeenActivatedText;
                return;
            }

            Text = KeyValidationResult.IsKeyValid ? _keyValidationTextProvider.ThankYouText : _keyValidationTextProvider.UnsuccessfulCaseHandlingInstructionsText;
        }

        private void UpdateGetFreeKeyVisibility()
        {
            // Shown only for a blacklisted, unexpired key when the referral system is enabled.
            GetFreeKeyVisibility = KeyValidationResult.IsKeyBlackListed && !KeyValidationResult.IsKeyExpired && _isReferralSystemEnabled;
        }
    }
}

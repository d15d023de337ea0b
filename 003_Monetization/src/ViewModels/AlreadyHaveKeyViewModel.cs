/*
 * Handles entry of an existing key. The key is stripped of spaces and announced through
 * OnKeyPropertyChanged. Assigning KeyValidationResult picks the status Text and raises change
 * notices for the cross, checkmark and reactivation link. The accept, reactivate and close
 * commands forward the key or a cancel through events.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using Common.Tools;
using Monetization.Services.TextProviders;

namespace Monetization.ViewModels
{
	public class AlreadyHaveKeyViewModel : ViewModelBase, IAlreadyHaveKeyViewModel
	{
		public AlreadyHaveKeyViewModel(IAlreadyHaveKeyTextProvider textProvider)
		{
			_textProvider = textProvider;

			Title = textProvider.Title;
			EnterKeyOrEmail = textProvider.EnterKeyOrEmailText;

			// Going through the property rather than the field runs UpdateText. Because Key is
			// still null at this point, the starting text is KeyInstructionsText.
			KeyValidationResult = new KeyValidationResult(false, false, string.Empty,
				false, false, false);
			UpdateText();
		}

		public string EnterKeyOrEmail { get; }

		public ICommand ReactivateKeyCommand => new DelegateCommand(() => OnReactivateLinkClicked?.Invoke(Key));

		/// <summary>
		/// Each read builds a new DelegateCommand. This command and AcceptCommand share one action
		/// and the same CanAcceptKey condition.
		/// </summary>
		public ICommand EnterKeyCommand => new DelegateCommand(AcceptButtonClicked, () => CanAcceptKey);

		public ICommand AcceptCommand => new DelegateCommand(AcceptButtonClicked, () => CanAcceptKey);

		/// <summary>
		/// A close that follows an accept skips OnCancel: _keyAccepted is true, so nothing is
		/// raised and the flag is cleared. The next close without an accept raises OnCancel again.
		/// </summary>
		public ICommand CloseCommand => new DelegateCommand(() =>
		{
			if (_keyAccepted == false)
			{
				OnCancel?.Invoke();
			}

			_keyAccepted = false;
		});

		private void AcceptButtonClicked()
		{
			_keyAccepted = true;
			OnAcceptButtonClicked?.Invoke(Key);
		}

		public event Action<string> OnAcceptButtonClicked;
		public event Action<string> OnReactivateLinkClicked;
		public event Action<string> OnKeyPropertyChanged;
		public event Action OnCancel;

		public string Key
		{
			get => _key;
			set
			{
				// Only space characters are removed, so "AB CD 12" becomes "ABCD12". Text and the
				// icon flags are not refreshed here; they change only when KeyValidationResult is
				// assigned.
				_key = value.Replace(" ", string.Empty);
				OnPropertyChanged(nameof(Key));
				OnKeyPropertyChanged?.Invoke(Key);
			}
		}

		public string Title { get; }

		public string Text
		{
			get => _text;
			set
			{
				_text = value;
				OnPropertyChanged(nameof(Text));
			}
		}

		public KeyValidationResult KeyValidationResult
		{
			get => _keyValidationResult;
			set
			{
				_keyValidationResult = value;
				UpdateText();
				OnPropertyChanged(nameof(IsCrossVisible));
				OnPropertyChanged(nameof(IsCheckmarkVisible));
				OnPropertyChanged(nameof(KeyValidationResult));
				OnPropertyChanged(nameof(IsReactivationLinkLinkVisible));
			}
		}

		public bool IsGetKeyLinkVisible => false;

		public bool IsReactivationLinkLinkVisible => KeyValidationResult.CanReactivate;

		public bool IsEnterKeyFieldDisabled
		{
			get => _isEnterKeyFieldDisabled;
			set
			{
				_isEnterKeyFieldDisabled = value;
				OnPropertyChanged(nameof(IsEnterKeyFieldDisabled));
			}
		}

		public bool CanAcceptKey => KeyValidationResult.IsKeyValid && !KeyValidationResult.IsMail
			&& !KeyValidationResult.IsKeyBlackListed && !KeyValidationResult.IsKeyActivatedOnOtherPc
			&& !KeyValidationResult.IsKeyActivatedOnThisPc;

		public bool IsCheckmarkVisible => CanAcceptKey;

		/// <summary>
		/// An invalid result shows the cross only once Key is non-empty, so a blank field shows
		/// neither cross nor checkmark. The other four flags show the cross whatever Key holds.
		/// </summary>
		public bool IsCrossVisible => (!KeyValidationResult.IsKeyValid  && !String.IsNullOrEmpty(Key)) || KeyValidationResult.IsMail || KeyValidationResult.IsKeyBlackListed || KeyValidationResult.IsKeyActivatedOnOtherPc ||
		                              KeyValidationResult.IsKeyActivatedOnThisPc;

		/// <summary>
		/// The first matching branch wins, so a key that is both expired and blacklisted gets
		/// KeyHasExpiredText. A mail address gets the same instructions as an empty field.
		/// </summary>
		private void UpdateText()
		{
			if (string.IsNullOrEmpty(Key))
			{
				Text = _textProvider.KeyInstructionsText;
			}
			else if (KeyValidationResult.IsMail)
			{
				Text = _textProvider.KeyInstructionsText;
			}
			else if (KeyValidationResult.IsKeyExpired)
			{
				Text = _textProvider.KeyHasExpiredText;
			}
			else if (KeyValidationResult.IsKeyBlackListed)
			{
				Text = _textProvider.IllegalKeyText;
			}
			else if (KeyValidationResult.IsKeyActivatedOnOtherPc)
			{
				Text = _textProvider.HasAlreadyBeenActivatedText;
			}
			else if (KeyValidationResult.IsKeyActivatedOnThisPc)
			{
				Text = _textProvider.HasAlreadyInstalledOnCurrentPcText;
			}
			else
			{
				Text = KeyValidationResult.IsKeyValid
					? _textProvider.ThankYouText
					: _textProvider.UnsuccessfulCaseHandlingInstructionsText;
			}
		}

		private readonly IAlreadyHaveKeyTextProvider _textProvider;
		private string _key;
		private string _text;
		private KeyValidationResult _keyValidationResult;
		private bool _isEnterKeyFieldDisabled;
		private bool _keyAccepted;
	}
}

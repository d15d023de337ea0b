/*
 * View model for the already-have-key dialog. It holds the key, its text, a flag that disables the
 * field, and the latest KeyValidationResult with checkmark and cross visibility. It has commands
 * for entering, accepting, closing and reactivating. Accept, key change and reactivate events pass
 * the key string; cancel passes nothing. It derives from IViewModelBase, not
 * IViewModelWithVisibility.
 */
using System;
using System.Windows.Input;

namespace Monetization.ViewModels
{
    public interface IAlreadyHaveKeyViewModel : Common.ViewModels.IViewModelBase
    {
        string Key { get; set; }
        string Text { get; set; }
        bool IsEnterKeyFieldDisabled { get; set; }

        Common.Tools.KeyValidationResult KeyValidationResult { get; set; }
        bool IsCheckmarkVisible { get; }
        bool IsCrossVisible { get; }
        ICommand EnterKeyCommand { get; }

        ICommand AcceptCommand { get; }
        ICommand CloseCommand { get; }
        ICommand ReactivateKeyCommand { get; }

        event Action<string> OnAcceptButtonClicked;
        event Action<string> OnKeyPropertyChanged;
        event Action<string> OnReactivateLinkClicked;
        event Action OnCancel;
    }
}

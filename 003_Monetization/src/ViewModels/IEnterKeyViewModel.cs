/*
 * View model for the key entry screen; being an IViewModelWithVisibility, it can be passed to a
 * container's SwitchTo. It holds the typed key, its text and disabled flag, and the validation
 * result with checkmark and cross visibility. It has commands to enter, reactivate and get a free
 * key. Only the accept event passes the key string; the others are EventHandler events.
 */
using System;
using System.Windows.Input;

namespace Monetization.ViewModels
{
    public interface IEnterKeyViewModel : IViewModelWithVisibility
    {
        string Key { get; set; }
        string Text { get; set; }
        bool IsEnterKeyFieldDisabled { get; set; }

        Common.Tools.KeyValidationResult KeyValidationResult { get; set; }
        bool IsCheckmarkVisible { get; }
        bool IsCrossVisible { get; }
        ICommand EnterKeyCommand { get; }
        ICommand ReactivateKeyCommand { get; }
        ICommand GetFreeKeyCommand { get; }

        event Action<string> OnAcceptButtonClicked;
        event EventHandler OnEnterKeyButtonClicked;
        event EventHandler OnGetKeyLinkClicked;
        event EventHandler OnReactivateKeyClicked;
        event EventHandler OnGetFreeKeyClicked;
    }
}

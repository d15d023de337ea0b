/*
 * Read-only messages for the key entry screen. They cover instructions, thanks, a prompt for a key
 * or email, and one message per failure: illegal, already activated, already installed on this PC,
 * or expired. There is also text on how to handle unsuccessful cases.
 */
namespace Monetization.Services.TextProviders
{
    public interface IKeyValidationTextProvider
    {
        string KeyInstructionsText { get; }
        string ThankYouText { get; }
        string IllegalKeyText { get; }

        string HasAlreadyBeenActivatedText { get; }
        string HasAlreadyInstalledOnCurrentPcText { get; }

        string UnsuccessfulCaseHandlingInstructionsText { get; }
        string EnterKeyOrEmailText { get; }
        string KeyHasExpiredText { get; }
    }
}

namespace Monetization.Services
{
    /// <summary>
    /// Messages shown on the key-entry window, one for each outcome of validating a key.
    /// </summary>
    public interface IKeyValidationTextProvider
    {
        string KeyInstructionsText { get; }//should be set if user doesn't have key and Window is visible for the first time

        string ThankYouText { get; }

        string IllegalKeyText { get; }

        string HasAlreadyBeenActivatedText { get; }

        string HasAlreadyInstalledOnCurrentPcText { get; }

        string UnsuccessfulCaseHandlingInstructionsText { get; }

        /// <summary>
        /// Shown when a key has already been entered once and the input is empty.
        /// </summary>
        string EnterKeyOrEmailText { get; }//should be set in second (many) case of input key. if input key is empty

        string KeyHasExpiredText { get; }
    }
}

/*
 * Holds the messages shown while a key is entered and validated. The caller either supplies all of
 * them or, through the one-argument constructor, only the thank-you text, with the rest coming
 * from the Monetization resources.
 */
using Monetization.Resources;

namespace Monetization.Services.TextProviders
{
    public class KeyValidationTextProvider : IKeyValidationTextProvider
    {
        /// <summary>
        /// All eight texts are set only by a constructor and cannot change afterwards.
        /// </summary>
        public string KeyInstructionsText { get; private set; }

        public string ThankYouText { get; private set; }

        public string IllegalKeyText { get; private set; }

        public string HasAlreadyBeenActivatedText { get; private set; }

        public string HasAlreadyInstalledOnCurrentPcText { get; private set; }

        public string UnsuccessfulCaseHandlingInstructionsText { get; private set; }

        public string EnterKeyOrEmailText { get; private set; }

        public string KeyHasExpiredText { get; private set; }


        public KeyValidationTextProvider(string keyInstructionsText, string thankYouText, string illegalKeyText, string hasAlreadyBeenActivatedText, string hasAlreadyInstalledOnCurrentPcText, string unsuccessfulCaseHandlingInstructionsText, string enterKeyOrEmailText, string keyHasExpiredText)
        {
            KeyInstructionsText = keyInstructionsText;
            ThankYouText = thankYouText;
            IllegalKeyText = illegalKeyText;
            HasAlreadyBeenActivatedText = hasAlreadyBeenActivatedText;
            HasAlreadyInstalledOnCurrentPcText = hasAlreadyInstalledOnCurrentPcText;
            UnsuccessfulCaseHandlingInstructionsText = unsuccessfulCaseHandlingInstructionsText;
            EnterKeyOrEmailText = enterKeyOrEmailText;
            KeyHasExpiredText = keyHasExpiredText;
        }

        /// <summary>
        /// Only the thank-you text comes from the caller, and the rest map by position:
        /// KeyInstructionsText gets the empty-key message and HasAlreadyInstalledOnCurrentPcText
        /// gets an empty string. Example: passing "Thanks" gives ThankYouText "Thanks", and every
        /// other text comes from resources or is empty.
        /// </summary>
        public KeyValidationTextProvider(string validKeyMessage)
            : this(Resources.Monetization.EmptyKeyMessage, validKeyMessage, Resources.Monetization.IllegalKeyMessage, Resources.Monetization.AlreadyActivatedKeyMessage, 
            string.Empty, Resources.Monetization.UnsuccessfulCaseHandlingInstructionsMessage, Resources.Monetization.EnterKeyOrEmailMessage, Resources.Monetization.KeyHasExpiredText)
        {
        }
    }
}

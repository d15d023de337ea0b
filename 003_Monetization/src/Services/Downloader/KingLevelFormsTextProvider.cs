/*
 * Supplies the fixed texts for the downloader's purchase popup and pack-installed popup through
 * two text-provider interfaces, and holds no state of its own. Titles, button captions and
 * reactivation messages are read from the Resources class. The purchase header, the body
 * paragraphs and the PayPal and card button captions are English literals written here, with line
 * breaks inserted by formatting.
 */
using System.Globalization;
using Monetization.Payments;

namespace Monetization.Services.Downloader
{
    /// <summary>
    /// KingLevelFormsTextProvider is used as class that contain text for downloader via king level popups.
    /// </summary>
    public class KingLevelFormsTextProvider : IPackFormsTextProvider, IPackInstalledTextProvider
    {
        public string PackInstalledWindowTitle
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_WINDOW_TITLE; }
        }

        public string PackInstalledWindowText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_FOR_USER_WITH_PREMIUM; }
        }

        public string PackInstalledButtonText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_BUTTON_TEXT_OK; }
        }

        public string PurchaseHeader
        {
            get
            {
                // The format string has no placeholders and gets no arguments, so this returns the
                // sentence unchanged, as a single line.
                return string.Format(new CultureInfo("en-US"),
                    "Need to remove the trial limitations? Purchase one of the plans below to be able to use this feature.");
            }
        }

        public string PurchaseBodyTopText
        {
            get
            {
                // Each {0} is replaced with Environment.NewLine, which splits the paragraph into
                // three lines at fixed points. The en-US culture only governs how arguments are
                // formatted, and the one argument here is a string.
                return string.Format(new CultureInfo("en-US"),
                    "Download premium pack and remove small file size restrictions,{0}remove advertising and trial notices, as well as limitation{0}for 1 video download at a time.",
                    System.Environment.NewLine);
            }
        }

        public string PurchaseBodyBottom
        {
            get
            {
                // Same pattern as the top text: three {0} markers split the paragraph into four
                // lines.
                return string.Format(new CultureInfo("en-US"),
                    "1 Year License provides the cheapest way to download and save videos,{0}while the premium unlimited version allows buyer to download{0}unlimited amount of videos by inclluding premium activation code{0}in perpetual version (no expiring date).",
                    System.Environment.NewLine);
            }
        }

        public string PackDurationOneYearText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_PACK_DURATION_ONE_YEAR; }
        }

        public string PackDurationUnlimitedText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_PACK_DURATION_UNLIMITED; }
        }

        public string PayPalButtonText
        {
            get { return "Buy with PayPal"; }
        }
        public string FastspringButtonText
        {
            // Uses a literal \n rather than Environment.NewLine, so this caption always breaks
            // into two lines with a bare line feed.
            get { return "Buy with card\nBitcoin | Amazon payments"; }
        }

        public string ReactivationButtonText
        {
            // The reactivation texts pair a success title and message with a failure title and
            // message, and each is read from its own resource entry.
            get { return Resources.Resources.DM_PURCHASE_POPUP_BUTTON_TEXT_REACTIVATE; }
        }

        public string ReactivationSuccessTitleText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_WINDOW_TITLE_REACTIVATION_SUCCESS; }
        }

        public string ReactivationSuccessText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_WINDOW_MESSAGE_TEXT_REACTIVATION_SUCCESS; }
        }

        public string ReactivationFailedTitleText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_WINDOW_TITLE_REACTIVATION_FAILED; }
        }

        public string ReactivationFailedText
        {
            get { return Resources.Resources.DM_PURCHASE_POPUP_WINDOW_MESSAGE_TEXT_REACTIVATION_FAILED; }
        }
    }
}

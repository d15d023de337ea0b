/*
 * Triggers of the subtitles pack sale flow; beyond the common offer and key-entry set it adds
 * OpenedReferalUrl.
 */
namespace Monetization.Packs
{
	public enum SubtitlesPackStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		OfferShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyTyping,
		EnterKeyGetKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired,
		OpenedReferalUrl
	}
}

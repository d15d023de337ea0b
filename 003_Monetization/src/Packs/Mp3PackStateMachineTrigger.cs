/*
 * Triggers for the mp3 pack sale flow; alongside the common offer and key triggers it adds
 * EnterKeyGetFreeKey and OpenedReferalUrl.
 */
namespace Monetization.Packs
{
	public enum Mp3PackStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		OfferShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyTyping,
		EnterKeyGetKey,
		EnterKeyGetFreeKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired,
		OpenedReferalUrl
	}
}

/*
 * Triggers for the super sale pack flow, with the same members as the mp3 pack set, including
 * EnterKeyGetFreeKey.
 */
namespace Monetization.Packs
{
	public enum SuperSalePackStateMachineTrigger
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

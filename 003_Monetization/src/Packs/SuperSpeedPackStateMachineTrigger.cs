/*
 * Triggers for the super speed pack flow, with the same thirteen members, in the same order, as
 * MegaPackStateMachineTrigger.
 */
namespace Monetization.Packs
{
	public enum SuperSpeedPackStateMachineTrigger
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
		CompletedEventFired
	}
}

/*
 * Triggers of the remove-branding pack flow: offer buttons, URL opening, key entry, the success
 * dialog and completion.
 */
namespace Monetization.Packs
{
	public enum RemoveBrandingPackStateMachineTrigger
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
		CompletedEventFired
	}
}

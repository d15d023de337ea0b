/*
 * Lists the triggers of an infinite pack sale flow; unlike the mega set it includes BarrierShow
 * and names typing EnterKeyKeyChanged.
 */
namespace Monetization.Packs
{
	public enum InfinitePackStateMachineTrigger
	{
		OfferPayPalButtonClicked,
		OfferFastSpringButtonClicked,
		UrlOpened,
		OfferShow,
		BarrierShow,
		OfferAlreadyHaveKeyClicked,
		CloseClicked,
		EnterKeyKeyChanged,
		EnterKeyGetKey,
		EnterKeyAccept,
		EnterKeyInstalledShow,
		SuccessDialogOkClicked,
		SuccessDialogShow,
		CompletedEventFired
	}
}

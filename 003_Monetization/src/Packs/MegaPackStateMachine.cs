namespace Monetization.Packs
{
	/// <summary>
	/// Triggers and states for the mega pack, whose flow has no discount offer.
	/// </summary>
	public enum MegaPackStateMachineTrigger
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

	public enum MegaPackSellingState
	{
		Initial,
		Offer,
		EnterKey,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		EnterKeyTyping,
		SuccessDialog,
		EnterKeyAccept,
		EnterKeyInstalled,
		Completed
	}
}

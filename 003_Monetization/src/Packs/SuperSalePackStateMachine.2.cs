namespace Monetization.Packs
{
	/// <summary>
	/// Super sale triggers; the flow sells one offer, with free key and referral routes.
	/// </summary>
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

	/// <summary>
	/// There are no discount states, because the super sale is itself the sale offer.
	/// </summary>
	public enum SuperSalePackSellingState
	{
		Initial,
		Offer,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		OpenReferalUrl,
		EnterKey,
		EnterKeyTyping,
		EnterKeyAccept,
		EnterKeyInstalled,
		SuccessDialog,
		Completed
	}
}

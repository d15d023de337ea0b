namespace Monetization.Packs
{
	/// <summary>
	/// Trigger set for the remove branding pack, including a free key link.
	/// </summary>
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

	/// <summary>
	/// Has both a referral step and discount offer variants of the payment and key states.
	/// </summary>
	public enum RemoveBrandingPackSellingState
	{
		Initial,
		Offer,
		UrlOpened,
		OpenPayPalUrl,
		OpenFastSpringUrl,
		OpenReferalUrl,
		EnterKey,
		EnterKeyTyping,
		DiscountOffer,
		OpenPayPalUrlFromDiscount,
		OpenFastSpringUrlFromDiscount,
		EnterKeyFromDiscount,
		EnterKeyTypingFromDiscount,
		EnterKeyAccept,
		EnterKeyInstalled,
		SuccessDialog,
		Completed
	}
}

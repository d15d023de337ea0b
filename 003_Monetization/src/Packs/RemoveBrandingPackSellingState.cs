/*
 * States of the remove branding pack sale flow: offer, referral URL, discount branches, key entry,
 * success and completion.
 */
namespace Monetization.Packs
{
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

/*
 * States of the super sale pack flow, from Initial to Completed.
 */
namespace Monetization.Packs
{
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

/*
 * Defines five named values that identify where a purchase form came from.
 */
namespace Monetization.Wizards
{
	public enum PurchaseFormSource
	{
		/// <summary>
		/// This first member has value zero, so it is the enum's default.
		/// </summary>
		FromMenu,
		FromAds,
		FromDvd,
		FromConversion,
		FromCustomWatermark
	}
}

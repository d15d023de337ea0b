/*
 * Declares a factory that builds a subtitles wizard for one of the five purchase form sources
 * listed in the enum below.
 */
namespace Monetization.Wizards
{
	public interface ISubtitlesPackSellingWizardFactory
	{
		ISubtitlesPackSellingWizard CreateInstance(SubtitlesPackPurchaseFormSource purchaseFormSource);
	}

	public enum SubtitlesPackPurchaseFormSource
	{
		FromMenu,
		FromAds,
		FromEditor,
		FromConversion,
        FromMainWindow
	}
}

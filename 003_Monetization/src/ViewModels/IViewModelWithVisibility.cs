/*
 * Adds a settable IsVisible flag to the common view model base.
 */
namespace Monetization.ViewModels
{
    public interface IViewModelWithVisibility : Common.ViewModels.IViewModelBase
	{
		bool IsVisible { get; set; }
	}
}

/*
 * Supplies the title for an in-app payment view.
 */
namespace Monetization.Services.TextProviders.InApp
{
    public interface IInAppPaymentTextProvider
    {
        string Title { get; }
    }
}

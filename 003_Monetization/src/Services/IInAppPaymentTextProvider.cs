/*
 * Gives only one read-only string, the title of an in-app payment view.
 */
namespace Monetization.Services
{
    public interface IInAppPaymentTextProvider
    {
        string Title { get; }
    }
}

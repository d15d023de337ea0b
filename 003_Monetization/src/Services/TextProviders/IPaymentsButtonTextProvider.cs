/*
 * Labels for the PayPal and FastSpring payment buttons.
 */
namespace Monetization.Services.TextProviders
{
    public interface IPaymentsButtonTextProvider
    {
        string PayPalButtonText { get; }
        string FastspringButtonText { get; }
    }
}

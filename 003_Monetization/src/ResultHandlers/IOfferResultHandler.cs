/*
 * Receives offer screen choices; both payment methods get the IOffer the user picked.
 */
using Monetization.Payments;

namespace Monetization.ResultHandlers
{
    public interface IOfferResultHandler : ICloseHandler
    {
        void HandleAlreadyHaveKey();
        void HandlePayWithPayPal(IOffer offer);
        void HandlePayWithFastSpring(IOffer offer);
    }
}

/*
 * Pays by generating a link for the payment info, reporting the session id when an analytics
 * sender is injected, and handing the link with the offer's pack and type to the in-app opener.
 * Unlike the URL-opening systems it calls the opener directly rather than through an executor, and
 * it dereferences Offer, so that must not be null.
 */
using Common.Tools;

namespace Monetization.Payments
{
    public class InAppFastspringPaymentSystem : IPaymentSystem
    {
        private readonly ILinkGenerator _linkGenerator;
        private readonly IWebPaymentAnalyticsSender _paymentAnalyticsSender;
        private readonly IInAppOpener _inAppOpener;

        public InAppFastspringPaymentSystem(ILinkGenerator linkGenerator, IWebPaymentAnalyticsSender paymentAnalyticsSender, IInAppOpener inAppOpener)
        {
            _linkGenerator = linkGenerator;
            _paymentAnalyticsSender = paymentAnalyticsSender;
            _inAppOpener = inAppOpener;
        }

        public void Pay(IPaymentInfo paymentInfo)
        {
            var paymentLink = _linkGenerator.GenerateLinkFor(paymentInfo);
            _paymentAnalyticsSender?.Send(paymentInfo.PaymentSessionId);
            _inAppOpener.OpenInApp(paymentLink, paymentInfo.Offer.Pack, paymentInfo.Offer.Type);
        }
    }
}

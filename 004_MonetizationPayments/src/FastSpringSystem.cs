/*
 * Pays by generating a link for the payment info, reporting the payment session id when an
 * analytics sender is injected, then opening the link through the executor. The link is built
 * first, so a failure there sends no analytics. The Uri is constructed inside the delegate, so a
 * malformed link fails wherever the executor runs it.
 */
using System;
using Common.Tools;
using Common.Tools.Web;

namespace Monetization.Payments
{
    public class FastSpringSystem : IPaymentSystem
    {
        private readonly IExecutor _executor;
        private readonly IUrlOpener _urlOpener;
        private readonly ILinkGenerator _linkGenerator;
        private readonly IWebPaymentAnalyticsSender _paymentAnalyticsSender;

        public FastSpringSystem(IExecutor executor, IUrlOpener urlOpener, ILinkGenerator linkGenerator, IWebPaymentAnalyticsSender paymentAnalyticsSender)
        {
            _executor = executor;
            _urlOpener = urlOpener;
            _linkGenerator = linkGenerator;
            _paymentAnalyticsSender = paymentAnalyticsSender;
        }

        public void Pay(IPaymentInfo paymentInfo)
        {
            var paymentLink = _linkGenerator.GenerateLinkFor(paymentInfo);
            _paymentAnalyticsSender?.Send(paymentInfo.PaymentSessionId);
            _executor.Execute(() => _urlOpener.OpenUrl(new Uri(paymentLink)));
        }
    }
}

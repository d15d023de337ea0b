using System;
using Common.Tools;

namespace Monetization.Payments
{
    /// <summary>
    /// Base of the browser payments: each payment gets its own analytics session id, which a
    /// caller may replace with the payment session it started.
    /// </summary>
    public abstract class WebPayment : IWebPayment
    {
        protected WebPayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender)
        {
            AnalyticSessionGuid = Guid.NewGuid();
        }

        public Guid AnalyticSessionGuid { get; set; }

        public void SetPaymentSessionGuid(Guid paymentSessionGuid)
        {
            AnalyticSessionGuid = paymentSessionGuid;
        }

        public abstract string GenerateLink();
    }
}

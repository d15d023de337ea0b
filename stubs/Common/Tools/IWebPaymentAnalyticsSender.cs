// Replaces part of the maker's shared framework: the host hands in what reports a started web payment session.
using System;

namespace Common.Tools
{
    public interface IWebPaymentAnalyticsSender
    {
        void Send(Guid paymentSessionId);
    }
}

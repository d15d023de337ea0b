namespace Monetization.Payments
{
    /// <summary>
    /// A payment made on a web page: it gives the link to open.
    /// </summary>
    public interface IWebPayment
    {
        string GenerateLink();
    }
}

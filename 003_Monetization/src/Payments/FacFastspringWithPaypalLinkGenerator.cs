/*
 * Builds a FastSpring test-store link through FastSpringPayment.CreateTwoStepTestStorePayment. The
 * offer's product is mapped to a store id, and the price, session id string and currency code are
 * passed along. The session guid is also set on the link before it is generated.
 */
using System;
using Common.Tools;

namespace Monetization.Payments
{
	public class FacFastspringWithPaypalLinkGenerator : ILinkGenerator
	{
		public string GenerateLinkFor(IPaymentInfo paymentInfo)
		{
			var link = FastSpringPayment.CreateTwoStepTestStorePayment(GetProductId(paymentInfo.Offer.Product), null, paymentInfo.Offer.Price, paymentInfo.PaymentSessionId.ToString(), paymentInfo.Offer.Currency.ToCurrencyCode());
			link.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return link.GenerateLink();
		}

		private static string GetProductId(Products product)
		{
			switch (product)
			{
				// Only the two infinite pack products are mapped; every other product throws.
				case Products.InfinitePackUnlimited:
					return "dravotoaudioconverterinfinitepackunlimitedppt";
				case Products.InfinitePackOneYear:
					return "dravotoaudioconverterinfinitepack1yearppt";
				case Products.Unknown:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}

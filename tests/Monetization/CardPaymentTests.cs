/*
 * Runs each FastSpring link generator through FastSpringSystem.Pay with a recording URL opener.
 * The single opened link must contain the expected product fragment and must equal what the
 * generator itself returns for the same PaymentInfo. The assertions follow Pay directly, with a
 * SyncExecutor passed in.
 */
using System;
using System.Linq;
using Common.Tools;
using Monetization.Packs;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Xunit;

namespace Tests.Monetization
{
    public class CardPaymentTests
    {
        [Fact]
        public void EachCardLinkGeneratorOpensItsLinkForTheOffer()
        {
            // Last() takes the final gold offer built from the three prices; the expected product
            // name requires it to be the unlimited pack.
            var goldUnlimited = new PackOffersFactory(new EuroCurrency(), false).GetGoldPackOffers(new SubscriptionPricesProvider(new PriceExtractor(null, "DE", "gold"), 4.99, 24.99, 49.99)).Last();
            var premium = new Offer(29.99, Products.PremiumUnlimited, PackType.Premium, OfferType.Unlimited, Currency.Euro);
            var infinite = new Offer(19.99, Products.InfinitePackUnlimited, PackType.Infinite, OfferType.Unlimited, Currency.Euro);
            var cases = new (ILinkGenerator Generator, IOffer Offer, string Expected)[]
            {
                (new SelviroFastSpringLinkGenerator("DE", null, new DirectContextualCommerceUriProvider(new Environment())), goldUnlimited,
                    "productName=dravotovideoconvertergoldpackunlimited"),
                (new FvdFastSpringLinkGenerator(), premium, "https://sites.fastspring.com/obsania/checkout/dravotovideodownloaderpremiumpackunlimited?"),
                (new FvdFastSpringContextualCommerceLinkGenerator("DE", null, new Environment()), premium,
                    "productName=dravotovideodownloaderpremiumpackunlimited"),
                (new FacFastSpringLinkGenerator(), infinite, "https://sites.fastspring.com/obsania/checkout/dravotoaudioconverterinfinitepackunlimited?"),
                (new FacFastspringWithPaypalLinkGenerator(), infinite, "dravotoaudioconverterinfinitepackunlimitedppt"),
            };
            foreach (var (generator, offer, expected) in cases)
            {
                var opener = new RecordingUrlOpener();
                // A fresh session for each case, reused in the final comparison so that both calls
                // see an identical PaymentInfo.
                var session = Guid.NewGuid();

                new FastSpringSystem(new SyncExecutor(), opener, generator, null).Pay(new PaymentInfo(session, offer));

                var link = Assert.Single(opener.Opened);
                Assert.True(link.AbsoluteUri.Contains(expected), link.AbsoluteUri);
                // Comparing the generator's own output to the opened link shows that Pay opens
                // that link unchanged.
                Assert.Equal(new Uri(generator.GenerateLinkFor(new PaymentInfo(session, offer))), link);
            }
        }
    }
}

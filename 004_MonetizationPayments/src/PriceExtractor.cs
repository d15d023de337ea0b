/*
 * Looks up a price in a JSON string that is kept from construction and parsed again on each call.
 * Top-level property names list countries separated by commas, each holding pack objects that hold
 * price keys. A property named all_others serves countries that no name lists.
 */
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Monetization.Payments
{
    public class PriceExtractor : IPriceExtractor
    {
        private readonly string _pricesJson;
        private readonly string _country;
        private readonly string _packName;

        public PriceExtractor(string pricesJson, string country, string packName)
        {
            _pricesJson = pricesJson;
            _country = country;
            _packName = packName;
        }

        public double GetValue(string priceKey, double defaultValue)
        {
            if (string.IsNullOrWhiteSpace(_pricesJson))
            {
                return defaultValue;
            }

            JObject priceObj = JObject.Parse(_pricesJson);

            foreach (var priceProp in priceObj.Properties())
            {
                if (priceProp.Name.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries).Contains(_country, System.StringComparer.InvariantCultureIgnoreCase))
                {
                    return priceProp.Value[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
                }
            }

            // For example, with
            // {"US,CA":{"Gold":{"OneYear":9}},"all_others":{"Gold":{"OneYear":12}}}, country "ca"
            // gets 9 and "DE" gets 12. Names are not trimmed, so "US, CA" would not match "CA".
            return priceObj["all_others"]?[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
        }
    }
}

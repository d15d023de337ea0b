/*
 * Looks up a price in JSON read from the remote settings on every call, so a change to the
 * settings applies to the next lookup. The matching follows the country-group rules below, with
 * all_others as the fallback group.
 */
using System.Linq;
using Common.Tools.AutonomousRemoteSettings;
using Newtonsoft.Json.Linq;

namespace Monetization.Payments
{
    public class LazyPriceExtractor : IPriceExtractor
    {
        private readonly IAutonomousRemoteSettings _remoteSettings;
        private readonly string _country;
        private readonly string _packName;

        public LazyPriceExtractor(IAutonomousRemoteSettings remoteSettings, string country, string packName)
        {
            _remoteSettings = remoteSettings;
            _country = country;
            _packName = packName;
        }

        public double GetValue(string priceKey, double defaultValue)
        {
            var settings = _remoteSettings.Settings;

            // Null, empty or whitespace settings return the default without parsing.
            if (string.IsNullOrWhiteSpace(settings))
            {
                return defaultValue;
            }

            JObject priceObj = JObject.Parse(settings);

            foreach (var priceProp in priceObj.Properties())
            {
                // The first property whose comma-split name contains the country, compared
                // case-insensitively, wins. If that match lacks the pack or the key, the default
                // is returned and all_others is not consulted.
                if (priceProp.Name.Split(new[] {','}, System.StringSplitOptions.RemoveEmptyEntries).Contains(_country, System.StringComparer.InvariantCultureIgnoreCase))
                {
                    return priceProp.Value[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
                }
            }

            return priceObj["all_others"]?[_packName]?[priceKey]?.Value<double>() ?? defaultValue;
        }
    }
}

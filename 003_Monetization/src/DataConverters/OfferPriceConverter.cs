using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Monetization.Payments;

namespace Monetization.DataConverters
{
    /// <summary>
    /// Price of the offer of a given type, with its currency sign: values are the offers and the
    /// offer type. With no offer of that type it takes the last offer, the one
    /// OfferViewModel pays then. With a number of months as parameter it gives the price of one
    /// month.
    /// </summary>
    public class OfferPriceConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var offers = values.Length > 1 ? values[0] as IEnumerable<IOffer> : null;
            if (offers == null || !(values[1] is OfferType type))
            {
                return DependencyProperty.UnsetValue;
            }

            var offer = offers.FirstOrDefault(o => o.Type == type) ?? offers.LastOrDefault();
            if (offer == null)
            {
                return DependencyProperty.UnsetValue;
            }

            var price = int.TryParse(parameter as string, out var months) ? Math.Round(offer.Price / months, 2) : offer.Price;
            return offer.Currency.ToCurrencySign() + price.ToString(culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

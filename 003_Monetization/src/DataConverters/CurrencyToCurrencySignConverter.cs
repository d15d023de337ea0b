/*
 * A one-way WPF binding converter that turns a Currency value into its sign text by calling
 * ToCurrencySign on it.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Monetization.Payments;

namespace Monetization.DataConverters
{
    [ValueConversion(typeof(Currency), typeof(string))]
    public class CurrencyToCurrencySignConverter : IValueConverter
    {
        #region methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a Currency, null included, falls back to the sign of
            // Currency.Unknown instead of throwing.
            if (!(value is Currency))
            {
                return Currency.Unknown.ToCurrencySign();
            }

            var currency = (Currency)value;
            return currency.ToCurrencySign();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}

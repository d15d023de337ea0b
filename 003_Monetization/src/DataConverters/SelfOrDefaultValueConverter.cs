using System;
using System.Globalization;
using System.Windows.Data;

namespace Monetization.DataConverters
{
    /// <summary>
    /// The value itself, or the parameter when the value is null or an empty string.
    /// </summary>
    public class SelfOrDefaultValueConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == null || value as string == string.Empty ? parameter : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

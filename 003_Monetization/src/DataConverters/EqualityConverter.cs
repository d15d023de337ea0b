using System;
using System.Globalization;
using System.Windows.Data;

namespace Monetization.DataConverters
{
    /// <summary>
    /// True when the value equals the parameter; back, true gives the parameter, so a checked
    /// button selects its value.
    /// </summary>
    public class EqualityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Equals(value, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is true ? parameter : Binding.DoNothing;
        }
    }
}

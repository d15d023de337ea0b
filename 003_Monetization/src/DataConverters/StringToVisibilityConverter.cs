using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Monetization.DataConverters
{
    /// <summary>
    /// Visible for an empty string (or, with ShowWhenEmpty false, for a non-empty one), collapsed
    /// otherwise.
    /// </summary>
    public class StringToVisibilityConverter : IValueConverter
    {
        public bool ShowWhenEmpty { get; set; } = true;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value as string) == ShowWhenEmpty ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

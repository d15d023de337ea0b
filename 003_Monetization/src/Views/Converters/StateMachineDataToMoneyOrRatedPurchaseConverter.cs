using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Monetization.Payments;

namespace Monetization.Packs.Converters
{
    /// <summary>
    /// True when the offers hold one of the offer type given as parameter, so its price button
    /// can be pressed.
    /// </summary>
    public class StateMachineDataToMoneyOrRatedPurchaseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var offers = value as IEnumerable<IOffer>;
            return offers != null && parameter is OfferType type && offers.Any(offer => offer.Type == type);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

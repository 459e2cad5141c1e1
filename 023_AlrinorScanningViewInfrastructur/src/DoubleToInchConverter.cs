/*
 * Shows a double with a trailing inch mark and turns such text back into a number.
 */
using System;
using System.Linq;
using System.Windows.Data;
using System.Globalization;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class DoubleToInchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                // String.Format without a provider formats with the current culture, not the
                // binding culture.
                return String.Format("{0}\"", value);
            }
            else
            {
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strValue = value as string;
            if (strValue == null)
            {
                return null;
            }

            // If TryParse fails it leaves val at 0, so text that cannot be parsed comes back as
            // 0.0 and not as an error.
            double val;
            double.TryParse(
                strValue.TrimEnd('"'),
                NumberStyles.Any,
                culture,
                out val
            );

            return val;
        }
    }
}

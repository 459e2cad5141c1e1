/*
 * Shows a double with a trailing inch mark and turns such text back into a number.
 */
using System;
using System.Linq;
using System.Windows;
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
                // String.Format is given the binding culture, so the text matches ConvertBack.
                return String.Format(culture, "{0}\"", value);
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

            // If TryParse fails, UnsetValue is returned so the binding reports a conversion error.
            double val;
            if (!double.TryParse(
                strValue.TrimEnd('"'),
                NumberStyles.Any,
                culture,
                out val
            ))
            {
                return DependencyProperty.UnsetValue;
            }

            return val;
        }
    }
}

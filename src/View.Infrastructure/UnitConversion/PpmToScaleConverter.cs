/*
 * Shows a correction given in parts per million as the scale factor it stands for
 * (scale = 1 + ppm / 1,000,000) and turns an edited scale back into ppm.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure.UnitConversion
{
    public class PpmToScaleConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double ? 1.0 + (double)value / 1e6 : value;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is double ? ((double)value - 1.0) * 1e6 : value;
        }
    }
}

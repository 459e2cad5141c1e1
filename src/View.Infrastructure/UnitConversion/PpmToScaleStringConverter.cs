/*
 * The scale factor of a ppm correction as text with eight decimals (0.01 ppm), and edited text back
 * to ppm; text that is no number leaves the source unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure.UnitConversion
{
    public class PpmToScaleStringConverter : PpmToScaleConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object scale = base.Convert(value, targetType, parameter, culture);
            return scale is double ? ((double)scale).ToString("0.00000000", culture) : scale;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double scale;
            if (!double.TryParse(value as string, NumberStyles.Float, culture, out scale))
            {
                return Binding.DoNothing;
            }
            return base.ConvertBack(scale, targetType, parameter, culture);
        }
    }
}

/*
 * Converts between a resolution in metres and its index in a fixed list of steps, such as the
 * position of a slider or list selection.
 */
using System;
using System.Windows.Data;
using System.Windows.Markup;

namespace Alrinor.Scanning.View.Infrastructure
{
    [ValueConversion(typeof(double), typeof(Int32))]
    public class ResolutionConverter : IValueConverter
    {
        /// <summary>
        /// The steps are sorted from coarse to fine, and the search in Convert depends on that
        /// order.
        /// </summary>
        readonly double[] values = new double[] { 0.05, 0.03, 0.02, 0.015, 0.01, 0.008, 0.005, 0.004, 0.002, 0.001 };

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double resolution = System.Convert.ToDouble(value);
            int index = values.Length - 1;
            for (int i = 0; i < values.Length; i++)
            {
                // Picks the first step not larger than the input. For 0.012 the first match is
                // 0.01, so the result is 4, and a value below 0.001 matches nothing and stays at
                // the finest step, 9.
                if (resolution >= values[i])
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int index = System.Convert.ToInt32(value);
            // An index outside 0 to 9 makes the array access throw.
            double res = values[index];
            return res;
        }

        #endregion
    }
}

/*
 * Supplies one shared radian-to-degree converter for bindings: Convert turns radians into degrees
 * and ConvertBack turns them back.
 */
using System;
using System.Windows;
using System.Windows.Data;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.P20.Simulation
{
    public static class Converters
    {
        public static IValueConverter RadianDegreeConverter = new RadianDegreeConverter();
    }

    /// <summary>
    /// Converts radiant to degree values.
    /// </summary>
    public class RadianDegreeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed double or the cast throws; for example, π gives 180.
            return ((double)value).Rad2Deg();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((double)value).Deg2Rad();
        }
    }
}

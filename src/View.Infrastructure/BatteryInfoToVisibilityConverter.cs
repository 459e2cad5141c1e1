/*
 * Maps a power-source value to one of two results chosen by the caller, giving the first only for
 * an available battery source, so a binding can show battery indicators just then.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class BatteryInfoToVisibilityConverter : IValueConverter
    {
        public object EqualResult { get; set; }
        public object NotEqualResult { get; set; }

        public BatteryInfoToVisibilityConverter(object equalResult, object notEqualResult)
        {
            EqualResult = equalResult;
            NotEqualResult = notEqualResult;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and any other type fall back to NotEqualResult instead of throwing.
            if (!(value is PowerSourceInfo))
            {
                return NotEqualResult;
            }

            var powerSourceInfo = (PowerSourceInfo)value;

            // Both conditions must hold: a battery that is not available, or an available source
            // that is not a battery, gives NotEqualResult.
            if (powerSourceInfo.Type == PowerSourceType.Battery && powerSourceInfo.Available)
            {
                return EqualResult;
            }
            return NotEqualResult;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

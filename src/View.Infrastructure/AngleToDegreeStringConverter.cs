/*
 * Formats an angle given in radians as a degree-minute-second string, dropping zero parts and
 * showing a placeholder for NaN; it converts one way only.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class AngleToDegreeStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a double, including null, yields null.
            var item = value as double?;
            if (null == item)
            {
                return null;
            }
            var angle = item.Value;
            if (double.IsNaN(angle))
            {
                return "----";
            }
            var elevationInDegree = angle * 180 / Math.PI;
            // Works on the magnitude so that Floor rounds toward zero; the minus sign is added
            // back from elevationInDegree at the end.
            var e = Math.Abs(elevationInDegree);
            var intDegree = (int)Math.Floor(e);
            //remain
            e -= intDegree;
            var intMinutes = (int)Math.Floor(e * 60);
            //remain
            e -= (intMinutes / 60.0);
            // Seconds are rounded, not floored, so they can reach 60: 10.99999° gives 10°, 59' and
            // 59.96" rounded to 60, and the carries below turn this into "11°".
            var intSeconds = (int)Math.Round((e * 60) * 60);

            // This check runs before the carries, so it catches only angles that round to zero; a
            // tiny negative angle returns here without a minus sign.
            if (0 == intDegree && 0 == intMinutes && 0 == intSeconds)
            {
                return "0°0'0\"";
            }

            if (60 == intSeconds)
            {
                intSeconds = 0;
                intMinutes++;
            }

            if (60 == intMinutes)
            {
                intMinutes = 0;
                intDegree++;
            }

            var sb = new StringBuilder();
            if (0 > elevationInDegree)
            {
                sb.Append("-");
            }

            if ( 0 != intDegree)
            {
                sb.Append(string.Format("{0}°", intDegree));
            }
            // Minutes are shown when nonzero, or as 0' between nonzero degrees and seconds, as in
            // 1°0'5"; 45° exactly prints as just "45°".
            if (0 != intMinutes || (0 == intMinutes && 0 != intDegree && 0 !=intSeconds))
            {
                sb.Append(string.Format("{0}'", intMinutes));
            }
            if (0 != intSeconds)
            {
                sb.Append(string.Format("{0}\"", intSeconds));
            }
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

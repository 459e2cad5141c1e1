/*
 * Formats values for display bindings: durations become translated hour, minute and second texts,
 * and byte counts become megabyte texts with one decimal.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class TimeSpanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            TimeSpan timeSpan;
            
            // A boxed nullable arrives either as a plain TimeSpan or as null, so a null input
            // fails both checks and yields null.
            if (value is TimeSpan) {
                timeSpan = (TimeSpan) value;
            } else if (value is TimeSpan?) {
                timeSpan = ((TimeSpan?) value).Value;
            } else {
                return null;
            }

            // Picks the coarsest unit that applies; for example, 90 seconds gives TotalSeconds 90,
            // takes the middle branch and becomes "1 min 30 s" once translated.
            if (timeSpan.TotalMinutes >= 60) {
                return string.Format(Translate("{0} h {1} min {2} s@TimeSpan"), (int) timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
            } else if (timeSpan.TotalSeconds >= 60) {
                return string.Format(Translate("{0} min {1} s@TimeSpan"), timeSpan.Minutes, timeSpan.Seconds);
            } else {
                return string.Format(Translate("{0} s@TimeSpan"), timeSpan.Seconds);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Must be assigned before any conversion; it receives the whole key, suffix included, and
        /// must return a format string with the same numbered placeholders.
        /// </summary>
        public static Func<string, string> Translate;
    }

    public class SizeToMBConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is long)) return value;
            var val = (long) value;

            // Divides by 1024 squared, so 1572864 bytes gives 1.5 and "1.5MB"; the number is
            // formatted with the current thread culture, not the culture argument.
            var inMB = val/(1024.0*1024.0);
            return inMB.ToString("0.0") + "MB";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }


}

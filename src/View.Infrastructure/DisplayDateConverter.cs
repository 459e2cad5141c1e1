/*
 * One-way binding converter that shows a DateTime as a short date string, using the current thread
 * culture rather than the culture argument.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// Converts a DateTime to its short date string
/// </summary>
public class DisplayDateConverter : IValueConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null and any non-DateTime value are returned unchanged, so the binding shows them in its
        // default way.
        if (!(value is DateTime))
            return value;

        var dt = (DateTime)value;
        return dt.ToShortDateString();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only the forward direction exists; writing back through this converter throws.
        throw new NotImplementedException();
    }

}

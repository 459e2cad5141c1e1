/*
 * Converter that negates bool values in both directions, so two-way bindings round-trip; null and
 * any non-bool value pass through unchanged.
 */
#region using

using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

#endregion

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// Converts/Inverts a bool e.g for the visible property
/// </summary>
public class InvertConverter : IValueConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A nullable bool that holds a value also boxes as bool, so it is negated too.
        if (!(value is bool))
            return value;
        else
            return !(bool)value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!(value is bool))
            return value;
        else
            return !(bool)value;
    }
}

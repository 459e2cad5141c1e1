/*
 * Binding converter that compares the bound value with a reference and returns one of two
 * configured results, for example a Visibility that depends on a combo box selection. Ints and
 * enums on either side are compared by their string form, so they can match string parameters
 * written in XAML.
 */
#region using

using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Data;

#endregion

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// Converter to determine visibility in case ... based on combobox selection for instance
/// </summary>
public class EqualConverter : IValueConverter
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public EqualConverter(object value, object equalResult, object notEqualResult)
    {
        Value = value;
        EqualResult = equalResult;
        NotEqualResult = notEqualResult;
    }

	public object Value { get; set; }

    public object EqualResult { get; set; }

    public object NotEqualResult { get; set; }

    #region IValueConverter Members

	[MethodImpl(MethodImplOptions.NoInlining)]
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A non-null ConverterParameter takes precedence; Value is used only when the parameter is
        // null.
        object intermediateResultCmp = parameter ?? Value;
        // Both sides are normalized, so the int 3 matches the parameter "3" and an enum member Red
        // matches "Red". Other numeric types such as long or double are compared as they are and
        // do not match strings.
        if (value is int)
            value = value.ToString();

        if (value != null && value.GetType().IsEnum)
            value = value.ToString();

        if (intermediateResultCmp is int)
            intermediateResultCmp = intermediateResultCmp.ToString();

        if (intermediateResultCmp != null
            && intermediateResultCmp.GetType().IsEnum)
        {
            intermediateResultCmp = intermediateResultCmp.ToString();

        }

        // object.Equals treats two nulls as equal, so a null value with a null reference returns
        // EqualResult.
        object result = object.Equals(value, intermediateResultCmp)
            ? EqualResult : NotEqualResult;

        return result;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    public object ConvertBack(object value, Type targetType,
        object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
    #endregion
}

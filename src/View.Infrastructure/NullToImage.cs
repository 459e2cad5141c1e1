/*
 * Replaces a null value or an empty byte array with a single shared empty Image. Any other value,
 * and every value passed back, goes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
  public class NullToImage : IValueConverter
  {
    private static readonly Image _qualityRateNoImageAvailable = new Image();

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null || (value is byte[] && (value as byte[]).Length == 0))
        return _qualityRateNoImageAvailable;

      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }
  }
}

/*
 * Maps values, usually enum members, to display texts by their ToString name, using a list of key
 * and text pairs filled in XAML.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class EnumText
    {
        public string Key { get; set; }
        public string Text { get; set; }
    }

    /// <summary>
    /// Lets XAML place EnumText elements directly inside the converter to fill Texts.
    /// </summary>
    [ContentProperty("Texts")]
    public class EnumToTextConverter : IValueConverter
    {
        public EnumToTextConverter()
        {
            Texts = new List<EnumText>();
        }

        public List<EnumText> Texts { get; private set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return null;
            var key = value.ToString();
            // With an empty list the name itself is shown. Once any pair exists, an unmatched name
            // yields null. Null entries are skipped, the first duplicate key wins and the
            // comparison is case-sensitive.
            if (Texts.Any())
            {
                var found = Texts.FirstOrDefault(t => t!=null && t.Key == key);
                if (found != null)
                    return found.Text;
                return null;
            }

            return key;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}

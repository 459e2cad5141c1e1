/*
 * Looks up an image for a value in a list of key-image pairs set in XAML. It tries an exact key
 * match first, then a match on string text, then an entry with a null key as a fallback, and
 * otherwise returns null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class EnumImage
    {
        public object Key { get; set; }

        public ImageSource Image { get; set; }
    }

    /// <summary>
    /// ContentProperty lets EnumImage entries be written directly as child elements of the
    /// converter in XAML.
    /// </summary>
    [ContentProperty("Images")]
    public class EnumToImageSourceConverter : IValueConverter
    {
        public List<EnumImage> Images { get; private set; }

        public EnumToImageSourceConverter()
        {
            Images = new List<EnumImage>();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Entries are searched in list order, so when keys are duplicated the first entry
            // wins.
            var img = Images.FirstOrDefault(c => Equals(c.Key, value));

            if (null == img && null != value)
            {
                var t=value.ToString();
                // Lets a key written as a string, such as a name typed in XAML, match an enum
                // value whose ToString gives the same text.
                img = Images.FirstOrDefault(c => (null == c.Key ? null : c.Key.ToString()) == t);
            }

            if (null != img)
            {
                return img.Image;
            }

            img = Images.FirstOrDefault(c => null == c.Key);
            if (null != img)
            {
                return img.Image;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}

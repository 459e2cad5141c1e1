/*
 * Turns image bytes given as a MemoryStream, a byte array or another stream into a BitmapImage. It
 * can turn pseudo colours to grey first when the parameter is true or "GrayScale", and returns
 * null for empty or undecodable data.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using Alrinor.Scanning.Measurement;
using BitmapImage = System.Windows.Media.Imaging.BitmapImage;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class BufferToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var stream = value as MemoryStream;
            if (stream == null)
            {
                if (value is byte[])
                {
                    var buffer = value as byte[];
                    stream = new MemoryStream(buffer);
                } else if (value is Stream)
                {
                    // Other streams are copied from their current position to the end.
                    stream = new MemoryStream();
                    var source = value as Stream;
                    source.CopyTo(stream);
				}
            }
            if(stream==null || stream.Length == 0) return null;
            // Rewinds so that the copy below takes the whole buffer, even if the caller left the
            // position at the end.
            stream.Position = 0;
            try {
	            // The image is built from a private copy, so the grey conversion never alters the
	            // caller's bytes.
	            var copy = new MemoryStream(stream.Capacity);
	            stream.CopyTo(copy);
	            copy.Position = 0;
				if (Equals(parameter,true) || Equals(parameter, "GrayScale"))
					ImageUtils.PseudoColorsToScale(copy.GetBuffer());
				var img = new BitmapImage();
				img.BeginInit();
                img.StreamSource = copy;
                img.EndInit();
                return img;
	        
			}
            catch 
            {
                return null;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

    }
}

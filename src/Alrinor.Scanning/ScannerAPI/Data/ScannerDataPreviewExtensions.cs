using System.Windows.Media.Imaging;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// The WPF previews of <see cref="IScannerData"/>: a <see cref="BitmapImage"/> of a scan, a target or an image.
    /// They stand outside the interface so that <see cref="ScannerData"/> loads where WPF is missing (Mono) and its
    /// other calls run there; a caller writes <c>scannerData.GetPreview(...)</c> as before.
    /// </summary>
    public static class ScannerDataPreviewExtensions
    {
        /// <summary>Returns a BitmapImage of the given scanResult.</summary>
        public static BitmapImage GetPreview(this IScannerData scannerData, IScanResult scanResult, int imageWidth, int imageHeight)
        {
            return ((ScannerData)scannerData).GetPreview(scanResult, imageWidth, imageHeight);
        }

        /// <summary>Returns a BitmapImage of the given target result.</summary>
        public static BitmapImage GetPreview(this IScannerData scannerData, ITargetResult targetResult, Face face)
        {
            return ((ScannerData)scannerData).GetPreview(targetResult, face);
        }

        /// <summary>Returns the BitmapImage of the given ImageResult and specified image (0 to ImageResult.NoOfFiles).</summary>
        public static BitmapImage GetPreview(this IScannerData scannerData, IImageResult imgResult, int index, int imageWidth, int imageHeight)
        {
            return ((ScannerData)scannerData).GetPreview(imgResult, index, imageWidth, imageHeight);
        }
    }
}

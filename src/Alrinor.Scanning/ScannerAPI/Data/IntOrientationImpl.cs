/*
 * Copies the four interior-orientation doubles into the API's IIntOrientation. Because they are
 * copied by value, later changes to the source don't show here.
 */
namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class IntOrientationImpl : IIntOrientation
    {
        public double PrincipalPointX { get; set; }
        public double PrincipalPointY { get; set; }
        public double FocalLength { get; set; }
        public double PixelSize { get; set; }

        public IntOrientationImpl(Scanning.Data.InteriorOrientation inner)
        {
            PrincipalPointX = inner.PrincipalPointX;
            PrincipalPointY = inner.PrincipalPointY;
            FocalLength = inner.FocalLength;
            PixelSize = inner.PixelSize;
        }
    }
}

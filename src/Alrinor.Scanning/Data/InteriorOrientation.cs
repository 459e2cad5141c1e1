/*
 * Holds the interior orientation as four values set only in the constructor. The data contract
 * serializes the private readonly fields rather than the properties, so a deserialized instance
 * gets its values without running the constructor. The properties only read the fields back, and
 * no member changes them after construction, so an instance can be shared between readers.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The interior orientation of a pinhole camera: principal point (pixels), focal length and pixel size.
    /// </summary>
    [DataContract]
    public class InteriorOrientation
    {
        [DataMember]
        private readonly double _principalPointX;
        [DataMember]
        private readonly double _principalPointY;
        [DataMember]
        private readonly double _focalLength;
        [DataMember]
        private readonly double _pixelSize;

        public InteriorOrientation(double principalPointX, double principalPointY, double focalLength, double pixelSize)
        {
            _principalPointX = principalPointX;
            _principalPointY = principalPointY;
            _focalLength = focalLength;
            _pixelSize = pixelSize;
        }

        public double PrincipalPointX
        {
            get { return _principalPointX; }
        }

        public double PrincipalPointY
        {
            get { return _principalPointY; }
        }

        public double FocalLength
        {
            get { return _focalLength; }
        }

        public double PixelSize
        {
            get { return _pixelSize; }
        }
    }
}

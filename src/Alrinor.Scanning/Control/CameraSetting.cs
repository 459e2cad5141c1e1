/*
 * Each of the four values is written only by the constructor or the data contract serializer.
 * Equality, hashing and text all use the same four values, so two settings built separately
 * compare equal when those values match.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Immutable exposure setting of a camera: exposure time and type, imaging mode and the face the
    /// picture is taken in. The Set methods return a changed copy.
    /// </summary>
    [DataContract]
    public class CameraSetting
    {
        /// <summary>
        /// Fills in Manual as the exposure type and Face1 as the face.
        /// </summary>
        public CameraSetting(TimeSpan exposureTime, ImagingMode imagingMode)
            : this(exposureTime, ImageExposureType.Manual, imagingMode, Face.Face1)
        {
        }

        public CameraSetting(TimeSpan exposureTime, ImageExposureType exposureType, ImagingMode imagingMode, Face face)
        {
            ExposureTime = exposureTime;
            ExposureType = exposureType;
            ImagingMode = imagingMode;
            Face = face;
        }

        [DataMember]
        public TimeSpan ExposureTime { get; private set; }

        [DataMember]
        public ImageExposureType ExposureType { get; private set; }

        [DataMember]
        public ImagingMode ImagingMode { get; private set; }

        [DataMember]
        public Face Face { get; private set; }

        public CameraSetting SetTime(TimeSpan exposureTime)
        {
            return new CameraSetting(exposureTime, ExposureType, ImagingMode, Face);
        }

        public CameraSetting SetType(ImageExposureType exposureType)
        {
            return new CameraSetting(ExposureTime, exposureType, ImagingMode, Face);
        }

        public CameraSetting SetImagingMode(ImagingMode imagingMode)
        {
            return new CameraSetting(ExposureTime, ExposureType, imagingMode, Face);
        }

        public CameraSetting SetFace(Face face)
        {
            return new CameraSetting(ExposureTime, ExposureType, ImagingMode, face);
        }

        public override bool Equals(object obj)
        {
            var other = obj as CameraSetting;
            // Compares by value; a null argument or an object that is not a CameraSetting yields
            // false rather than throwing.
            return other != null && ExposureTime == other.ExposureTime && ExposureType == other.ExposureType &&
                   ImagingMode == other.ImagingMode && Face == other.Face;
        }

        public override int GetHashCode()
        {
            // Each enum is shifted into its own byte before the XOR, so different enum fields tend
            // to change different bits. Equal settings always hash equal, because the same four
            // fields feed Equals.
            return ExposureTime.GetHashCode() ^ ((int)ExposureType << 8) ^ ((int)ImagingMode << 16) ^ ((int)Face << 24);
        }

        public override string ToString()
        {
            // Exposure prints as total milliseconds, so an exposure of 1.5 seconds shows as "1500
            // ms", followed by the three enum names.
            return string.Format("{0} ms, {1}, {2}, {3}", ExposureTime.TotalMilliseconds, ExposureType, ImagingMode, Face);
        }
    }
}

using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// One frame of the camera's live stream with the direction and face it was taken in, so that a
    /// pixel can be turned back into a direction.
    /// </summary>
    [DataContract]
    public class LiveImage
    {
        /// <summary>
        /// Image data as delivered by the camera.
        /// </summary>
        [DataMember]
        public byte[] Data { get; set; }

        /// <summary>
        /// Direction of the image centre.
        /// </summary>
        [DataMember]
        public Direction Center { get; set; }

        [DataMember]
        public Face Face { get; set; }

        /// <summary>
        /// Rotation of the image in radians.
        /// </summary>
        [DataMember]
        public double RotationAngle { get; set; }

        [DataMember]
        public int Zoom { get; set; }

        /// <summary>
        /// Time stamp of the direction and face.
        /// </summary>
        [DataMember]
        public long TimeStamp { get; set; }

        /// <summary>
        /// Exposure time in microseconds.
        /// </summary>
        [DataMember]
        public int ExposureTime { get; set; }

        [DataMember]
        public ImageWhiteBalance WhiteBalance { get; set; }
    }
}

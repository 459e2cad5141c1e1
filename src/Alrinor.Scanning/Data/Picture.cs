using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One image of an imaging result with its capture data and camera model.
    /// </summary>
    [DataContract]
    public class Picture
    {
        public Picture(Guid resultId, int index, BlobSliceData blob)
        {
            this.ResultId = resultId;
            this.Index = index;
            this.Blob = blob;
        }

        [DataMember]
        public Guid ResultId { get; private set; }

        /// <summary>
        /// Gets the index of the image within its result.
        /// </summary>
        [DataMember]
        public int Index { get; private set; }

        /// <summary>
        /// Gets or sets the stored image data; null until stored.
        /// </summary>
        [DataMember]
        public BlobSliceData Blob { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the sensor direction of the image centre.
        /// </summary>
        [DataMember]
        public SensorDirection Center { get; set; }

        [DataMember]
        public Face CaptureFace { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public bool IsCompressed { get; set; }

        [DataMember]
        public bool IsHdr { get; set; }

        /// <summary>
        /// Gets or sets the exposure time in microseconds.
        /// </summary>
        [DataMember]
        public int ExposureTime { get; set; }

        [DataMember]
        public InteriorOrientation Inner { get; set; }

        [DataMember]
        public ExteriorOrientation Outer { get; set; }

        /// <summary>
        /// Gets or sets the time stamp of the capture start.
        /// </summary>
        [DataMember]
        public long Timestamp { get; set; }

        [DataMember]
        public CameraGains Gains { get; set; }
    }
}

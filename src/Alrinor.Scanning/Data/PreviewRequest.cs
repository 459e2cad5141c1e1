using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Asks the scan store for a preview image of a scan, a target scan or an image of an imaging result.
    /// </summary>
    [DataContract]
    [KnownType(typeof(RangeScanResult))]
    [KnownType(typeof(TargetScanResult))]
    [KnownType(typeof(ImageScanResult))]
    [KnownType(typeof(ImageScanExtCamResult))]
    public class PreviewRequest
    {
        /// <summary>
        /// A preview of a range scan looking in <paramref name="center"/> (the whole scan when null).
        /// </summary>
        public PreviewRequest(RangeScanResult scanResult, Direction center, int maxWidth, int maxHeight)
        {
            this.Result = scanResult;
            this.Center = center;
            this.MaxWidth = maxWidth;
            this.MaxHeight = maxHeight;
            this.Zoom = 1.0;
        }

        /// <summary>
        /// A preview of one face of a target scan, seen under <paramref name="perspective"/> (radians).
        /// </summary>
        public PreviewRequest(TargetScanResult targetScanResult, Face face, double perspective)
        {
            this.Result = targetScanResult;
            this.Face = face;
            this.Perspective = perspective;
            this.Zoom = 1.0;
        }

        /// <summary>
        /// A preview of image number <paramref name="index"/> of an imaging result.
        /// </summary>
        public PreviewRequest(IImagingResult imagingResult, int index, int maxWidth, int maxHeight)
        {
            this.Result = (Result)imagingResult;
            this.Index = index;
            this.MaxWidth = maxWidth;
            this.MaxHeight = maxHeight;
            this.Zoom = 1.0;
        }

        [DataMember]
        public Result Result { get; private set; }

        [DataMember]
        public Direction Center { get; private set; }

        public Face Face { get; private set; }

        /// <summary>The face as its number: only target scans set one, and Face has no member 0 to send otherwise.</summary>
        [DataMember(Name = "Face")]
        private int FaceNumber
        {
            get { return (int)this.Face; }
            set { this.Face = (Face)value; }
        }

        [DataMember]
        public double Perspective { get; private set; }

        [DataMember]
        public int Index { get; private set; }

        [DataMember]
        public int MaxWidth { get; set; }

        [DataMember]
        public int MaxHeight { get; set; }

        [DataMember]
        public double Zoom { get; set; }
    }
}

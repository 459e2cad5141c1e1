using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The measurements of one target for the field orientation of the external camera: the target scan
    /// and the external camera images taken around it.
    /// </summary>
    [DataContract]
    public class ExtCamOrientMeasurement
    {
        [DataMember]
        public TargetScanResult TargetScanResult { get; set; }

        [DataMember]
        public ImageScanExtCamResult ImageResult { get; set; }
    }
}

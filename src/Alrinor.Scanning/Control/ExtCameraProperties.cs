using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Identity and state of the connected external camera.
    /// </summary>
    [DataContract]
    public class ExtCameraProperties
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string SerialNumber { get; set; }

        /// <summary>
        /// Whether the camera orientation has been calibrated for this camera.
        /// </summary>
        [DataMember]
        public bool IsCamOriCalib { get; set; }

        [DataMember]
        public bool ManualExposure { get; set; }

        /// <summary>
        /// Whether calibration parameters of this camera are stored on the instrument (set by the scan control).
        /// </summary>
        [DataMember]
        public bool Calibrated { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ExtCameraProperties;
            return other != null && UserName == other.UserName && SerialNumber == other.SerialNumber &&
                   IsCamOriCalib == other.IsCamOriCalib && ManualExposure == other.ManualExposure;
        }

        public override int GetHashCode()
        {
            return (SerialNumber ?? string.Empty).GetHashCode();
        }
    }
}

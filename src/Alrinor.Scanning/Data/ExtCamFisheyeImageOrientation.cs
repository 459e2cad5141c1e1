using System.Runtime.Serialization;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The orientation of one external camera image: the rotation of the alidade at the time of the image
    /// (RKin, tilt-corrected sensor frame into alidade frame) and the camera model.
    /// </summary>
    [DataContract]
    public class ExtCamFisheyeImageOrientation
    {
        public ExtCamFisheyeImageOrientation(Matrix rKin, VCamera vCam, bool isCamOriCalib)
        {
            this.RKin = rKin;
            this.VCam = vCam;
            this.IsCamOriCalib = isCamOriCalib;
        }

        [DataMember]
        public Matrix RKin { get; private set; }

        [DataMember]
        public VCamera VCam { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the camera model comes from a camera orientation calibration.
        /// </summary>
        [DataMember]
        public bool IsCamOriCalib { get; private set; }
    }
}

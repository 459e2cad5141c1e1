using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// How far a target projected with the fitted camera pose lies from where it was found in the image.
    /// </summary>
    [DataContract]
    public class ExtCameraOrientFitError
    {
        public ExtCameraOrientFitError(int targetIndex, int fisheyeImageIndex, double error)
        {
            this.TargetIndex = targetIndex;
            this.FisheyeImageIndex = fisheyeImageIndex;
            this.Error = error;
        }

        [DataMember]
        public int TargetIndex { get; private set; }

        [DataMember]
        public int FisheyeImageIndex { get; private set; }

        /// <summary>
        /// Gets the reprojection error in pixels.
        /// </summary>
        [DataMember]
        public double Error { get; private set; }
    }
}

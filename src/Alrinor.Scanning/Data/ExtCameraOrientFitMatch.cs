using System.Runtime.Serialization;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A target found in an external camera image: the target's center in the tilt-corrected sensor frame, the
    /// pixel it was found at and the alidade rotation of the image. Two matches are equal when they pair the
    /// same target with the same image.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ExtCamFieldOrientMatchWithThumbnail))]
    public class ExtCameraOrientFitMatch
    {
        public ExtCameraOrientFitMatch(int targetIndex, int fisheyeImageIndex, SensorVector targetCenter, Matrix rKin, double imageX, double imageY)
        {
            this.TargetIndex = targetIndex;
            this.FisheyeImageIndex = fisheyeImageIndex;
            this.TargetCenter = targetCenter;
            this.RKin = rKin;
            this.ImageX = imageX;
            this.ImageY = imageY;
            this.Weight = 1;
        }

        public ExtCameraOrientFitMatch(ExtCameraOrientFitMatch other)
        {
            this.TargetIndex = other.TargetIndex;
            this.FisheyeImageIndex = other.FisheyeImageIndex;
            this.TargetCenter = other.TargetCenter;
            this.RKin = other.RKin;
            this.ImageX = other.ImageX;
            this.ImageY = other.ImageY;
            this.Weight = other.Weight;
            this.FitError = other.FitError;
        }

        [DataMember]
        public int TargetIndex { get; private set; }

        [DataMember]
        public int FisheyeImageIndex { get; private set; }

        [DataMember]
        public SensorVector TargetCenter { get; private set; }

        [DataMember]
        public Matrix RKin { get; private set; }

        /// <summary>
        /// Gets the column of the pixel the target center was found at.
        /// </summary>
        [DataMember]
        public double ImageX { get; private set; }

        /// <summary>
        /// Gets the row of the pixel the target center was found at.
        /// </summary>
        [DataMember]
        public double ImageY { get; private set; }

        /// <summary>
        /// Gets or sets the weight of the match in the pose fit; 0 leaves it out.
        /// </summary>
        [DataMember]
        public double Weight { get; set; }

        [DataMember]
        public ExtCameraOrientFitError FitError { get; set; }

        public override bool Equals(object obj)
        {
            var other = obj as ExtCameraOrientFitMatch;
            return other != null && other.TargetIndex == this.TargetIndex && other.FisheyeImageIndex == this.FisheyeImageIndex;
        }

        public override int GetHashCode()
        {
            return (this.TargetIndex * 397) ^ this.FisheyeImageIndex;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a target scan.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CaATargetScanResult))]
    public class TargetScanResult : ScanResult
    {
        /// <summary>
        /// The start of the names of the targets scanned for the orientation of the external camera.
        /// </summary>
        public const string CamOriNamePrefix = "CamOri";

        public TargetScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
            this.ScanSlices = new List<ScanSlice>();
        }

        [DataMember]
        public Target Target { get; set; }

        [DataMember]
        public Face Face { get; set; }

        /// <summary>
        /// Gets or sets the fitted target center of face I in the sensor frame.
        /// </summary>
        [DataMember]
        public SensorVector MeasuredCenterFaceI { get; set; }

        /// <summary>
        /// Gets or sets the fitted target center of face II in the sensor frame.
        /// </summary>
        [DataMember]
        public SensorVector MeasuredCenterFaceII { get; set; }

        [DataMember]
        public SensorVector NormalVectorFaceI { get; set; }

        [DataMember]
        public SensorVector NormalVectorFaceII { get; set; }

        [DataMember]
        public Distance PlaneDistanceFaceI { get; set; }

        [DataMember]
        public Distance PlaneDistanceFaceII { get; set; }

        [DataMember]
        public Angle TargetRotationFaceI { get; set; }

        [DataMember]
        public Angle TargetRotationFaceII { get; set; }

        /// <summary>
        /// Gets the point the target stands over in the coordinates of the project, set by <see cref="UpdateCenterCoordinates"/>.
        /// </summary>
        [DataMember]
        public Coordinate Center { get; set; }

        /// <summary>
        /// Gets the point the target stands over as measured in face I, set by <see cref="UpdateCenterCoordinates"/>.
        /// </summary>
        [DataMember]
        public Coordinate CenterFaceI { get; set; }

        /// <summary>
        /// Gets the point the target stands over as measured in face II, set by <see cref="UpdateCenterCoordinates"/>.
        /// </summary>
        [DataMember]
        public Coordinate CenterFaceII { get; set; }

        /// <summary>
        /// Gets or sets whether the target must no longer be edited.
        /// </summary>
        [DataMember]
        public bool Freezed { get; set; }

        /// <summary>
        /// Gets or sets the stored slices of the scan data, one session for each face.
        /// </summary>
        [DataMember]
        public List<ScanSlice> ScanSlices { get; set; }

        /// <summary>
        /// Gets the fitted target center in the sensor frame: the mean of both faces when both were measured,
        /// otherwise the center of the face measured; null when no center was found.
        /// </summary>
        public SensorVector MeasuredCenter
        {
            get
            {
                if (this.MeasuredCenterFaceI == null || this.MeasuredCenterFaceII == null)
                {
                    return this.MeasuredCenterFaceI ?? this.MeasuredCenterFaceII;
                }

                return SensorVector.FromXYZ(
                    (this.MeasuredCenterFaceI.X + this.MeasuredCenterFaceII.X) / 2,
                    (this.MeasuredCenterFaceI.Y + this.MeasuredCenterFaceII.Y) / 2,
                    (this.MeasuredCenterFaceI.Z + this.MeasuredCenterFaceII.Z) / 2);
            }
        }

        /// <summary>
        /// Gets the normal of the target plane in the sensor frame, of face I when measured.
        /// </summary>
        public SensorVector NormalVector
        {
            get { return this.NormalVectorFaceI ?? this.NormalVectorFaceII; }
        }

        public TargetScanResultState TargetScanResultState
        {
            get
            {
                if (this.MeasuredCenter != null)
                {
                    return TargetScanResultState.MeasurementSucceeded;
                }

                return this.NumScannedLines > 0 ? TargetScanResultState.MeasuredCenterMissing : TargetScanResultState.NotScanned;
            }
        }

        public bool HasTwoFaces => this.Face == Face.Both;

        /// <summary>
        /// Gets whether the target is flat, so that its fit yields a plane (normal, distance and rotation).
        /// </summary>
        public bool IsFlat
        {
            get
            {
                switch (this.Target?.FitType)
                {
                    case null:
                    case TargetFitType.Sphere:
                    case TargetFitType.CustomSphere:
                    case TargetFitType.Spherical100:
                    case TargetFitType.Cylinder:
                        return false;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Gets whether the target was scanned for the orientation of the external camera.
        /// </summary>
        public bool HasCamOriNamePrefix
        {
            get
            {
                string name = string.IsNullOrEmpty(this.Name) ? this.Target?.Id : this.Name;
                return name != null && name.StartsWith(CamOriNamePrefix, StringComparison.Ordinal);
            }
        }

        /// <summary>
        /// Gets the vector from the scanner to <paramref name="measuredCenter"/> in the frame of the project;
        /// <paramref name="calculateFormSurveyToScan"/> starts it at the point the scanner stands over,
        /// <paramref name="calculateForScanToTarget"/> ends it at the point the target stands over.
        /// </summary>
        public Vector GetVectorToTargetGround(Setup setup, SensorVector measuredCenter, bool calculateFormSurveyToScan, bool calculateForScanToTarget)
        {
            if (setup == null)
            {
                throw new ArgumentNullException("setup");
            }

            if (measuredCenter == null)
            {
                throw new ArgumentNullException("measuredCenter");
            }

            double height = 0.0;
            if (calculateFormSurveyToScan)
            {
                height += setup.HeightOverPoint;
            }

            if (calculateForScanToTarget && this.Target != null)
            {
                height -= this.Target.TotalHeight;
            }

            return Vector.FromDirDist(setup.Transform(measuredCenter.Direction), measuredCenter.Distance)
                   + Vector.FromEastingNorthingHeight(0.0, 0.0, height);
        }

        /// <summary>
        /// Works out <see cref="Center"/>, <see cref="CenterFaceI"/> and <see cref="CenterFaceII"/> from the measured
        /// centers with the station, orientation and instrument height of <paramref name="setup"/>.
        /// </summary>
        public void UpdateCenterCoordinates(Setup setup)
        {
            this.Center = this.GetCenter(setup, this.MeasuredCenter);
            this.CenterFaceI = this.GetCenter(setup, this.MeasuredCenterFaceI);
            this.CenterFaceII = this.GetCenter(setup, this.MeasuredCenterFaceII);
        }

        /// <summary>
        /// Works the center coordinates out again after the setup (e.g. its instrument height) changed.
        /// </summary>
        public void RecalculateCenterCoordinates(Setup setup)
        {
            this.UpdateCenterCoordinates(setup);
        }

        public void ChangeTargetHeight(Setup setup, double targetHeight)
        {
            this.Target.Height = targetHeight;
            this.UpdateCenterCoordinates(setup);
        }

        public void ChangeTargetId(string targetId)
        {
            this.Target = new Target(targetId, this.Target.TypeName, this.Target.FitType, this.Target.Diameter, this.Target.Height, this.Target.Offset);
        }

        /// <summary>
        /// Gets the center in the coordinates of the project with the setup held by <paramref name="scanStore"/>;
        /// without <paramref name="applyScaleFactor"/> the distance is taken as measured, without the environmental correction.
        /// </summary>
        public Coordinate GetCenter(IScanStore scanStore, bool applyScaleFactor)
        {
            return this.GetCenter(scanStore, this.MeasuredCenter, applyScaleFactor);
        }

        public Coordinate GetCenterFaceI(IScanStore scanStore, bool applyScaleFactor)
        {
            return this.GetCenter(scanStore, this.MeasuredCenterFaceI, applyScaleFactor);
        }

        public Coordinate GetCenterFaceII(IScanStore scanStore, bool applyScaleFactor)
        {
            return this.GetCenter(scanStore, this.MeasuredCenterFaceII, applyScaleFactor);
        }

        private Coordinate GetCenter(IScanStore scanStore, SensorVector measuredCenter, bool applyScaleFactor)
        {
            if (measuredCenter == null)
            {
                return null;
            }

            Setup setup = scanStore.GetSetup(this.ProjectId, this.SetupId);
            if (!applyScaleFactor && this.EnvironmentalCorrection != null && this.EnvironmentalCorrection.IsSignificant)
            {
                // The measured centers are stored scaled; the scale is that of a unit distance.
                double scale = this.EnvironmentalCorrection.GetScaledMeasuredCenter(SensorVector.FromAzElDist(0.0, 0.0, 1.0)).Distance;
                measuredCenter = new SensorVector(measuredCenter.Direction, measuredCenter.Distance / scale);
            }

            return this.GetCenter(setup, measuredCenter);
        }

        private Coordinate GetCenter(Setup setup, SensorVector measuredCenter)
        {
            if (measuredCenter == null)
            {
                return null;
            }

            Vector center = setup.StationPoint.CurrentCoordinate + this.GetVectorToTargetGround(setup, measuredCenter, true, true);
            return Coordinate.FromEastingNorthingHeight(CoordinateType.Determined, center.Easting, center.Northing, center.Height, null, this.Target?.Id ?? string.Empty, string.Empty);
        }
    }
}

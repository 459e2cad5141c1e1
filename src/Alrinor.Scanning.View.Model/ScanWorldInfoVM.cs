/*
 * Wraps a setup for display and, only for setups using the Standard method, reads the station
 * position from the stored setup pose once, at construction. The position comes from the fourth
 * column of the pose matrix and is exposed through read-only properties next to the setup itself.
 * Nothing recomputes the values afterwards, so a pose stored later is not reflected until a new
 * instance is made.
 */
using System;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Scan world information.
    /// </summary>
    public class ScanWorldInfoVM: ViewModelBase
    {
        #region attribute - fields
        private Data.Setup _setup;
        private bool _hasPose;
        private double _poseEasting;
        private double _poseNorthing;
        private double _poseHeight;
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ScanWorldInfoVM"/> class.
        /// </summary>
        /// <param name="context">Reference to the <see cref="IViewContext"/>.</param>
        public ScanWorldInfoVM(IViewContext context, Data.Setup setup)
            : base(context)
        {
            this.Setup = setup;
            // Other setup methods skip the store lookup, which leaves HasPose false and all three
            // coordinates at 0.
            if (setup.Method == Data.SetupMethod.Standard)
            {
                var poseMatrix = this.ScanStore.GetSetupPose(setup.ProjectId, setup.Id);
                // Rows 1 to 3 of column 4 are passed to the matrix indexer and taken as easting,
                // northing and height.
                var easting = poseMatrix[1, 4];
                var northing = poseMatrix[2, 4];
                var height = poseMatrix[3, 4];
                // A pose counts as present when any coordinate's magnitude exceeds 1e-4. For
                // example, (0.00005, 0, -0.00002) counts as no pose and the coordinates stay 0,
                // while (0, 0, 0.001) sets all three.
                if (Math.Abs(easting) > 1e-4 || Math.Abs(northing) > 1e-4 || Math.Abs(height) > 1e-4)
                {
                    this.HasPose = true;
                    this.PoseEasting = easting;
                    this.PoseNorthing = northing;
                    this.PoseHeight = height;
                }
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Only the constructor assigns this and the pose properties, because every setter is
        /// private.
        /// </summary>
        public Data.Setup Setup
        {
            get
            {
                return this._setup;
            }

            private set
            {
                this._setup = value;
            }
        }


        #endregion

        #region pose properties

        public bool HasPose
        {
            get
            {
                return this._hasPose;
            }

            private set
            {
                this._hasPose = value;
            }
        }

        public double PoseEasting
        {
            get
            {
                return this._poseEasting;
            }

            private set
            {
                this._poseEasting = value;
            }
        }

        public double PoseNorthing
        {
            get
            {
                return this._poseNorthing;
            }

            private set
            {
                this._poseNorthing = value;
            }
        }

        public double PoseHeight
        {
            get
            {
                return this._poseHeight;
            }

            private set
            {
                this._poseHeight = value;
            }
        }
        #endregion
    }
}

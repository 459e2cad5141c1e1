/*
 * Shows a check of a backsight against an earlier setup. It takes the target's measured centre in
 * the scanner frame, rotates it by the old setup's orientation, adds the old station coordinates
 * and compares the result with the target's stored coordinates, giving northing, easting, height,
 * horizontal-distance and azimuth deltas. Each delta getter turns any exception into NaN, so the
 * view shows NaN instead of failing. A toggle switches between the cartesian-delta view and a
 * second view and picks the matching toolbar.
 */
using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model {
    public class CheckBacksightResultVM : SingleBackSightResultVM {
        #region constructor

        public CheckBacksightResultVM(IViewContext context)
            : base(context)
        {
            // Raised at once so bindings read ShowSetButton, which depends only on IsInTraverse
            // from the base class.
            OnPropertyChanged("ShowSetButton");
        }
        #endregion

        #region members

        private bool _showCarthesianDelta = true;

        #endregion

        #region property/command

        public void OnChangeResultView() {
            ShowCarthesianDelta = !ShowCarthesianDelta;
            // Keeps the toolbar in step with the view: toolbar 0 for cartesian deltas, 1 for the
            // other view.
            ToolBarNr = ShowCarthesianDelta ? 0 : 1;
        }

        public bool ShowSetButton {
            get { return !IsInTraverse; }
        }

        public bool ShowCarthesianDelta {
            get { return _showCarthesianDelta; }

            set {
                if (_showCarthesianDelta == value) return;
                _showCarthesianDelta = value;
                // ReSharper disable ExplicitCallerInfoArgument
                OnPropertyChanged("ShowCarthesianDelta");
                // ReSharper restore ExplicitCallerInfoArgument
            }
        }

        public double TargetDeltaNorthing {
            get {
                try {
                    // Uses only Backsights[0]; an empty list throws inside the call and the catch
                    // returns NaN. With orientation 0, sin is 0 and cos is 1, so the result is
                    // station northing − stored northing + measured Y.
                    return TestNoNull(() => OldSetup.StationPoint.Northing - Result.Backsights[0].OrgCoordinates.Northing -
                              (Result.Backsights[0].Scan.MeasuredCenter.X * Math.Sin(OldSetup.Orientation)
                               - Result.Backsights[0].Scan.MeasuredCenter.Y * Math.Cos(OldSetup.Orientation)));
                } catch {
                    return double.NaN;
                }
            }
        }

        public double TargetDeltaEasting {
            get {
                try {
                    // With orientation 0 this becomes station easting − stored easting + measured
                    // X; the X/Y terms are the same rotation as in the northing delta.
                    return TestNoNull(() => OldSetup.StationPoint.Easting - Result.Backsights[0].OrgCoordinates.Easting +
                              (Result.Backsights[0].Scan.MeasuredCenter.X * Math.Cos(OldSetup.Orientation)
                               + Result.Backsights[0].Scan.MeasuredCenter.Y * Math.Sin(OldSetup.Orientation)));
                } catch {
                    return double.NaN;
                }
            }
        }
        
        public double TargetDeltaHeight {
            get {
                try {
                    // Adds the setup's height over the point and subtracts the target height and
                    // offset, so a target on a pole is compared at the level of its stored point.
                    return TestNoNull(() => OldSetup.StationPoint.Height - Result.Backsights[0].OrgCoordinates.Height +
                              Result.Backsights[0].Scan.MeasuredCenter.Z +
                              (OldSetup.HeightOverPoint - Result.Backsights[0].Target.Height - Result.Backsights[0].Target.Offset));
                } catch {
                    return double.NaN;
                }
            }
        }

        public double DeltaAzimuth {
            get {
                try {
                    // New orientation minus old, in whatever angle unit the setups store; no
                    // wrapping to a fixed range is applied.
                    return TestNoNull(() => Result.Setup.Orientation - OldSetup.Orientation);
                } catch {
                    return double.NaN;
                }
            }
        }

        public double DeltaTargetHorizontalDistance {
            get {
                try {
                    // Planar length of the two deltas: 3 and 4 give 5. If either delta is already
                    // NaN, the square root is NaN as well.
                    return TestNoNull(() => Math.Sqrt(TargetDeltaNorthing * TargetDeltaNorthing + TargetDeltaEasting * TargetDeltaEasting));
                } catch {
                    return double.NaN;
                }
            }
        }

        #endregion
    }
}

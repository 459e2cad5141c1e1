/*
 * Lets the user pick two successfully measured targets from a scan and shows the slope, horizontal
 * and vertical distance between them. The constructor keeps only results whose state is Success
 * and whose measurement succeeded, sorted by name, and both pick lists expose that same list.
 * Setting either endpoint recalculates all three distances and raises their change notifications,
 * because their setters are private and raise none themselves.
 */
namespace Alrinor.Scanning.View.Model
{
    using System.Linq;
    using Alrinor.Scanning.Data;
    using System;
    using System.Collections.Generic;
    using Alrinor.Scanning.Control;

    public class TargetDistanceVM : ViewModelBase
    {
        private TargetScanResult fromTarget;
        private TargetScanResult toTarget;
        private IEnumerable<TargetScanResult> results;
        private Double slopeDistance;
        private Double hzDistance;
        private Double vertDistance;

        #region Constructors
        public TargetDistanceVM(IViewContext context, IEnumerable<TargetScanResult> results, TargetScanResult selectedResult)
            : base(context)
        {
            // ToList takes a snapshot, so later changes to the passed-in sequence are not seen,
            // and a selected result that was filtered out here will not be found below.
            this.Results = results.Where(e => e.State == ResultState.Success && e.TargetScanResultState == TargetScanResultState.MeasurementSucceeded).OrderBy(e => e.Name).ToList();

            if (selectedResult != null)
            {
                // Matched by Id rather than by reference, so a separate instance with the same Id
                // still selects the list entry.
                this.FromTarget = this.Results.FirstOrDefault(e => e.Id == selectedResult.Id);
            }

            if (FromTarget == null)
            {
                // Falls back to the first entry by name; with an empty list this stays null.
                this.FromTarget = this.Results.FirstOrDefault();
            }
            // First entry that is not FromTarget by reference. For example, with results A, B and
            // C and B selected, From is B and To is A. With a single result, To is null and all
            // distances are zero. FromTarget was set first, so its calculation ran with no
            // ToTarget and gave zeros until this assignment recalculates.
            this.ToTarget = this.Results.FirstOrDefault(e => e != this.FromTarget);
        }
        #endregion

        #region Properties
        public IEnumerable<TargetScanResult> Results
        {
            get { return results; }
            private set { this.results = value; }
        }

        public IEnumerable<TargetScanResult> FromTargets
        {
            get { return this.Results; }
        }

        public IEnumerable<TargetScanResult> ToTargets
        {
            get { return this.Results; }
        }

        public TargetScanResult FromTarget
        {
            get { return this.fromTarget; }
            set
            {
                // Reselecting the same target skips both the notification and the recalculation.
                if (this.fromTarget == value)
                {
                    return;
                }
                this.fromTarget = value;
                OnPropertyChanged("FromTarget");
                this.CalculateDistances();
            }
        }

        public TargetScanResult ToTarget
        {
            get { return this.toTarget; }
            set
            {
                if (this.toTarget == value)
                {
                    return;
                }
                this.toTarget = value;
                OnPropertyChanged("ToTarget");
                this.CalculateDistances();
            }
        }

        private void CalculateDistances()
        {
            // Gives zeros rather than stale values when either end is missing.
            if (this.FromTarget == null || this.ToTarget == null)
            {
                this.SlopeDistance = 0.0;
                this.HzDistance = 0.0;
                this.VertDistance = 0.0;
            }
            else
            {
                // Setup built from the instrument's system info, with an empty name, unknown
                // method, empty control point and zero numeric arguments. Both vectors use this
                // same setup, so they are expressed against the same reference before subtracting.
                var dummySetup = new Setup("", SetupMethod.Unknown, Point.EmptyControlPoint, Environment.SystemInfo.SerialNr,
                        Environment.SystemInfo.InstrumentType, Environment.SystemInfo.FirmwareNr, 0, 0, 0, 0,null);

                var vectorSource = this.FromTarget.GetVectorToTargetGround(dummySetup, this.FromTarget.MeasuredCenter, true, false);
                var vectorTarget = this.ToTarget.GetVectorToTargetGround(dummySetup, this.ToTarget.MeasuredCenter, true, false);
                // Taken To minus From, so VertDistance is the signed Z component of that
                // difference.
                var diffVector = vectorTarget - vectorSource;
                this.SlopeDistance = diffVector.Distance;
                this.HzDistance = diffVector.HorizontalDistance;
                this.VertDistance = diffVector.Z;
            }
            // Raised on both paths, because the private setters do not notify.
            OnPropertyChanged("SlopeDistance");
            OnPropertyChanged("HzDistance");
            OnPropertyChanged("VertDistance");
        }

        public Double SlopeDistance
        {
            get { return this.slopeDistance; }
            private set { this.slopeDistance = value; }
        }

        public Double HzDistance
        {
            get { return this.hzDistance; }
            private set { this.hzDistance = value;}
        }

        public Double VertDistance
        {
            get { return this.vertDistance; }
            private set { this.vertDistance = value; }
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Algorithm.SetupModule;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of a setup calculation.
    /// </summary>
    [DataContract]
    [KnownType(typeof(CaACalculateSetupResult))]
    public class CalculateSetupResult : Result
    {
        public CalculateSetupResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        [DataMember]
        public Setup Setup { get; set; }

        [DataMember]
        public Backsight[] Backsights { get; set; }

        public CalculateSetupResultState CalculateSetupResultState
        {
            get
            {
                switch (this.State)
                {
                    case ResultState.Undefined:
                        return CalculateSetupResultState.Initial;
                    case ResultState.Success:
                        return CalculateSetupResultState.Successful;
                    default:
                        return CalculateSetupResultState.ErrorDuringCalculation;
                }
            }
        }

        /// <summary>
        /// Gets the standard deviations of the calculated station.
        /// </summary>
        public Sigma Sigma
        {
            get { return this.Setup?.StationPoint?.CurrentCoordinate?.Sigma; }
        }

        /// <summary>
        /// Calculates the setup again with the backsights now marked as used for the calculation, and
        /// renews the backsights.
        /// </summary>
        /// <param name="userDefinedOrientation">The orientation of a set azimuth setup.</param>
        /// <param name="backsightScanResults">The target scans of the backsights, in their order.</param>
        /// <param name="backsightCoordinates">The known coordinates of the backsights, in their order.</param>
        public void Recalculate(double userDefinedOrientation, TargetScanResult[] backsightScanResults, Coordinate[] backsightCoordinates)
        {
            bool[] used = backsightScanResults.Select((scan, i) => i < this.Backsights.Length && this.Backsights[i].UsedForCalculation).ToArray();
            var calculator = new SetupCalculator();
            switch (this.Setup.Method)
            {
                case SetupMethod.SetAzimuth:
                    this.Setup = calculator.CalculateSetAz(this.Setup, backsightScanResults[0], userDefinedOrientation);
                    break;
                case SetupMethod.CheckBacksight:
                    this.Setup = calculator.CalculateCheckBacksight(this.Setup, backsightScanResults[0], backsightCoordinates[0]);
                    break;
                case SetupMethod.KnownBacksight:
                    this.Setup = calculator.CalculateKnownBacksight(
                        this.Setup,
                        backsightScanResults.Select((scan, i) => new KnownBacksightInput(scan, backsightCoordinates[i])).Where((input, i) => used[i]).ToArray());
                    break;
                default:
                    this.Setup.CalculateResection(backsightScanResults, backsightCoordinates, used, this.Setup.Method == SetupMethod.Resection6Parameter);
                    break;
            }

            this.Backsights = backsightScanResults
                .Select((scan, i) => this.CreateBacksight(scan, used[i], backsightCoordinates[i], i < this.Backsights.Length ? this.Backsights[i].OrientationDifference : 0.0))
                .ToArray();
        }

        /// <summary>
        /// Changes the height of the backsight target <paramref name="targetId"/> and renews its measured center.
        /// </summary>
        public void ChangeTargetHeight(string targetId, double targetHeight)
        {
            this.Backsights = this.Backsights
                .Select(b => b.Target == null || b.Target.Id != targetId ? b : this.ChangeTargetHeight(b, targetHeight))
                .ToArray();
        }

        /// <summary>
        /// Changes the height of the instrument over the station point and renews the measured centers of the backsights.
        /// </summary>
        public void ChangeInstrumentHeight(double instrumentHeight)
        {
            this.Setup.HeightOverPoint = instrumentHeight;
            this.Backsights = this.Backsights
                .Select(b => this.CreateBacksight(b.Scan, b.UsedForCalculation, b.OrgCoordinates, b.OrientationDifference))
                .ToArray();
        }

        private Backsight ChangeTargetHeight(Backsight backsight, double targetHeight)
        {
            backsight.Scan.Target.Height = targetHeight;
            return this.CreateBacksight(backsight.Scan, backsight.UsedForCalculation, backsight.OrgCoordinates, backsight.OrientationDifference);
        }

        private Backsight CreateBacksight(TargetScanResult scan, bool usedForCalculation, Coordinate orgCoordinates, double orientationDifference)
        {
            scan.UpdateCenterCoordinates(this.Setup);
            return new Backsight(this.Setup.StationPoint.CurrentCoordinate, scan, scan.Center, usedForCalculation, orgCoordinates, orientationDifference);
        }
    }
}

/*
 * Prepares the second station of a check-and-adjust resection. It finds or creates the station-2
 * setup, collects backsight points from the previous target scan batch, and lets the user add more
 * targets by computing where a known point should appear from an auto setup. The constructor must
 * run fully before the rest works, because it makes the new setup current in ScanControl and
 * subscribes to tab changes. The auto setup stored by OnViewResultCompleted is the shared state
 * behind OnAddTarget, and it also selects toolbar 2 on the TargetDef tab in both TabIdToToolbar
 * and the property-changed handler.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Linq;

    using Alrinor.Scanning.Data;

    public class CaAResectionDefinitionVM : CaASetupDefinitonVM<CaAResectionResultVM>
    {
        /// <summary>
        /// Holds the last result setup whose method was AutoSetup and stays null until such a
        /// result completes. Adding targets and the TargetDef toolbar both depend on it.
        /// </summary>
        private Setup autoSetup;

        public CaAResectionDefinitionVM(IViewContext context, CaAState checkAndAdjustState, CaATargetDefinitionVM.CaAScanBatch prevScanBatch)
            : base(context, checkAndAdjustState)
        {
            // Any failure below is only traced, so later steps such as making NewSetup current and
            // subscribing to tab changes are then skipped. SingleOrDefault also throws here if
            // more than one setup carries the station-2 name.
            try
            {
                // search existing setup
                NewSetup = CurrentProject.Setups.SingleOrDefault(s => s.StationPoint.Name == CaAHelper.CaaStation2Name);

                // create new setup
                if (NewSetup == null)
                {
                    var p = CaAHelper.Setups[CaAHelper.CaAStation.Station2].StationPoint;
                    // define new station
                    var station2Point = new Point(CaAHelper.Setups[CaAHelper.CaAStation.Station2].Name, CurrentProject.Id, CoordinateType.Cartesian, p.Easting, p.Northing, p.Height);
                    // The new setup takes the instrument's serial number, type and firmware from
                    // the system info, and the remaining arguments are passed as null and zeros.
                    NewSetup = CurrentProject.AddStdSetup(station2Point, Environment.SystemInfo.SerialNr, Environment.SystemInfo.InstrumentType, Environment.SystemInfo.FirmwareNr, null, 0, 0, 0, 0);
                    ScanStore.Update(CaAHelper.Setups[CaAHelper.CaAStation.Station1]);  // set project dirty, so that the system asks to save before Cancel/Check
                    var b = CurrentProject.Setups.Any(s => s.StationPoint.Name == CaAHelper.CaaStation2Name);
                }

                var station2 = NewSetup.StationPoint;
                // Only targets whose measurement succeeded and whose name has no underscore become
                // backsights. Each one becomes a point at its measured center, keyed by the target
                // id.
                BacksightPoints = prevScanBatch.TargetScanResult.Where(e => e.TargetScanResultState == TargetScanResultState.MeasurementSucceeded && !e.Name.Contains("_")).Select(e => new Point(e.Target.Id, CurrentProject.Id, e.Center)).ToList();
                var nameFileNameMappings = ScanStore.GetProjects().OrderBy(i => i.Name).ToList();
                // The project list is sorted by name before Init receives it together with the
                // station-2 point.
                Init(nameFileNameMappings, station2);

                ScanControl.SetCurrentSetup(NewSetup);
                PropertyChanged += this.OnPropertyChangedEventHandler;
            }
            catch (Exception ex)
            {
                ViewModelBase.TraceException(ex);
            }
        }

        public override bool OnCanExecuteSetup()
        {
            // The setup can only be computed once at least two target scans are defined; with zero
            // or one it stays disabled.
            return DefinedTargetScans.Count >= 2;
        }

        public override void TabIdToToolbar(int id, ref int toolBar, ref int toolLevel)
        {
            base.TabIdToToolbar(id, ref toolBar, ref toolLevel);
            try
            {
                // Overrides the base choice only for these two tabs, so any other tab name keeps
                // what the base set. TargetDef shows toolbar 2 once an auto setup exists and 0
                // before that.
                switch (TabName)
                {
                    case "TargetList": toolBar = 1; break;
                    case "TargetDef": toolBar = (autoSetup != null) ? 2 : 0; break;
                }
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        #region private methodes

        private void OnPropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Keeps ToolBarNr in step with the same tab mapping as TabIdToToolbar whenever TabName
            // changes; other property changes are ignored.
            if (e.PropertyName == "TabName")
            {
                try
                {
                    switch (TabName)
                    {
                        case "TargetList": ToolBarNr = 1; break;
                        case "TargetDef": ToolBarNr = (autoSetup != null) ? 2 : 0; break;
                    }
                }
                catch (Exception ex)
                {
                    ViewModelBase.TraceException(ex);
                }
            }
        }

        protected override void OnViewResultCompleted(CaASetupResultVM resultViewModel)
        {
            try
            {
                Setup setup = null;
                if (resultViewModel.Result != null)
                    setup = resultViewModel.Result.Setup;

                // Only auto setups are stored. A result of another method, or no result at all,
                // leaves the earlier autoSetup in place.
                if (setup != null && setup.Method == SetupMethod.AutoSetup)
                    this.autoSetup = setup;

                base.OnViewResultCompleted(resultViewModel);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        public bool OnCanAddTarget()
        {
            if (this.autoSetup == null) return false;
            if (this.SelectedPoint == null) return false;
            return true;
        }

        public void OnAddTarget()
        {
            if (!this.OnCanAddTarget()) return;

            // The vector runs from the auto setup's station to the selected point, expressed in
            // that setup's orientation frame.
            var v = BuildTargetCalculationVector(this.SelectedPoint.CurrentCoordinate, this.autoSetup.StationPoint.CurrentCoordinate, this.autoSetup);
            this.OnTargetPickedCompleted(this.SelectedPoint.Name, this.SelectedPoint, v);
        }

        /// <summary>
        /// Shifts an angle by whole turns into the range (-π, π]. For example, 4 rad becomes 4 − 2π
        /// ≈ −2.283, and −π becomes π.
        /// </summary>
        private static double NormAngle(double angle)
        {
            var normedAngle = angle;
            for (; normedAngle > Math.PI; normedAngle -= 2 * Math.PI) ;
            for (; normedAngle <= -Math.PI; normedAngle += 2 * Math.PI) ;
            return normedAngle;
        }

        private Vector BuildTargetCalculationVector(Coordinate point, Coordinate station, Setup setup)
        {
            double x_0 = station.Easting;
            double y_0 = station.Northing;
            double z_0 = station.Height;
            double ho_0 = setup.Orientation;
            System.Diagnostics.Trace.TraceInformation("S2 {0}: x = {1}, y = {2}, z = {3}, o = {4}", string.Empty, x_0, y_0, z_0, ho_0);

            var x_1 = point.Easting;
            var y_1 = point.Northing;
            var z_1 = point.Height;
            System.Diagnostics.Trace.TraceInformation("{0}'S1: x = {1}, y = {2}, z = {3}", string.Empty, x_1, y_1, z_1);

            // transformation from S1 to S2
            var x_2 = Math.Cos(ho_0) * (x_1 - x_0) - Math.Sin(ho_0) * (y_1 - y_0);
            // Rotates the east/north offset by the setup orientation. With orientation 0 the
            // offsets pass through unchanged, so station (0,0) and point (3,4) give x_2 = 3 and
            // y_2 = 4.
            var y_2 = Math.Sin(ho_0) * (x_1 - x_0) + Math.Cos(ho_0) * (y_1 - y_0);

            // calculate relative heigt 
            var z_2 = z_1 + TargetHeight + TargetType.TargetOffset - z_0 - setup.HeightOverPoint;
            System.Diagnostics.Trace.TraceInformation("RelativeTargetHight({0}) = TargetCoordinateHeight({1}) + TargetHeight({2}) + TargetOffset({3}) -  Station2Height({4}) - HeightOverPoint({5})", z_2, z_1, this.TargetHeight, this.TargetType.TargetOffset, z_0, setup.HeightOverPoint);
            System.Diagnostics.Trace.TraceInformation("{0}'S2: x = {1}, y = {2}, z = {3}", string.Empty, x_2, y_2, z_2);
            
            // Slant distance over the rotated offsets: with x_2 = 3, y_2 = 4 and z_2 = 0, r is 5.
            var r = Math.Sqrt(x_2 * x_2 + y_2 * y_2 + z_2 * z_2);

            // Atan2 receives easting first, so azimuth counts from the northing axis toward
            // easting. The example gives az = atan2(3, 4) ≈ 0.6435 rad and el = asin(0/5) = 0.
            var az = NormAngle(Math.Atan2(x_2, y_2));

            var el = NormAngle(Math.Asin(z_2 / r));
            System.Diagnostics.Trace.TraceInformation("{0}'S2: az = {1}, el = {2}, r = {3}", string.Empty, az, el, r);
            // create the vector
            var retVal = Vector.FromAzElDist(az, el, r);
            System.Diagnostics.Trace.TraceInformation("Vector: {0}", retVal);
            return retVal;
        }

        #endregion
    }
}

/*
 * Lets the user step through the stations of a traverse held by the inherited TraverseCalculator,
 * showing one station's setup, its foresight scan and one of its backsight results, and lets
 * instrument and target heights be edited. Selection is a pair of indices: a station index and a
 * backsight index within that station. Reloading a station refreshes the station and foresight
 * values and then always runs the backsight reload, so backsight state follows any station change.
 * The height setters hand the new value to the calculator and then rerun the station reload, so
 * every shown value is read again. The tab-visibility getters also move TabName back to
 * "StationTab" when the tab they guard has nothing to show.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class EditTraverseStationDataVM : TraversePlotVM
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditTraverseStationDataVM(IViewContext context, Guid traverseId, int stationIndex, int backsightIndex)
            : base(context, traverseId)
        {
            // The backsight target view starts on and the delta view off. The setters compare only
            // the stored fields, so no station has to be loaded yet.
            this.ShowBacksightTarget = true;
            this.ShowBacksightDelta = false;

            // The station setter returns early when the value equals the field, which starts at 0.
            // For index 0 the reload would never run, so it is called directly here to load
            // CurrentStation, which almost every getter dereferences.
            this.SelectedStationIndex = stationIndex;
            if (stationIndex == 0)
                OnStationIndexChanged();
            // With backsightIndex 0 this setter returns early, but the station reload above has
            // already loaded backsight 0. With 2 it stores 2 and reloads backsight 2.
            this.SelectedBacksightIndex = backsightIndex;
        }

        public int SelectedBacksightIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectedBacksightIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.selectedBacksightIndex == value)
                    return;
                this.selectedBacksightIndex = value;
                this.OnPropertyChanged("SelectedBacksightIndex");
                // Re-reads the backsight at the new index and raises change events for every
                // backsight-dependent value.
                OnBacksightIndexChanged();
            }
        }

        public int SelectedStationIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.selectedStationIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.selectedStationIndex == value)
                    return;
                this.selectedStationIndex = value;
                // The change event for this property is raised inside OnStationIndexChanged.
                // Unlike OnPrevStation and OnNextStation, this setter leaves the backsight index
                // as it is.
                OnStationIndexChanged();
            }
        }

        public bool ShowBacksightTarget
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This getter has a side effect. When the station has no backsight results, it
                // hides the tab and, if that tab is active, switches TabName to "StationTab" so
                // the view does not stay on an empty tab.
                if (this.CurrentStation.BacksightResults.Any<Backsight>())
                    return this.showBacksightTarget;
                if (this.TabName == "BacksightTargetTab")
                    this.TabName = "StationTab";
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.showBacksightTarget == value)
                    return;
                this.showBacksightTarget = value;
                this.OnPropertyChanged("ShowBacksightTarget");
            }
        }

        public bool ShowBacksightDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.CurrentStation.BacksightResults.Any<Backsight>())
                    return this.showBacksightDelta;
                if (this.TabName == "BacksightDeltaTab")
                    this.TabName = "StationTab";
                return false;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.showBacksightDelta == value)
                    return;
                this.showBacksightDelta = value;
                this.OnPropertyChanged("ShowBacksightDelta");
            }
        }

        /// <summary>
        /// Set only by OnStationIndexChanged. It is read by the station, foresight and backsight
        /// getters and by backsight navigation.
        /// </summary>
        private ITraverseStation CurrentStation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.currentStation;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.currentStation = value;
            }
        }

        public string StationId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The ID comes from Setup.StationPoint, while the coordinates below come from the
                // station's own StationPoint.
                return this.CurrentStation.Setup.StationPoint.Name;
            }
        }

        public double InstrumentHt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.instrumentHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Edits within 1e-6 are ignored. For example, 1.5 followed by 1.5000004 changes
                // nothing, and no recalculation is triggered.
                if (Math.Abs(this.instrumentHeight - value) < 1E-06)
                    return;
                this.instrumentHeight = value;
                // Passes the new height together with the selected station index to the
                // calculator.
                TraverseCalculator.PropagateInstrumentHeightChange(value, this.SelectedStationIndex);
                this.OnPropertyChanged("InstrumentHt");
                // Reloads the station so the displayed values are read again after the change. The
                // reload keeps this height unless the setup's HeightOverPoint differs from it by
                // more than 1e-6.
                this.OnStationIndexChanged();
            }
        }

        public double StationNorthing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.CurrentStation.StationPoint.Northing;
            }
        }

        public double StationEasting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.CurrentStation.StationPoint.Easting;
            }
        }

        public double StationHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.CurrentStation.StationPoint.Height;
            }
        }

        public bool ShowForesightTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Follows the same rule as the backsight tabs: with no foresight scan the tab is
                // hidden, and if it was active the view falls back to "StationTab".
                if (this.foresightScan != null)
                    return true;
                if (this.TabName == "ForesightTab")
                    this.TabName = "StationTab";
                return false;
            }
        }

        public string ForesightId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.foresightScan == null)
                    return string.Empty;
                return this.foresightScan.Name;
            }
        }

        public double ForesightTargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.foresightTargetHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.foresightTargetHeight - value) < 1e-06)
                    return;
                this.foresightTargetHeight = value;
                // Passes null as the backsight index, where the backsight target height passes the
                // selected index. The foresight target is the one changed here.
                TraverseCalculator.PropagateTargetHeightChange(value, this.SelectedStationIndex, (int?)null);
                this.OnPropertyChanged("ForesightTargetHeight");
                this.OnStationIndexChanged();
            }
        }

        public double ForesightNorthing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // With no foresight scan, the numeric foresight getters return 0.0 and the text
                // getters return an empty string.
                if (this.foresightScan == null)
                    return 0.0;
                return this.foresightScan.Center.Northing;
            }
        }

        public double ForesightEasting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.foresightScan == null)
                    return 0.0;
                return this.foresightScan.Center.Easting;
            }
        }

        public double ForesightHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.foresightScan == null)
                    return 0.0;
                return this.foresightScan.Center.Height;
            }
        }

        public string ForesightTargetType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.foresightScan == null)
                    return string.Empty;
                return this.foresightScan.Target.TypeName;
            }
        }

        public double ForesightHzDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.foresightScan == null)
                    return 0.0;
                // The foresight distance is taken from MeasuredCenter, while the backsight
                // distance comes from MeasuredDistance.
                return this.foresightScan.MeasuredCenter.HorizontalDistance;
            }
        }

        public string BacksightId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return string.Empty;
                return this.backsight.Target.Id;
            }
        }

        public double BacksightTargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.backsightTargetHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.backsightTargetHeight - value) < 1e-06)
                    return;
                this.backsightTargetHeight = value;
                // Passes the selected backsight index so that the calculator gets the target of
                // this particular backsight.
                TraverseCalculator.PropagateTargetHeightChange(value, this.SelectedStationIndex, this.SelectedBacksightIndex);
                this.OnPropertyChanged("BacksightTargetHeight");
                this.OnStationIndexChanged();
            }
        }

        public double BacksightNorthing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return 0.0;
                // Backsight coordinates come from MeasuredCenter, while foresight coordinates come
                // from Center.
                return this.backsight.MeasuredCenter.Northing;
            }
        }

        public double BacksightEasting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return 0.0;
                return this.backsight.MeasuredCenter.Easting;
            }
        }

        public double BacksightHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return 0.0;
                return this.backsight.MeasuredCenter.Height;
            }
        }

        public string BacksightTargetType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return string.Empty;
                return this.backsight.Target.TypeName;
            }
        }

        public double BacksightHzDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return 0.0;
                return this.backsight.MeasuredDistance.HorizontalDistance;
            }
        }

        public Vector BacksightDelta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.backsight == null)
                    return null;
                return this.backsight.Delta;
            }
        }

        public double BacksightDeltaNorthing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A missing delta gives NaN rather than 0.0, so no delta can be told apart from a
                // zero delta.
                if (BacksightDelta == null)
                    return Double.NaN;
                return this.BacksightDelta.Northing;
            }
        }

        public double BacksightDeltaEasting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (BacksightDelta == null)
                    return Double.NaN;
                return this.BacksightDelta.Easting;
            }
        }

        public double BacksightDeltaHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (BacksightDelta == null)
                    return Double.NaN;
                return this.BacksightDelta.Height;
            }
        }

        public double BacksightDeltaHzDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (BacksightDelta == null)
                    return Double.NaN;
                return this.BacksightDelta.HorizontalDistance;
            }
        }


        public bool MultipleBacksights
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The count comes from Backsights, while the displayed backsight is looked up in
                // BacksightResults.
                return this.CurrentStation.Backsights.Count > 1;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanPrevStation()
        {
            return this.SelectedStationIndex > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPrevStation()
        {
            if (!OnCanPrevStation())
                return;
            // Writes the fields directly instead of going through the setters, so only one reload
            // runs. Moving back selects the last backsight of the earlier station. For example,
            // NoBacksights 3 gives index 2.
            this.selectedStationIndex--;
            this.selectedBacksightIndex = this.TraverseCalculator.Stations[this.selectedStationIndex].NoBacksights - 1;
            OnStationIndexChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanNextStation()
        {
            // The upper bound comes from TraverseItems, not from Stations. With 4 items, the
            // indices are 0 to 3, and next is allowed up to index 2.
            return this.SelectedStationIndex < this.TraverseItems.Count<StationItem>() - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNextStation()
        {
            if (!OnCanNextStation())
                return;
            this.selectedStationIndex++;
            // Moving forward starts at the first backsight of the new station.
            this.selectedBacksightIndex = 0;
            OnStationIndexChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanPrevBacksight()
        {
            return this.SelectedBacksightIndex > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPrevBacksight()
        {
            if (!OnCanPrevBacksight())
                return;
            // Goes through the property setter, so the backsight reload and its change event run.
            this.SelectedBacksightIndex -= 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanNextBacksight()
        {
            // With 2 backsights, next is allowed only from index 0.
            return this.SelectedBacksightIndex < this.CurrentStation.Backsights.Count<Point>() - 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNextBacksight()
        {
            if (!OnCanNextBacksight())
                return;
            this.SelectedBacksightIndex += 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChangeResultView()
        {
            // Reads through the getters, then flips both flags. It then activates the tab that
            // matches the target flag: "BacksightTargetTab" when the target view is on, otherwise
            // "BacksightDeltaTab".
            this.ShowBacksightTarget = !this.ShowBacksightTarget;
            this.ShowBacksightDelta = !this.ShowBacksightDelta;
            this.TabName = this.ShowBacksightTarget ? "BacksightTargetTab" : "BacksightDeltaTab";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            if (!OnCanCont())
                return;
            // Always allowed. It closes this panel by popping it off the panel stack.
            this.PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanViewTraverseResults()
        {
            // Results can be viewed only for a Closed or Adjusted traverse.
            return this.Traverse.State == TraverseState.Closed || this.Traverse.State == TraverseState.Adjusted;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewTraverseResults()
        {
            if (!OnCanViewTraverseResults())
                return;
            switch (this.Traverse.State)
            {
                case TraverseState.Closed:
                    TraverseResultsVM traverseResultsVM = new TraverseResultsVM(this.Context, this.Traverse.Id);
                    // The pop callback captures the pushed panel, so OnTraverseResultsPopped
                    // receives the instance the user just left.
                    this.PanelStack.Push(traverseResultsVM, new Action(() => { this.OnTraverseResultsPopped(traverseResultsVM); }));
                    break;
                case TraverseState.Adjusted:
                    // An Adjusted traverse shows AdjustmentResultsVM instead, with its flag
                    // argument set to false.
                    AdjustmentResultsVM adjustmentResultsVM = new AdjustmentResultsVM(this.Context, this.Traverse.Id, false);
                    this.PanelStack.Push(adjustmentResultsVM, new Action(() => { this.OnTraverseResultsPopped(adjustmentResultsVM); }));
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStationIndexChanged()
        {
            // Indexes Stations directly with the field. The navigation checks keep the index
            // inside the range of TraverseItems.
            this.CurrentStation = this.TraverseCalculator.Stations[this.selectedStationIndex];
            this.foresightScan = this.CurrentStation.ForesightScan;
            this.foresightTargetHeight = this.foresightScan == null ? 0.0 : this.foresightScan.Target.Height;
            // Adopts the setup's height only when it differs from the cached value by more than
            // 1e-6, which is the same tolerance the InstrumentHt setter uses.
            if (Math.Abs(this.instrumentHeight - this.CurrentStation.Setup.HeightOverPoint) > 1e-06)
                this.instrumentHeight = this.CurrentStation.Setup.HeightOverPoint;
            this.OnPropertyChanged("MultipleBacksights");
            this.OnPropertyChanged("InstrumentHt");
            this.OnPropertyChanged("SelectedStationIndex");
            this.OnPropertyChanged("StationId");
            this.OnPropertyChanged("StationNorthing");
            this.OnPropertyChanged("StationEasting");
            this.OnPropertyChanged("StationHeight");
            this.OnPropertyChanged("ShowForesightTab");
            this.OnPropertyChanged("ForesightId");
            this.OnPropertyChanged("ForesightTargetHeight");
            this.OnPropertyChanged("ForesightNorthing");
            this.OnPropertyChanged("ForesightEasting");
            this.OnPropertyChanged("ForesightHeight");
            this.OnPropertyChanged("ForesightTargetType");
            this.OnPropertyChanged("ForesightHzDistance");
            // Runs last because the backsight lookup reads the CurrentStation just loaded.
            OnBacksightIndexChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBacksightIndexChanged()
        {
            // Is null when the station has no backsight results. Otherwise the result at the
            // selected backsight index is used.
            this.backsight = this.CurrentStation.BacksightResults.Any<Backsight>() ? this.CurrentStation.BacksightResults[this.selectedBacksightIndex] : null;
            this.backsightTargetHeight = this.backsight == null ? 0.0 : this.backsight.Target.Height;
            // Raising these change events makes the view re-read the visibility getters, which can
            // switch TabName.
            this.OnPropertyChanged("ShowBacksightDelta");
            this.OnPropertyChanged("ShowBacksightTarget");
            this.OnPropertyChanged("BacksightId");
            this.OnPropertyChanged("BacksightTargetHeight");
            this.OnPropertyChanged("BacksightNorthing");
            this.OnPropertyChanged("BacksightEasting");
            this.OnPropertyChanged("BacksightHeight");
            this.OnPropertyChanged("BacksightTargetType");
            this.OnPropertyChanged("BacksightHzDistance");
            this.OnPropertyChanged("BacksightDeltaNorthing");
            this.OnPropertyChanged("BacksightDeltaEasting");
            this.OnPropertyChanged("BacksightDeltaHeight");
            this.OnPropertyChanged("BacksightDeltaHzDistance");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnTraverseResultsPopped(TraverseResultsBaseVM vm)
        {
            // When the results panel ends with Continue, the user stays on this panel. Any other
            // action is handled by the base class.
            if (vm.NextAction == TraverseResultAction.Continue)
                return;
            base.OnTraverseResultsPopped(vm);
        }

        /// <summary>
        /// Index into CurrentStation.BacksightResults for the shown backsight.
        /// </summary>
        private int selectedBacksightIndex;

        private int selectedStationIndex;

        private bool showBacksightTarget;

        private bool showBacksightDelta;

        /// <summary>
        /// Local copy of the station setup's height over point. It is edited through InstrumentHt
        /// and refreshed on each station reload.
        /// </summary>
        private double instrumentHeight;

        /// <summary>
        /// Null when the current station has no foresight scan. The foresight getters check for
        /// that.
        /// </summary>
        private TargetScanResult foresightScan;

        private double foresightTargetHeight;

        /// <summary>
        /// The backsight result picked by the last backsight reload, or null when the station has
        /// none.
        /// </summary>
        private Backsight backsight;

        private double backsightTargetHeight;

        private ITraverseStation currentStation;
    }
}

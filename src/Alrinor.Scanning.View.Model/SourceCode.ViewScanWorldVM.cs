/*
 * Backs a screen that lists one setup's stored scan, target and image results, newest first, and
 * lets the user select, view, edit and delete them. The constructor loads results from ScanStore
 * into the observable Data collection. The scan, target, image and combined lists are filtered
 * projections of Data, recomputed on each read. Each selection setter raises change notifications.
 * Choosing a row in the combined list routes through SelectedData to the matching per-type
 * selection. View and edit commands push child view models onto PanelStack, and their close
 * callbacks feed the child's selection or edits back into this model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Data;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Command methods take a string parameter ("Data", "Scan", "Image" or "Target") naming which
    /// current selection they act on.
    /// </summary>
    public class ViewScanWorldVM : ViewModelBase
    {
        /// <summary>
        /// Backing fields for the selection properties below; each setter returns early when the
        /// value is unchanged.
        /// </summary>
        private AllData_Type SelectedAllData_;
        private Result SelectedData_;
        private RangeScanResult SelectedScan_;
        private TargetScanResultListItem SelectedTarget_;
        private IImagingResult SelectedImage_;

        /// <summary>
        /// Throws on a null setup before any store query runs, so Setup is never null afterwards.
        /// </summary>
        public ViewScanWorldVM(IViewContext context, Setup setup) : base(context)
        {
            if (setup == null)
            {
                throw new ArgumentNullException("setup");
            }
            Setup = setup;
            SetupData(setup);
        }

        /// <summary>
        /// Rebuilds Data from the store and resets every selection; it also runs after target
        /// edits, not just at construction. If the store returns null, Data and the selections keep
        /// their current values.
        /// </summary>
        private void SetupData(Setup setup)
        {
            IEnumerable<Result> queryResult = ScanStore.GetResults(setup);
            if (queryResult == null)
            {
                return;
            }
            // Image results are always kept, while range and target scans are kept only if at
            // least one line was scanned; the rest are sorted by End, newest first.
            queryResult = queryResult.Where((Result result) => (result is IImagingResult || ((result is RangeScanResult && ((RangeScanResult)result).NumScannedLines > 0) || (result is TargetScanResult && ((TargetScanResult)result).NumScannedLines > 0)))).OrderByDescending((Result x) => x.End);
            Data = new ObservableCollection<Result>(queryResult);
            // The derived lists compute from Data on each read, so replacing Data requires
            // announcing all of them for bindings to re-query.
            foreach (string list in new[] { "Data", "AllData", "Scans", "ScansRef", "Targets", "TargetList", "Images" })
            {
                this.OnPropertyChanged(list);
            }
            // Setting SelectedData also pushes into the per-type selection, but the three lines
            // after it then overwrite each one with the first item of its own list.
            SelectedData = Data.FirstOrDefault();
            SelectedScan = Scans.FirstOrDefault();
            SelectedTarget = Targets.FirstOrDefault();
            SelectedImage = Images.FirstOrDefault();
        }

        public Setup Setup { get; private set; }

        /// <summary>
        /// Yields one display row per result in Data order; later type checks override earlier
        /// ones, and a result matching none keeps the untranslated label "Unknown".
        /// </summary>
        public IEnumerable<AllData_Type> AllData 
        {
            get 
            {
                foreach (Result result in Data)
                {
                    string type = "Unknown";
                    if (result is RangeScanResult)
                    {
                        type = StringTable.Translate("Scan");
                    }
                    if (result is TargetScanResult)
                    {
                        type = StringTable.Translate("Target");
                    }
                    if (result is IImagingResult)
                    {
                        type = StringTable.Translate("Image");
                    }
                    yield return new AllData_Type(result.Name, type, result);
                }
            }
        }

        /// <summary>
        /// Wraps each range scan in a ScansRefector whose RInfo and QInfo text is computed from the
        /// store when read.
        /// </summary>
        public IEnumerable<ScansRefector> ScansRef
        {
            get {
                return Data.OfType<RangeScanResult>().Select((x) => new ScansRefector(this, x));
            }
        }

        public ObservableCollection<Result> Data { get; private set; }
        public IEnumerable<RangeScanResult> Scans { get { return Data.OfType<RangeScanResult>(); } }
        /// <summary>
        /// Builds a new view over a snapshot of Targets on every read, so it does not follow later
        /// changes to Data.
        /// </summary>
        public ListCollectionView TargetList { get { return new ListCollectionView(Targets.ToList()); } }
        /// <summary>
        /// Creates fresh TargetScanResultListItem wrappers on every enumeration, each built with
        /// the current Configuration.
        /// </summary>
        public IEnumerable<TargetScanResultListItem> Targets { get { return Data.OfType<TargetScanResult>().Select((x) => new TargetScanResultListItem(Configuration, x)); } }
        public IEnumerable<IImagingResult> Images { get { return Data.OfType<IImagingResult>(); } }

        public AllData_Type SelectedAllData
        {
            get
            {
                return this.SelectedAllData_;
            }
            set
            {
                if (this.SelectedAllData_ == value)
                {
                    return;
                }
                this.SelectedAllData_ = value;
                this.OnPropertyChanged("SelectedAllData");
                // Routes the chosen row's result through SelectedData, so the per-type selection
                // follows; a null row clears SelectedData.
                this.SelectedData = value != null ? value.Result : null;
            }
        }

        public Result SelectedData
        {
            get
            {
                return this.SelectedData_;
            }
            // Only the per-type selection matching the new value's type is updated; setting null
            // leaves SelectedScan, SelectedTarget and SelectedImage as they were.
            set
            {
                if (this.SelectedData_ == value)
                {
                    return;
                }
                this.SelectedData_ = value;
                this.OnPropertyChanged("SelectedData");
                if (this.SelectedData is RangeScanResult)
                {
                    this.SelectedScan = (RangeScanResult)this.SelectedData;
                }
                if (this.SelectedData is TargetScanResult)
                {
                    // Target selections are list-item wrappers, so a new wrapper is built around
                    // the raw result.
                    this.SelectedTarget = new TargetScanResultListItem(Configuration, (TargetScanResult)this.SelectedData);
                }
                // Only an ImageScanResult updates SelectedImage here, although the Images list
                // contains any IImagingResult.
                if (this.SelectedData is ImageScanResult)
                {
                    this.SelectedImage = (ImageScanResult)this.SelectedData;
                }
            }
        }

        public ScansRefector SelectedScanRef
        {
            get 
            {
                // Returns a new wrapper on every read, even when SelectedScan is null.
                return new ScansRefector(this, this.SelectedScan);
            }
            set {
                this.SelectedScan = value != null ? value.Result : null;
            }
        }

        public RangeScanResult SelectedScan
        {
            get
            {
                return this.SelectedScan_;
            }
            set
            {
                if (this.SelectedScan_ == value)
                {
                    return;
                }
                this.SelectedScan_ = value;
                this.OnPropertyChanged("SelectedScan");
                // SelectedScanRef is derived from SelectedScan, so its binding must be told to
                // re-read it too.
                this.OnPropertyChanged("SelectedScanRef");
            }
        }

        public TargetScanResultListItem SelectedTarget
        {
            get
            {
                return this.SelectedTarget_;
            }
            set
            {
                if (this.SelectedTarget_ == value)
                {
                    return;
                }
                this.SelectedTarget_ = value;
                this.OnPropertyChanged("SelectedTarget");
            }
        }

        public IImagingResult SelectedImage
        {
            get
            {
                return this.SelectedImage_;
            }
            set
            {
                if (this.SelectedImage_ == value)
                {
                    return;
                }
                this.SelectedImage_ = value;
                this.OnPropertyChanged("SelectedImage");
            }
        }

        /// <summary>
        /// Maps a command parameter to the current selection of that kind; an unknown parameter, or
        /// "Target" with no selected target, yields null. "Image" yields null if the selected image
        /// is not a Result.
        /// </summary>
        private Result GetResultByName(string parameter)
        {
            switch (parameter)
            {
                case "Data":
                    return this.SelectedData;
                case "Scan":
                    return this.SelectedScan;
                case "Image":
                    return this.SelectedImage as Result;
                case "Target":
                    if (this.SelectedTarget != null)
                    {
                        return this.SelectedTarget.Value;
                    }
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the scanner's feature table has no quality or sensitivity slider;
        /// otherwise it returns the translated "Sensitivity" or "Quality" label.
        /// </summary>
        public string QualityHeader
        {
            get {
                var featureTable = FeatureTableHelper.Get(this.Environment.ScannerType);
                if (!featureTable.HasQualityOrSensitivitySlider)
                {
                    return null;
                }
                return StringTable.Translate(featureTable.HasSensitivity ? "Sensitivity" : "Quality");
            }
        }
        
        /// <summary>
        /// Builds a confirmation question, naming the target Id for targets or the result Name
        /// otherwise, and deletes only if the user answers yes.
        /// </summary>
        public void OnDeleteResult(string parameter)
        {
            if (!this.OnCanDeleteResult(parameter))
            {
                return;
            }
            Result resultByName = this.GetResultByName(parameter);
            if (resultByName == null)
            {
                return;
            }
            string question = null;
            if (resultByName is TargetScanResult)
            {
                question = string.Format(StringTable.Translate("Do you really want to delete the target {0}?"), ((TargetScanResult)resultByName).Target.Id);
            }
            else
            {
                question = string.Format(StringTable.Translate("Do you really want to delete {0}?"), resultByName.Name);
            }
            if (question == null)
            {
                return;
            }
            this.MessageBoxYesNo(
                "Confirmation",
                question,
                () => DeleteResult(resultByName),
               null);
        }

        /// <summary>
        /// Removes the result from the persistent store first, then from Data, and clears any
        /// selection that still points at it.
        /// </summary>
        public void DeleteResult(Result result)
        {
            ScanStore.DeleteResult(result);
            this.Data.Remove(result);
            if (this.SelectedData == result)
            {
                this.SelectedData = null;
            }
            if (result is RangeScanResult)
            {
                this.Data.Remove(result);
                // Data changed, but the derived per-type lists are not observable collections, so
                // their bindings are notified by name.
                this.OnPropertyChanged("Scans");
                this.OnPropertyChanged("ScansRef");
                if (this.SelectedScan == result)
                {
                    this.SelectedScan = null;
                }
            }
            if (result is TargetScanResult)
            {
                this.Data.Remove(result);
                this.OnPropertyChanged("Targets");
                if (this.SelectedTarget != null && this.SelectedTarget.Value == result)
                {
                    this.SelectedTarget = null;
                }
            }
            if (result is ImageScanResult)
            {
                this.Data.Remove(result);
                this.OnPropertyChanged("Images");
                if (this.SelectedImage == result)
                {
                    this.SelectedImage = null;
                }
            }

        }

        /// <summary>
        /// A command can delete whenever its parameter resolves to a current selection.
        /// </summary>
        public bool OnCanDeleteResult(string parameter)
        {
            return this.GetResultByName(parameter) != null;
        }

        /// <summary>
        /// Opens the viewer that matches the result's type; range and target viewers are skipped if
        /// they end up with no results.
        /// </summary>
        public void OnViewData(string parameter)
        {
            if (!this.OnCanViewData(parameter))
            {
                return;
            }
            Result resultByName = this.GetResultByName(parameter);
            if (resultByName is RangeScanResult)
            {
                // The viewer receives every scan in Data plus the one to start on; its error text
                // display is switched on.
                ScanViewerVM item = new ScanViewerVM(this.Context, this.Scans, (RangeScanResult)resultByName, new ViewerSettings { DisplayErrorText = true });
                if (item.Results.Count == 0)
                {
                    return;
                }
                // When the viewer closes, whatever result it last showed becomes SelectedData
                // here, which then updates the per-type selections.
                this.PanelStack.Push(item, () => this.SelectedData = item.SelectedResult);
            }
            if (resultByName is TargetScanResult)
            {
                // Target viewers get the unwrapped TargetScanResults rather than the list-item
                // wrappers.
                TargetViewerVM targetViewer = new TargetViewerVM(this.Context,  this.Targets.Select(x => x.Value), (TargetScanResult)resultByName);
                if (targetViewer.Results.Count == 0)
                {
                    return;
                }
                this.PanelStack.Push(targetViewer, () => this.SelectedData = targetViewer.SelectedResult);
            }
            if (resultByName is IImagingResult)
            {
                // Image viewing uses the store directly and passes no close callback, so selection
                // is unchanged afterwards.
                this.PanelStack.Push(new ImageViewerVM(this.Context, (IImagingResult)resultByName, ScanStore), null);
            }
        }

        public bool OnCanViewData(string parameter)
        {
            return this.GetResultByName(parameter) != null;
        }

        /// <summary>
        /// Checks OnCanEditTarget, whose condition (a selected target) is the same as
        /// OnCanViewTargetInfo.
        /// </summary>
        public void OnViewTargetInfo()
        {
            if (!this.OnCanEditTarget())
            {
                return;
            }
            TargetInfoViewerVM content = new TargetInfoViewerVM(this.Context, this.Setup, this.Targets, this.SelectedTarget);
            this.PanelStack.Push(content, null);
        }

        public bool OnCanViewTargetInfo()
        {
            return this.SelectedTarget != null;
        }

        /// <summary>
        /// Opens the target editor on all targets, starting at the selected one; its edits are
        /// applied only when the panel closes.
        /// </summary>
        public void OnEditTarget()
        {
            if (!this.OnCanEditTarget())
            {
                return;
            }
            EditTargetResultVM item = new EditTargetResultVM(this.Context, this.Targets.Select(x => x.Value), this.SelectedTarget.Value, false);
            this.PanelStack.Push(item, () => this.ApplyChanges(item));
        }

        public bool OnCanEditTarget()
        {
            return this.SelectedTarget != null;
        }

        /// <summary>
        /// Writes changed target results and renamed points to the store, then reloads everything
        /// via SetupData. That reload resets the target selection to the first target, so the next
        /// line restores it by Id and falls back to null if no target has that Id.
        /// </summary>
        private void ApplyChanges(EditTargetResultVM viewModel)
        {
            foreach (TargetScanResult result in viewModel.ChangedResults)
            {
                ScanStore.Update(result);
            }
            foreach (Point point in viewModel.ChangedPoints)
            {
                // Point renames are applied within the current project using the point's Id.
                ScanStore.ChangePointName(this.CurrentProject.Id, point.Id, point.Name);
            }
            SetupData(Setup);
            this.SelectedTarget = this.Targets.FirstOrDefault((x) => x.Value.Id == viewModel.SelectedItem.Id);            
        }

        public void OnViewTargetDistances()
        {
            if (!this.OnCanViewTargetDistances())
            {
                return;
            }
            // The selected target is optional here; null is passed when none is selected.
            this.PanelStack.Push(new TargetDistanceVM(this.Context,this.Targets.Select(x=>x.Value), this.SelectedTarget != null ? this.SelectedTarget.Value : null), null);
        }

        /// <summary>
        /// Distances need at least two usable targets, meaning State Success and
        /// TargetScanResultState 0. For example, three targets with only two usable gives a count
        /// of 2, so the command is enabled; with one usable it is disabled.
        /// </summary>
        public bool OnCanViewTargetDistances()
        {
            return this.Targets.Count((x) => (x.Value.State == ResultState.Success && x.Value.TargetScanResultState == 0)) > 1;
        }

        /// <summary>
        /// Row type for the combined list: display name, translated type label and the underlying
        /// result, which SelectedAllData hands back to SelectedData.
        /// </summary>
        public class AllData_Type
        {
            public AllData_Type(string name, string type, Result result)
            {
                this.Name = name;
                this.Type = type;
                this.Result = result;
            }

            public Result Result { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
        }

        /// <summary>
        /// Display wrapper for one range scan in the scan list; it holds the parent view model to
        /// reach the store, configuration and scanner type.
        /// </summary>
        public class ScansRefector
        {
            private readonly ViewScanWorldVM parent;
            public readonly RangeScanResult Result;

            public ScansRefector(ViewScanWorldVM viewScanWorldVM, RangeScanResult result)
            {
                this.parent = viewScanWorldVM;
                this.Result = result;
            }

            public string NoOfPoints
            {
                get
                {
                    return this.Result.NoOfPoints;
                }
            }

            public string Name
            {
                get
                {
                    return this.Result.Name;
                }
            }

            public string RInfo
            {
                get
                {
                    return this.ResolutionInfo;
                }
            }

            public string QInfo
            {
                get
                {
                    return this.QualitiyInfo;
                }
            }

            /// <summary>
            /// Each read looks up the scan's activity in the store and casts it to RangeScan, then
            /// formats its azimuth resolution at its distance in the configured unit.
            /// </summary>
            private string ResolutionInfo 
            {
                get 
                {
                    RangeScan scan = (RangeScan)parent.Environment.ScanStore.GetActivity(this.Result.ProjectId, this.Result.ActivityId);
                    return ScanSettingsTransformation.ResolutionAtDistanceInfoString(parent.Configuration.DistanceUnit, scan.AzResolution, scan.Distance);                    
                }
            }

            /// <summary>
            /// Derives a quality index by projecting the scan's angular resolution, taken from
            /// AzResolution at Distance, to a 10 m distance. The step at 10 m, the stored quality
            /// and the scan mode then go to the quality calculator for this scanner type.
            /// </summary>
            private string QualitiyInfo
            {
                get
                {
                    RangeScan scan = (RangeScan)parent.Environment.ScanStore.GetActivity(this.Result.ProjectId, this.Result.ActivityId);
                    var quality = this.Result.Quality;
                    var resolution = new AngularResolution(Distance.FromMeters(scan.AzResolution), Distance.FromMeters(scan.Distance));
                    var projectedRes = resolution.ReprojectDistance(Distance.FromMeters(10.0));
                    var scannerType = parent.Environment.ScannerType;
                    int quallityIndex = QualityCalulationsFactory.Create(scannerType).GetQualityIndex(quality, projectedRes.DistanceStep.Meters, scan.RangeScanMode);
                    var featuretable = FeatureTableHelper.Get(scannerType);
                    // On sensitivity scanners, indices 0 and 1 get translated names from
                    // ValuesNames. Every other case falls through to a 1-based number, so index 0
                    // on a non-sensitivity scanner shows "1" and index 2 shows "3".
                    if (featuretable.HasSensitivity)
                    {
                        switch (quallityIndex)
                        {
                            case 0:
                            case 1:
                                return StringTable.Translate(ValuesNames[quallityIndex]);
                        }
                    }
                    return string.Format("{0}", quallityIndex + 1);
                }
            }

            /// <summary>
            /// Indexed directly by quality index, so it covers only indices 0 and 1, which the
            /// switch above guards.
            /// </summary>
            static readonly string[] ValuesNames = new[]{ "Normal@Sensitivity", "High@Sensitivity" };
        }
    }
}

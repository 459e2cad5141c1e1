/*
 * Drives an editing panel for the target ID and target height of a list of target scan results,
 * and shows face I/face II centers, distances and their differences for the selected result. Edits
 * are written straight onto the selected TargetScanResult and, when a target is renamed, onto its
 * matching project point. The constructor snapshots every result's height and ID, and
 * refPointsSorted keeps each point under the name it had at load, so a key that no longer equals
 * its point's Name marks a rename. OnSelectedItemChanged loads the edit fields and revalidates,
 * the TargetName setter validates through IsValidTargetName before applying anything, and
 * isValidTargetId gates save, next and previous. When the panel is popped without OnSave,
 * OnPopPanel compares the data with the snapshots and, after a Yes answer, restores heights, IDs
 * and point names before popping.
 */
using Alrinor.Scanning.Data;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;

namespace Alrinor.Scanning.View.Model
{
    // Not Exported
    public class EditTargetResultVM : CollectionViewModelBase<TargetScanResult>
    {
        /// <summary>
        /// Set in the constructor and false only for a CaA setup result whose setup method is
        /// KnownBacksight; it is ANDed into CanEditTargetId.
        /// </summary>
        private bool checkTargetId;
        /// <summary>
        /// Height of each result at construction; OnPopPanel compares against it to detect height
        /// edits and writes it back on discard.
        /// </summary>
        private Dictionary<TargetScanResult, double> unchangedHeights;
        /// <summary>
        /// Target ID of each result at construction; used only to restore IDs on discard, not to
        /// detect changes.
        /// </summary>
        private Dictionary<TargetScanResult, string> unchangedTargetIds;
        /// <summary>
        /// Set by OnSave; when true, OnPopPanel lets the panel close without asking and without
        /// rolling anything back.
        /// </summary>
        public bool ChangesSaved;
        /// <summary>
        /// Project points keyed by the Name each had when loaded. A rename changes only the point's
        /// Name, never its key, so a key that differs from its Name marks a renamed point, and the
        /// key is the value restored on discard. SortedList.Add throws on a duplicate name.
        /// </summary>
        private SortedList<string, Data.Point> refPointsSorted;
        /// <summary>
        /// Edit-field copy of the selected result's ID; it may hold a rejected name while
        /// isValidTargetId is false.
        /// </summary>
        private string project_target_id;
        /// <summary>
        /// Result of the last IsValidTargetName check; false blocks OnCanSave, OnCanNext and
        /// OnCanPrev and sets the status text.
        /// </summary>
        private bool isValidTargetId;
        private double target_height;
        /// <summary>
        /// Chooses which rules CanEditTargetHeight and the constructor's ID flags apply.
        /// </summary>
        private readonly bool isCaASetupResult;
        /// <summary>
        /// Project point whose current Name equals the selected result's target ID, or null when
        /// none does; it is renamed together with the target ID.
        /// </summary>
        private Data.Point selected_project_target_point;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditTargetResultVM(IViewContext context, IEnumerable<TargetScanResult> results, TargetScanResult selectedResult, bool isCaASetupResult)
            : base(context)
        {
            this.isCaASetupResult = isCaASetupResult;
            this.ChangedResults = new List<TargetScanResult>();

            // Materialized once so that Init and both snapshots below enumerate the same result
            // objects.
            TargetScanResult[] results_ = results as TargetScanResult[] ?? results.ToArray();

            // Only the selected result's project is read; its points serve as the reference list
            // for every result shown.
            var points = ScanStore.GetPoints(selectedResult.ProjectId);
            this.refPointsSorted = new SortedList<string, Data.Point>();
            foreach (var point in points)
            {
                this.refPointsSorted.Add(point.Name, point);
            }
            // refPointsSorted and ChangedResults already exist at this point, and
            // OnSelectedItemChanged and IsValidTargetName read both. Setup is looked up from
            // SelectedItem, so that lookup has to follow Init.
            Init(results_, selectedResult);
            this.Setup = ScanStore.GetSetup(this.SelectedItem.ProjectId, this.SelectedItem.SetupId);
            // Snapshots are taken from the objects before any edit; ToDictionary throws if the
            // same result object appears twice.
            this.unchangedHeights = results_.ToDictionary(e => e, e => e.Target.Height);
            this.unchangedTargetIds = results_.ToDictionary(e => e, e => e.Target.Id);

            // For CaA setup results, a new ID can be entered only for AutoSetup, and IDs cannot be
            // edited at all for KnownBacksight; other results allow both.
            if (isCaASetupResult)
            {
                this.CanEnterNewTargetId = this.Setup.Method == SetupMethod.AutoSetup;
                this.checkTargetId = this.Setup.Method != SetupMethod.KnownBacksight;
            }
            else
            {
                this.CanEnterNewTargetId = true;
                this.checkTargetId = true;
            }
        }

        public bool CanEnterNewTargetId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// ID editing needs everything that height editing needs, plus checkTargetId. For example,
        /// a non-frozen CaA result from a KnownBacksight setup allows height edits but not ID
        /// edits.
        /// </summary>
        public bool CanEditTargetId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.SelectedItem == null)
                    return false;

                return this.CanEditTargetHeight && this.checkTargetId;
            }
        }

        /// <summary>
        /// CaA results are editable unless frozen. Other results are editable only when their
        /// target matches a project point that is not used for the setup calculation, so with no
        /// matching point neither the height nor the ID can be edited.
        /// </summary>
        public bool CanEditTargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.isCaASetupResult)
                    return !this.SelectedItem.Freezed;
                else
                    return this.selected_project_target_point != null && !this.selected_project_target_point.IsUsedForSetupCalculation;
            }
        }

        /// <summary>
        /// Starts as the constructor's empty list and is filled only by OnPopPanel with results
        /// whose height differs from the snapshot; IsValidTargetName reads it.
        /// </summary>
        public List<TargetScanResult> ChangedResults { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Null until OnPopPanel first runs; it then holds the points whose Name differs from their
        /// key.
        /// </summary>
        public List<Data.Point> ChangedPoints { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // detect Heights
            IEnumerable<TargetScanResult> changedHeightTargetResults = this.unchangedHeights.Where(e => e.Key.Target.Height != e.Value).Select(e => e.Key);
            // A point counts as changed when its current Name no longer equals the name it was
            // keyed under at load.
            IEnumerable<Data.Point> changedRefPoints = this.refPointsSorted.Where(e => e.Key != e.Value.Name).Select(e => e.Value);

            this.ChangedResults = changedHeightTargetResults.Distinct().ToList();
            this.ChangedPoints = changedRefPoints.Distinct().ToList();

            // When nothing changed or OnSave already ran, this returns with refusePopping
            // untouched, so the panel closes and the edits stay on the objects.
            if ((this.ChangedResults.Count == 0 && this.ChangedPoints.Count == 0) || this.ChangesSaved)
                return;

            // Yes restores every result's height (recomputed with Setup), only the IDs that
            // differ, and every point name from its key. It then clears both lists so they no
            // longer report changes, and pops the panel itself.
            MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?",
                () =>
                {
                    foreach (var change in unchangedHeights)
                    {
                        change.Key.ChangeTargetHeight(this.Setup, change.Value);
                    }

                    foreach (var change in unchangedTargetIds)
                    {
                        if (change.Key.Target.Id != change.Value)
                            change.Key.ChangeTargetId(change.Value);
                    }

                    foreach (var kv in refPointsSorted)
                    {
                        kv.Value.Name = kv.Key;
                    }
                    ChangedResults.Clear();
                    ChangedPoints.Clear();

                    PanelStack.Pop();
                });
            // Popping is refused here in either case; the panel closes only through PanelStack.Pop
            // in the Yes callback.
            refusePopping = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnSelectedItemChanged()
        {
            if (this.SelectedItem == null)
                return;

            // Reload the edit fields from the newly selected result.
            this.project_target_id = this.SelectedItem.Target.Id;
            this.target_height = this.SelectedItem.Target.Height;

            // Matched by current Name, not by key, so a point renamed earlier is still found under
            // its new name.
            this.selected_project_target_point = refPointsSorted.Values.FirstOrDefault(e => e.Name == this.project_target_id);

            // The stored ID of the new selection can still fail if another point's key or name
            // equals it.
            this.isValidTargetId = IsValidTargetName(project_target_id);

            // Every bound property that depends on the selected result is refreshed.
            OnPropertyChanged("TargetName");
            OnPropertyChanged("TargetHeight");
            OnPropertyChanged("CanEditTargetId");
            OnPropertyChanged("CanEditTargetHeight");
            OnPropertyChanged("Center");
            OnPropertyChanged("CenterFaceI");
            OnPropertyChanged("CenterFaceII");
            OnPropertyChanged("Distance");
            OnPropertyChanged("DistanceFaceI");
            OnPropertyChanged("DistanceFaceII");
            OnPropertyChanged("Delta");
            OnPropertyChanged("DeltaNorthing");
            OnPropertyChanged("DeltaEasting");
            OnPropertyChanged("DeltaHeight");
            OnPropertyChanged("DeltaDistance");
            OnPropertyChanged("PointNames");

            base.OnSelectedItemChanged();
        }

        public Data.Setup Setup { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        /// <summary>
        /// Yields the keys, which are the point names as loaded, in SortedList order; renames made
        /// in this panel do not appear here.
        /// </summary>
        public IEnumerable<string> PointNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                foreach (string pointName in this.refPointsSorted.Keys)
                    yield return pointName;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateView()
        {
            // The status text mirrors the last validation result.
            if (!this.isValidTargetId)
                StatusText = StringTable.Translate("Target ID already exists in result list@StatusBar");
            else
                StatusText = "";

            base.UpdateView();
        }

        /// <summary>
        /// Checks run in a fixed order: project points first, then the selected result's own ID,
        /// then the other results. A point other than the selected one blocks the name if its
        /// load-time key equals pointName or its current Name equals project_target_id. The
        /// TargetName setter validates before calling ChangeTargetId, so the selected item still
        /// carries its old ID. With results T1 (selected) and T2 and no point named T2, entering T2
        /// passes the point check but fails at the Items check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsValidTargetName(string pointName)
        {
            // This is null only before the constructor fills it, and then no check is possible.
            if (this.refPointsSorted == null)
                return true;

            // not allowed if name exists in list of project target points
            if (refPointsSorted.Any(e => (this.selected_project_target_point == null || e.Value.Id != this.selected_project_target_point.Id) && (e.Key == pointName || e.Value.Name == this.project_target_id)))
                return false;

            // is ok if element is currently selected
            if (SelectedItem != null && SelectedItem.Target.Id == pointName)
                return true;

            // not allowed if name point is already in predefined change list
            if (this.ChangedResults.Any(e => e.Target.Id == pointName))
                return false;

            // not allowed if point name exists twice in generated result list
            var sameNameResults = this.Items.Where(e => !this.ChangedResults.Contains(e));
            // Any other result already using the name rejects it. The selected result cannot match
            // here, because a selected ID equal to pointName was already accepted above.
            if (sameNameResults.Any(e => e.Target.Id == pointName))
                return false;

            return true;
        }

        public string TargetName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.project_target_id;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.project_target_id == value)
                    return;

                this.project_target_id = value;
                OnPropertyChanged("TargetName");
                // Validated before the result is touched, so a rejected name stays only in the
                // edit field and the result and point keep their old ID.
                this.isValidTargetId = IsValidTargetName(project_target_id);

                if (this.isValidTargetId)
                {
                    // The result ID and the matching project point's name change together; the
                    // point rename is what OnPopPanel detects and undoes.
                    this.SelectedItem.ChangeTargetId(this.project_target_id);
                    SetProjectTargetPointName(this.project_target_id);

                    StatusText = string.Empty;
                }
                else
                {
                    StatusText = StringTable.Translate("Target ID already exists in result list@StatusBar");
                }
            }
        }

        /// <summary>
        /// The parameter shadows the field of the same name. Without a matching project point, only
        /// the result's ID changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetProjectTargetPointName(string project_target_id)
        {
            if (this.isValidTargetId == false)
                return;

            if (this.selected_project_target_point != null)
            {
                this.selected_project_target_point.Name = project_target_id;
                OnPropertyChanged("PointNames");
            }
        }

        public double TargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.target_height;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.target_height == value)
                    return;

                this.target_height = value;
                OnPropertyChanged("TargetHeight");
                // The height is applied to the result at once and recomputed with Setup, so every
                // center, distance and delta derived from it is raised afterwards.
                this.SelectedItem.ChangeTargetHeight(this.Setup, this.target_height);
                OnPropertyChanged("Center");
                OnPropertyChanged("CenterFaceI");
                OnPropertyChanged("CenterFaceII");
                OnPropertyChanged("Distance");
                OnPropertyChanged("DistanceFaceI");
                OnPropertyChanged("DistanceFaceII");
                OnPropertyChanged("Delta");
                OnPropertyChanged("DeltaNorthing");
                OnPropertyChanged("DeltaEasting");
                OnPropertyChanged("DeltaHeight");
                OnPropertyChanged("DeltaDistance");
            }
        }

        public Coordinate Center
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SelectedItem.Center;
            }
        }

        public Coordinate CenterFaceI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SelectedItem.CenterFaceI;
            }
        }

        public Coordinate CenterFaceII
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SelectedItem.CenterFaceII;
            }
        }

        /// <summary>
        /// Returns 0 when the result has no measured center; otherwise it returns the length of the
        /// vector that GetVectorToTargetGround builds for that center in this setup.
        /// </summary>
        public double Distance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedItem.MeasuredCenter == null)
                    return 0;

                return SelectedItem.GetVectorToTargetGround(this.Setup, SelectedItem.MeasuredCenter, true, false).Distance;
            }
        }

        public double DistanceFaceI
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedItem.MeasuredCenterFaceI == null)
                    return 0;

                return SelectedItem.GetVectorToTargetGround(this.Setup, SelectedItem.MeasuredCenterFaceI, true, false).Distance;
            }
        }

        /// <summary>
        /// Same as Distance, but for the face II measurement.
        /// </summary>
        public double DistanceFaceII
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (SelectedItem.MeasuredCenterFaceII == null)
                    return 0;

                return SelectedItem.GetVectorToTargetGround(this.Setup, SelectedItem.MeasuredCenterFaceII, true, false).Distance;
            }
        }

        public Vector Delta
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (CenterFaceI != null && CenterFaceII != null)
                    return CenterFaceI - CenterFaceII;
                else
                    return Vector.FromXYZ(0, 0, 0);
            }
        }

        /// <summary>
        /// Each component below comes from CenterFaceI minus CenterFaceII and is 0 if either face
        /// is missing.
        /// </summary>
        public double DeltaNorthing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (CenterFaceI == null || CenterFaceII == null)
                    return 0;
                else
                    return (CenterFaceI - CenterFaceII).Northing;
            }
        }

        public double DeltaEasting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (CenterFaceI == null || CenterFaceII == null)
                    return 0;
                else
                    return (CenterFaceI - CenterFaceII).Easting;
            }
        }

        public double DeltaHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (CenterFaceI == null || CenterFaceII == null)
                    return 0;
                else
                    return (CenterFaceI - CenterFaceII).Height;
            }
        }

        public double DeltaDistance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.DistanceFaceI - this.DistanceFaceII;
            }
        }

        /// <summary>
        /// Marks the edits as kept before popping, so OnPopPanel skips its discard prompt and
        /// rollback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSave()
        {
            if (OnCanSave() == false)
                return;

            this.ChangesSaved = true;
            PanelStack.Pop();
        }

        /// <summary>
        /// Saving depends only on the target ID being valid; height edits are never rejected here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSave()
        {
            if (!this.isValidTargetId)
                return false;

            return true;
        }
        
        /// <summary>
        /// Moving to another result is blocked while the edited ID is invalid, so a rejected name
        /// cannot be left behind.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanNext()
        {
            if (!this.isValidTargetId)
                return false;

            return base.OnCanNext();
        }
        
        /// <summary>
        /// Same rule as OnCanNext, for moving back.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanPrev()
        {
            if (!this.isValidTargetId)
                return false;
            
            return base.OnCanPrev();
        }
    }
}

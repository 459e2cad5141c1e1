/*
 * Shows the matches from an external camera field orientation as ShowList rows, sorted by target
 * and then by image, and lets the user toggle which matches feed a recalculation. The selection is
 * kept as a string key built from target index and fisheye image index, not as a row object, so it
 * survives each rebuild of Results. Toggling a row's weight starts an asynchronous recalculation
 * through ScanControl, and ReCalculateFinished rebuilds the rows and restores the key. Save, Add
 * and ReDo set ReturnState and pop the panel. ImgRator steps through thumbnails in the image
 * viewer and hands the last viewed key back when the viewer's callback runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using System.Collections.ObjectModel;
using System.IO;

namespace Alrinor.Scanning.View.Model
{
    public class CamOriResultsVM : ViewModelBase
    {
        /// <summary>
        /// ReturnState starts as NoDefined; Pop sets Save, Add or ReDo, and the confirmation dialog
        /// in OnPopPanel sets Cancel.
        /// </summary>
        public enum RetVal { NoDefined, Cancel, Save, Add, ReDo, ParamError }
        public RetVal ReturnState;

        /// <summary>
        /// tmpResults is the list passed to the next recalculation; it is set to null while one
        /// runs and is reassigned from results in ReCalculateFinished.
        /// </summary>
        IList<ExtCamFieldOrientMatchWithThumbnail> tmpResults;
        IList<ExtCamFieldOrientMatchWithThumbnail> results;
        private readonly VCamera ExtCamOrient;
        private string oldSelctId;
        /// <summary>
        /// Indexed by the zero-based Match.TargetIndex of each match.
        /// </summary>
        private readonly IList<ExtCamOrientMeasurement> tgtScnRslts;
        /// <summary>
        /// Key of the selected row, in the form produced by ShowList.SelctId; null means no
        /// selection.
        /// </summary>
        private string SelectedID;
        private ImgRator imgRator;

        #region ReturnOrientation
        public VCamera ReturnOrientation { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// If any argument or its Matches is null, nothing is assigned: Results stays null,
        /// SelectedResult reads null and ReturnState keeps its default, NoDefined.
        /// </summary>
        public CamOriResultsVM(IViewContext context, ExtCamFieldOrientCalculationResult fieldOrientCalcResult, IEnumerable<ExtCamOrientMeasurement> targetScanResult)
            : base(context)
        {
            if ((fieldOrientCalcResult != null) && (fieldOrientCalcResult.Matches != null) && (targetScanResult != null))
            {
                // An existing list is reused; any other sequence is copied into an array so it can
                // be indexed by target.
                tgtScnRslts = (targetScanResult as IList<ExtCamOrientMeasurement>) ?? targetScanResult.ToArray();
                tmpResults = (fieldOrientCalcResult.Matches as IList<ExtCamFieldOrientMatchWithThumbnail>) ?? fieldOrientCalcResult.Matches.ToArray();
                results = tmpResults;
                ExtCamOrient = fieldOrientCalcResult.Orientation;
                // Rows are ordered by the one-based TargetIndex and then by ImageIndex.
                Results = new System.Collections.ObjectModel.ObservableCollection<ShowList>(fieldOrientCalcResult.Matches.Select(e => new ShowList(e, this)).OrderBy(e => e.TargetIndex).ThenBy(e => e.ImageIndex));
                // Since SelectedID is still null, this stores the first row's key; with no rows
                // the value is null and nothing changes.
                SelectedResult = Results.FirstOrDefault();
                ReturnState = RetVal.NoDefined;
                ReturnOrientation = fieldOrientCalcResult.Orientation;
            }
        }
        #endregion

        #region Results
        public System.Collections.ObjectModel.ObservableCollection<ShowList> Results { get; private set; }
        #endregion

        #region SelectedResult
        public ShowList SelectedResult
        {
            get
            {
                // The row is looked up by key on every read, so it is null while Results is null
                // during a recalculation or when the key matches no row.
                return (Results != null) ? Results.FirstOrDefault(e => e.SelctId() == SelectedID) : null;
            }
            set
            {
                if (value != null)
                {
                    // An unchanged key raises no change notification.
                    if (SelectedID == value.SelctId())
                    {
                        return;
                    }
                    SelectedID = value.SelctId();
                    OnPropertyChanged("SelectedResult");
                }
                else
                {
                    if (SelectedID == null)
                    {
                        return;
                    }
                    SelectedID = null;
                    OnPropertyChanged("SelectedResult");
                }
            }
        }
        #endregion

        #region OnSave & OnCanSave
        public void OnSave()
        {
            if (OnCanSave())
            {
                Pop(RetVal.Save);
            }
        }
        /// <summary>
        /// Saving needs at least one match with positive weight.
        /// </summary>
        public bool OnCanSave() { return HasSelFilds; }
        #endregion

        #region Pop
        /// <summary>
        /// ReturnState is set before popping so OnPopPanel sees a defined state and pops without
        /// asking for confirmation.
        /// </summary>
        private void Pop(RetVal retVal)
        {
            ReturnState = retVal;
            PanelStack.Pop();
        }
        #endregion

        #region OnViewTarget & OnCanViewTargetScan
        public void OnViewTarget()
        {
            if (OnCanViewTargetScan())
            {
                var selected = SelectedResult;
                TargetScanResult trgtScnRslt = null;
                if (selected != null)
                {
                    // Maps the row to its target scan through the row's zero-based target index.
                    trgtScnRslt = selected.TgtScnRslt(tgtScnRslts);
                }
                // The viewer gets every target scan, with the selected row's scan passed
                // alongside.
                var vm = new TargetViewerVM(Context, tgtScnRslts.Select(e => e.TargetScanResult), trgtScnRslt);
                PanelStack.Push(vm, null);
            }
        }
        public bool OnCanViewTargetScan() { return SelectedResult != null; }
        #endregion

        #region OnViewImage & OnCanViewImage
        public void OnViewImage()
        {
            if (SelectedResult != null)
            {
                // The cursor starts at the selected row; ImgVwrClbck is passed with the push to
                // read the last viewed row back.
                imgRator = new ImgRator(Results, SelectedID);
                var vm = new ImageViewerVM(Context, imgRator);
                PanelStack.Push(vm, ImgVwrClbck);
            }
        }
        private void ImgVwrClbck()
        {
            // The row last shown in the viewer becomes the selection, and the cursor is disposed
            // and dropped.
            SelectedID = imgRator.SelectedCurrentId;
            OnPropertyChanged("SelectedResult");
            imgRator.Dispose();
            imgRator = null;
        }
        public bool OnCanViewImage() { return SelectedResult != null; }
        #endregion

        #region OnRedo & OnCanRedo
        public void OnRedo()
        {
            if (OnCanRedo())
            {
                Pop(RetVal.ReDo);
            }
        }
        public bool OnCanRedo() { return true; }
        #endregion

        #region OnAdd & OnCanAdd
        public void OnAdd()
        {
            if (OnCanAdd())
            {
                Pop(RetVal.Add);
            }
        }
        public bool OnCanAdd() { return true; }
        #endregion

        #region OnChangeUse & OnCanChangeUse
        public void OnChangeUse()
        {
            if (OnCanChangeUse())
            {
                try
                {
                    // Flips the match in or out of use: any positive weight becomes 0, and 0 or a
                    // negative weight becomes 1.
                    SelectedResult.Match.Weight = (SelectedResult.Match.Weight > 0) ? 0 : 1;
                    // Switch raises the UsedForCalculation change and starts a recalculation only
                    // while some match is still in use; failures are shown in an error box.
                    SelectedResult.Switch();
                }
                catch (Exception er)
                {
                    MessageBoxOk("Error", "Setup recalculation failed ({0})", MessageBoxImage.Error, null, er.Message);
                }
            }
        }
        public bool OnCanChangeUse() { return (SelectedResult != null); }
        #endregion


        #region ReCalculate
        void ReCalculate()
        {
            // The key is saved because Results is cleared until the result arrives, and
            // ReCalculateFinished restores it.
            oldSelctId = SelectedID;
            Results = null;
            OnPropertyChanged("Results");
            // The camera model comes from the first picture of the first target's image result;
            // First throws if either list is empty.
            var camOri = tgtScnRslts.First().ImageResult.Pictures.First().Model.VCam;
            // Every match is sent, including those with weight 0, each converted to
            // ExtCameraOrientFitMatch.
            var recalc = new ExtCamFieldOrientReCalculation(tmpResults.Select(e => new ExtCameraOrientFitMatch(e)).ToArray(), camOri);
            tmpResults = null;
            // When the activity group finishes, the callback wraps ReCalculateFinished in an
            // AsyncAction and calls it.
            ScanControl.Run(new ActivityGroup("Recalculate Matches", recalc), Environment.ScanStoreConnection, f => { new AsyncAction(() => ReCalculateFinished(f), null, null).Call(); });
        }
        #endregion

        #region upd ExtCamFieldOrientMatchWithThumbnail
        /// <summary>
        /// Pairs each existing match with its recalculated fit match by dictionary lookup, using
        /// the match itself as the key, so lookups follow that type's equality. A match with no
        /// counterpart throws KeyNotFoundException, and duplicate updated entries throw in
        /// ToDictionary. The result keeps the order of the first argument.
        /// </summary>
        IList<ExtCamFieldOrientMatchWithThumbnail> upd(IEnumerable<ExtCamFieldOrientMatchWithThumbnail> tmpResults, IEnumerable<ExtCameraOrientFitMatch> updtd)
        {
            try
            {
                var slfRslts = new List<ExtCamFieldOrientMatchWithThumbnail>(tmpResults);
                var dct = new List<ExtCameraOrientFitMatch>(updtd).ToDictionary(e => e, e => e);
                var ret = slfRslts.Select(e => new ExtCamFieldOrientMatchWithThumbnail(e, dct[e])).ToArray();
                return ret;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        #region ReCalculateFinished
        void ReCalculateFinished(ActivityGroup scAL)
        {
            try
            {
                // Only exactly one recalculation result among the last results counts as success.
                var rslts = ScanControl.GetLastResults().Values.OfType<ExtCamFieldOrientReCalculationResult>().ToArray();
                if (rslts.Length == 1)
                {
                    var rslt = rslts.Single();
                    // ReturnOrientation is replaced only on success; the failure branch keeps the
                    // previous orientation.
                    ReturnOrientation = rslt.Orientation;
                    results = upd(results, rslt.Matches);
                    tmpResults = results;
                    Results = new System.Collections.ObjectModel.ObservableCollection<ShowList>(tmpResults.Select(e => new ShowList(e, this)).OrderBy(e => e.TargetIndex).ThenBy(e => e.ImageIndex).ToArray());
                    OnPropertyChanged("Results");
                    SelectedID = oldSelctId;
                    OnPropertyChanged("SelectedResult");
                    // Tells bindings on each new row to reread DeltaPixel.
                    foreach (var rslt2 in Results)
                    {
                        rslt2.deltaChgd();
                    }
                }
                else
                {
                    // On failure the rows are rebuilt from the last confirmed matches and the
                    // previous selection is restored before the error box.
                    tmpResults = results;
                    Results = new System.Collections.ObjectModel.ObservableCollection<ShowList>(tmpResults.Select(e => new ShowList(e, this)).OrderBy(e => e.TargetIndex).ThenBy(e => e.ImageIndex).ToArray());
                    OnPropertyChanged("Results");
                    SelectedID = oldSelctId;
                    OnPropertyChanged("SelectedResult");
                    MessageBoxOk("Error", "Recalculation failed ({0})", MessageBoxImage.Error, null, "no result");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// True when rows exist and at least one of them has positive weight.
        /// </summary>
        private bool HasSelFilds
        {
            get
            {
                return (Results != null) && (Results.FirstOrDefault(e => e.UsedForCalculation) != null);
            }
        }

        #region OnPopPanel
        /// <summary>
        /// When no return state is set and some match is in use, popping is refused and a yes/no
        /// box opens; Yes sets Cancel and pops again, which then takes the default branch.
        /// </summary>
        public override void OnPopPanel(ref bool refusePopping)
        {
            switch (ReturnState)
            {
                case RetVal.NoDefined:
                    if (HasSelFilds)
                    {
                        MessageBoxYesNo("Parameters of external camera orientation will not be stored.", "Do you really want to continue?",
                            () => { ReturnState = RetVal.Cancel; PanelStack.Pop(); }, null);
                        refusePopping = true;
                    }
                    else
                    {
                        base.OnPopPanel(ref refusePopping);
                    }
                    break;
                default:
                    base.OnPopPanel(ref refusePopping);
                    break;
            }

        }
        #endregion

        /// <summary>
        /// One display row per match; the displayed indices are one-based, while the match stores
        /// zero-based ones.
        /// </summary>
        public class ShowList : INotifyPropertyChanged
        {
            public readonly ExtCamFieldOrientMatchWithThumbnail Match;
            private readonly CamOriResultsVM parent;
            private int trgtIndex { get { return Match.TargetIndex; } }

            #region TargetScanResult
            internal TargetScanResult TgtScnRslt(IList<ExtCamOrientMeasurement> tgtScnRslts)
            {
                return tgtScnRslts[trgtIndex].TargetScanResult;
            }
            #endregion

            #region Constructor
            public ShowList(ExtCamFieldOrientMatchWithThumbnail v, CamOriResultsVM parent)
            {
                this.Match = v;
                this.parent = parent;
            }
            #endregion

            #region Switch
            /// <summary>
            /// Called after the match weight has already been flipped, so the notification reflects
            /// the new value.
            /// </summary>
            public void Switch()
            {
                ChangeH("UsedForCalculation");
                if (parent.HasSelFilds)
                {
                    parent.ReCalculate();
                }
            }
            #endregion

            #region ChangeH
            private void ChangeH(string v)
            {
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(v));
            }
            #endregion

            public event PropertyChangedEventHandler PropertyChanged;

            #region SelctId
            /// <summary>
            /// For example TargetIndex 2 and FisheyeImageIndex 0 give "2_0"; a key names only that
            /// pair.
            /// </summary>
            public string SelctId()
            {
                return $"{Match.TargetIndex}_{Match.FisheyeImageIndex}";
            }
            #endregion

            #region Thumbnail
            /// <summary>
            /// Returns a new stream over the match's thumbnail bytes on every call.
            /// </summary>
            internal MemoryStream Thumbnail()
            {
                return new MemoryStream(Match.Thumbnail);
            }
            #endregion

            public string TargetName { get { return parent.tgtScnRslts[Match.TargetIndex].TargetScanResult.Target.Id; } }
            /// <summary>
            /// For example a stored index of 0 is shown as 1.
            /// </summary>
            public int TargetIndex { get { return Match.TargetIndex + 1; } }
            public int ImageIndex { get { return Match.FisheyeImageIndex + 1; } }
            /// <summary>
            /// For example a fit error of 1.23456 is shown as 1.23.
            /// </summary>
            public double DeltaPixel { get { return Math.Round(Match.FitError.Error, 2); } }

            #region deltaChgd
            internal void deltaChgd()
            {
                ChangeH("DeltaPixel");
            }
            #endregion

            public bool UsedForCalculation { get { return 0 < Match.Weight; } }
        }

        /// <summary>
        /// Cursor over the rows for the image viewer; moving past either end wraps around, and the
        /// current thumbnail is kept as a stream.
        /// </summary>
        private class ImgRator : ImageViewerVM.IImageViewerDataSource, IDisposable
        {
            private readonly IList<ShowList> Items;
            private int currIdx;
            private MemoryStream currStrm;
            public string SelectedCurrentId;
            private Action CrrntCmhdClbck;
            private bool disp;

            public ImgRator(IEnumerable<ShowList> Items, string SelctID)
            {
                // A list is used directly; any other sequence is copied so it can be indexed.
                this.Items = (Items as IList<ShowList>) ?? new List<ShowList>(Items);
                // First throws if no row has the given key.
                currIdx = this.Items.IndexOf(this.Items.First(e => e.SelctId() == SelctID));
                SelectedCurrentId = SelctID;
                SetCurrent(currIdx);
            }

            #region FixIndex
            /// <summary>
            /// Wraps the index and stores it as the current one; with 5 rows, 5 becomes 0 and -1
            /// becomes 4.
            /// </summary>
            private int FixIndex(int Index)
            {
                var newIdx = Index;
                if (newIdx < 0)
                {
                    newIdx = Items.Count() - 1;
                }
                else
                {
                    newIdx = newIdx % Items.Count();
                }
                currIdx = newIdx;
                return newIdx;
            }
            #endregion

            #region set
            private void SetCurrent(int v)
            {
                currStrm = Items[v].Thumbnail();
            }
            #endregion

            #region HdCrrnChngd
            /// <summary>
            /// SelectedCurrentId is updated only while a CurrentChanged handler is attached.
            /// </summary>
            private void HdCrrnChngd()
            {
                // The handler is copied to a local first so it cannot become null between the
                // check and the call.
                var CrrntCmhdClbck1 = CrrntCmhdClbck;
                if (CrrntCmhdClbck1 != null)
                {
                    SelectedCurrentId = Items[currIdx].SelctId();
                    CrrntCmhdClbck1();
                }
            }
            #endregion

            #region IImageViewerDataSource Members

            public byte[] Current
            {
                // Returns a copy of the current thumbnail bytes, or null before any thumbnail is
                // set.
                get { return currStrm != null ? currStrm.ToArray() : null; }
            }

            /// <summary>
            /// Always returns true because the index wraps; after Dispose it throws.
            /// </summary>
            public bool MoveNext()
            {
                if (disp) throw new ObjectDisposedException(GetType().ToString());
                SetCurrent(FixIndex(currIdx + 1));
                HdCrrnChngd();
                return true;
            }

            /// <summary>
            /// False only after Dispose.
            /// </summary>
            public bool CanMoveNext { get { return !disp; } }

            public bool MovePrevious()
            {
                if (disp) throw new ObjectDisposedException(GetType().ToString());
                SetCurrent(FixIndex(currIdx - 1));
                HdCrrnChngd();
                return true;
            }

            public bool CanMovePrevious { get { return !disp; } }

            public event Action CurrentChanged
            {
                add { CrrntCmhdClbck += value; }
                remove { CrrntCmhdClbck -= value; }
            }
            #endregion

            #region IDisposable Members

            /// <summary>
            /// Drops all CurrentChanged handlers and marks the cursor disposed, so later moves
            /// throw and CanMoveNext and CanMovePrevious read false.
            /// </summary>
            public void Dispose()
            {
                CrrntCmhdClbck = null;
                disp = true;
            }
            #endregion
        }
    }
}

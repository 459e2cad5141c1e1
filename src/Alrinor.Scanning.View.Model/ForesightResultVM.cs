/*
 * Presents the result of a foresight target scan: the measured center coordinates, the distance
 * and azimuth from the station, and the differences to a stored point whose name matches the
 * target id. Editing the target or instrument height feeds the new value into the scan result or
 * setup and marks it as modified. Continue and Move run ExecutePendingActions, which persists
 * modified heights and may store the target result. ProvideReturnValue then saves the
 * configuration if needed, sets State and pops the panel. Quit and Return are turned into Discard
 * or Redefine states in OnPopPanel, while Redo sets its state directly.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public sealed class ForesightResultVM : ViewModelBase
    {
        /// <summary>
        /// When true, the result is stored on continue or move even if the target height was never
        /// edited.
        /// </summary>
        private readonly bool _storeTarget;
        /// <summary>
        /// Set only by the InstrumentHeight setter and never cleared; it decides whether the setup
        /// and configuration are written back.
        /// </summary>
        private bool _modifiedInstrumentHeight;
        private bool _modifiedTargetHeight;
        /// <summary>
        /// Stored point named like the target; null when there is none, which makes every delta
        /// property NaN.
        /// </summary>
        private readonly Point _knownForesight;
        /// <summary>
        /// Both heights start from the last values kept in the configuration, not from the result
        /// or setup.
        /// </summary>
        private double _targetHeight;
        private double _instrHeight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ForesightResultVM(ViewModelBase vmb, TargetScanResult result, Setup setup, bool storeTarget)
            : base(vmb.Context)
        {
            Setup = setup;
            Result = result;
            // Must follow the Result assignment because the lookup reads ForesightId from
            // Result.Target. If vmb is not a ForesightDefinitionVM the cast yields null and the
            // current project is searched.
            _knownForesight = GetKnownForesight(vmb as ForesightDefinitionVM);
            var currentSetup = CurrentTraverse.GetCurrentSetup();
            // Moving the traverse needs a current setup that has no foresight result yet (empty
            // Guid) and a succeeded measurement. This is evaluated once, here.
            CanMoveTraverse = (currentSetup != null) && currentSetup.ForesightResultId.Equals(Guid.Empty)
                && Result.TargetScanResultState == TargetScanResultState.MeasurementSucceeded;
            // Discard is the reported state unless a button action or OnPopPanel replaces it.
            State = ForesightResultVmState.Discard;
            // The result is not adjusted to this height here; ChangeTargetHeight runs only when
            // the setter sees a different value.
            _targetHeight = Configuration.TraverseLastTargetHeight;
            _instrHeight = Configuration.TraverseLastInstrumentHeight;
            _storeTarget = storeTarget;
            _modifiedInstrumentHeight = false;
        }

        #region properties

        public TargetScanResult Result { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public Setup Setup { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public ForesightResultVmState State { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public bool CanMoveTraverse { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public string TargetTypeName { [MethodImpl(MethodImplOptions.NoInlining)] get { return Configuration.GetTranslatedTargetTypeName(Result.Target); } }

        public double TargetHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _targetHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Differences under 1e-5 are ignored, so entering 1.500004 over 1.5 changes
                // nothing and does not mark the height as modified.
                if (Math.Abs(_targetHeight - value) < 0.00001) { return; }
                _targetHeight = value;
                // The result is recomputed for the new height, so Height and SlopeDistance change,
                // and DeltaHeight does too when a known point exists.
                Result.ChangeTargetHeight(Setup, _targetHeight);
                _modifiedTargetHeight = true;
                OnPropertyChanged("TargetHeight");
                OnPropertyChanged("Height");
                OnPropertyChanged("SlopeDistance");
                if (_knownForesight != null) { OnPropertyChanged("DeltaHeight"); }
            }
        }

        public double InstrumentHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _instrHeight; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(_instrHeight - value) < 0.00001) { return; }
                _instrHeight = value;
                // The instrument height lives on the setup as HeightOverPoint, and the result
                // center is then recomputed from that setup.
                Setup.HeightOverPoint = value;
                Result.RecalculateCenterCoordinates(Setup);
                _modifiedInstrumentHeight = true;
                OnPropertyChanged("InstrumentHeight");
                OnPropertyChanged("Height");
                OnPropertyChanged("SlopeDistance");
            }
        }

        public string StationId { [MethodImpl(MethodImplOptions.NoInlining)] get { return Setup.StationPoint.Name; } }
        public string ForesightId { [MethodImpl(MethodImplOptions.NoInlining)] get { return Result.Target.Id; } }
        /// <summary>
        /// Coordinate properties return NaN while the result has no center.
        /// </summary>
        public double Northing { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Result.Center == null) ? double.NaN : Result.Center.Northing; } }
        public double Easting { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Result.Center == null) ? double.NaN : Result.Center.Easting; } }
        public double Height { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Result.Center == null) ? double.NaN : Result.Center.Height; } }
        public double HorizontalDistance { [MethodImpl(MethodImplOptions.NoInlining)] get { return ((Result.MeasuredCenter == null) ? double.NaN : Result.MeasuredCenter.HorizontalDistance); } }
        public bool IsKnownForesight { [MethodImpl(MethodImplOptions.NoInlining)] get { return _knownForesight != null; } }
        /// <summary>
        /// Deltas are known minus measured, e.g. known northing 100.00 and measured 99.98 give
        /// 0.02.
        /// </summary>
        public double DeltaNorthing { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_knownForesight == null || Result.Center == null) ? double.NaN : _knownForesight.CurrentCoordinate.Northing - Result.Center.Northing; } }
        public double DeltaEasting { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_knownForesight == null || Result.Center == null) ? double.NaN : _knownForesight.CurrentCoordinate.Easting - Result.Center.Easting; } }
        public double DeltaHeight { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_knownForesight == null || Result.Center == null) ? double.NaN : _knownForesight.CurrentCoordinate.Height - Result.Center.Height; } }
        /// <summary>
        /// Horizontal offset from the two deltas, e.g. 0.03 and 0.04 give 0.05.
        /// </summary>
        public double DeltaHzDistance { [MethodImpl(MethodImplOptions.NoInlining)] get { return (_knownForesight == null || Result.Center == null) ? double.NaN : Math.Sqrt(Math.Pow(DeltaEasting, 2) + Math.Pow(DeltaNorthing, 2)); } }
        /// <summary>
        /// Both values come from the vector between the station's current coordinate and the
        /// measured center.
        /// </summary>
        public double SlopeDistance { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Result.Center == null) ? double.NaN : (Result.Center - Setup.StationPoint.CurrentCoordinate).Distance; } }
        public double Azimuth { [MethodImpl(MethodImplOptions.NoInlining)] get { return (Result.Center == null) ? double.NaN : (Result.Center - Setup.StationPoint.CurrentCoordinate).Direction.Az; } }

        #endregion properties

        #region button clicked events

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanShowInfoTargetResult()
        {
            return (Setup != null && Result != null && Result.TargetScanResultState == TargetScanResultState.MeasurementSucceeded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShowInfoTargetResult()
        {
            // The check is repeated so that calling the action directly without its can-method
            // does nothing on a failed result.
            if (!OnCanShowInfoTargetResult()) { return; }
            var item = new TargetScanResultListItem(Configuration, Result);
            var panel = new TargetInfoViewerVM(Context, Setup, new[] { item }, item);
            PanelStack.Push(panel, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            return (Result != null && Result.TargetScanResultState == TargetScanResultState.MeasurementSucceeded);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            if (!OnCanCont()) { return; }
            ExecutePendingActions(ForesightResultVmState.Save);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanViewForesight()
        {
            // Viewing needs scanned lines only; the measurement state is not checked.
            return Result != null && Result.NumScannedLines > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewForesight()
        {
            if (!OnCanViewForesight()) { return; }
            var panel = new TargetViewerVM(Context, new[] {Result},Result);
            PanelStack.Push(panel, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanQuit()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnQuit()
        {
            // The flag is read in OnPopPanel, which turns this pop into the Discard state.
            QuitButton = true;
            PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnRedo()
        {
            // OnPopPanel keeps Redo because both button flags were cleared at push.
            State = ForesightResultVmState.Redo;
            PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanMoveTraverse()
        {
            return CanMoveTraverse;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnMoveTraverse()
        {
            if (!OnCanMoveTraverse()) { return; }
            ExecutePendingActions(ForesightResultVmState.Move);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ProvideReturnValue(ForesightResultVmState state)
        {
            // Saving is needed only after a height edit, since ExecutePendingActions then wrote
            // the last heights into the configuration.
            if (_modifiedInstrumentHeight || _modifiedTargetHeight){
                Context.SaveConfiguration();
            }
            State = state;
            PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // ReturnButton is tested second, so Redefine wins if both flags are set.
            if (QuitButton) { State = ForesightResultVmState.Discard; }
            if (ReturnButton) { State = ForesightResultVmState.Redefine; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPushPanel()
        {
            // Flags are cleared on each push so that a quit from an earlier showing does not
            // change the state later.
            QuitButton = false;
            ReturnButton = false;
            base.OnPushPanel();
        }

        #endregion button clicked events

        #region helpers

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecutePendingActions(ForesightResultVmState state)
        {
            if (_modifiedInstrumentHeight)
            {
                // The setup is persisted because the instrument height setter changed its
                // HeightOverPoint.
                ScanStore.Update(Setup);
                Configuration.TraverseLastInstrumentHeight = InstrumentHeight;
            }
            if (_modifiedTargetHeight)
            {
                Configuration.TraverseLastTargetHeight = TargetHeight;
            }
            // A changed target height altered the result, so it is stored even when storing was
            // not requested. ProvideReturnValue is passed as a callback because StoreTarget may
            // wait for the user's answer before the store completes.
            if (_storeTarget || _modifiedTargetHeight)
            {
                Action storeTargetAndSave = () => ProvideReturnValue(state);
                StoreTarget(storeTargetAndSave);
                return;
            }
            ProvideReturnValue(state);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StoreTarget(Action onStored)
        {
            // Looks in the same project and setup for another result of the same target id,
            // excluding this result itself.
            var found = ScanStore.GetResults(Result.ProjectId, Result.SetupId).OfType<TargetScanResult>().ToList().FirstOrDefault(e => e.Id != Result.Id && e.Target.Id == Result.Target.Id);
            if (found != null)
            {
                Action fndAct = () =>
                {
                    // The old result is deleted before this one is written, so one result per
                    // target stays in the setup.
                    ScanStore.DeleteResult(found.ProjectId, found.Id);
                    ScanStore.Update(Result);
                    onStored();
                };
                // The target id is filled into the {0} placeholder.
                var s = "Target {0} already stored in current ScanWorld. Do you want to override the existing target measurement?";
                var id = Result.Target.Id;
                // Only a succeeded earlier measurement needs confirmation; failed ones are
                // replaced without asking.
                if (found.TargetScanResultState == TargetScanResultState.MeasurementSucceeded)
                {
                    MessageBoxYesNo("Warning", s, fndAct, null, id);
                    return;
                }
                fndAct();
                return;
            }
            ScanStore.Update(Result);
            onStored();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void OnTargetScanned(ForesightDefinitionVM fvm)
        {
            // The height is handed back to the definition view model, and a new scan starts after
            // the compensator check.
            fvm.ForesightScanned = false;
            fvm.TargetHeight = TargetHeight;
            CheckCompensatorAndDoAction(fvm.OnTargetScan);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Point GetKnownForesight(ForesightDefinitionVM finvm)
        {
            // Points are taken from the definition panel's foresight project when available,
            // otherwise from the current project; the first with a matching name is used.
            var pr = (finvm != null) ? finvm.ForesightProject.Id : CurrentProject.Id;
            return ScanStore.GetPoints(pr).FirstOrDefault(p => p.Name == ForesightId);
        }

        #endregion helpers
    }

}

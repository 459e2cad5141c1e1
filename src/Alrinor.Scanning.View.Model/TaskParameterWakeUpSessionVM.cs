/*
 * View model for editing the scan parameters of a wake-up session configuration. The base class is
 * given CloneT of the configuration's scan parameter, and edits go to LocalScanParameter. The
 * edits reach the configuration when SaveConfig runs, or when OnContinue runs after a parameter
 * change was seen. It also switches between the standard and custom resolution tabs and checks the
 * range filter before the panel is left.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Measurement;

    public class TaskParameterWakeUpSessionVM : TaskParameterBaseVM
    {
        /// <summary>
        /// The configuration whose ScanParameter receives LocalScanParameter on save or continue.
        /// </summary>
        private readonly WakeUpSessionConfiguration config;

        /// <summary>
        /// Set to true by OnScanParametersChanged and not reset in this class; OnContinue writes
        /// back only when it is true.
        /// </summary>
        private bool lastScanMode;

        private bool scanParametersChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TaskParameterWakeUpSessionVM(IViewContext context, WakeUpSessionConfiguration config)
            : base(context, config.ScanParameter.CloneT())
        {
            this.config = config;
            this.lastScanMode = false;
        }

        /// <summary>
        /// Maps the tab choice onto ActiveScanSetting, with true meaning ResolutionStandard and
        /// false ResolutionCustom; the setter also renames the tab and has the panel recheck its
        /// commands.
        /// </summary>
        public bool ShowStdResolutionTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.LocalScanParameter.ActiveScanSetting == ScanSettingType.ResolutionStandard;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.LocalScanParameter.ActiveScanSetting = value ? ScanSettingType.ResolutionStandard : ScanSettingType.ResolutionCustom;

                this.OnPropertyChanged("ShowStdResolutionTab");
                this.TabName = value ? "ResolutionStandard" : "ResolutionCustom";

                this.UpdateCanExecuteDetail();
            }
        }

        /// <summary>
        /// Lets the commands of the panel check again whether they can run (the resolution tab changed).
        /// </summary>
        private void UpdateCanExecuteDetail()
        {
            this.PanelStack.CommandConditionsChanged();
        }

        public bool CanSwitchResTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.OnCanSwitchResolutionTab();
            }
        }

        /// <summary>
        /// Becomes true only when OnContinue writes the parameters back to the configuration.
        /// </summary>
        public bool ScanParametersChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.scanParametersChanged;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.scanParametersChanged = value;
            }
        }

        /// <summary>
        /// Blocks leaving when both range limits are applied and the minimum is not below the
        /// maximum, so MinRange 5 with MaxRange 5 fails; otherwise it clears the status text and
        /// returns LockOk.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanContinue()
        {
            if (this.ApplyMinRange && this.ApplyMaxRange && this.MinRange >= this.MaxRange)
            {
                this.StatusText = StringTable.Translate("Checking range filter settings@StatusBar");
                return false;
            }

            this.StatusText = null;

            return this.LockOk;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnContinue()
        {
            if (!this.OnCanContinue())
            {
                return;
            }

            // With no parameter change seen, the configuration keeps its old scan parameter, but
            // the panel is still popped.
            if (this.lastScanMode)
            {
                this.config.ScanParameter = this.LocalScanParameter;
                this.ScanParametersChanged = true;
            }

            this.PanelStack.Pop();
        }

        /// <summary>
        /// Switching needs the custom-resolution feature and an overview range scan mode that is
        /// neither Two_dim nor Two_dimAdaptive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSwitchResolutionTab()
        {
            return this.Environment.FeatureTable.HasCustomResolution
                && this.LocalScanParameter.OverviewRangeScanMode != RangeScanMode.Two_dim
                && this.LocalScanParameter.OverviewRangeScanMode != RangeScanMode.Two_dimAdaptive;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSwitchResolutionTab()
        {
            if (!this.OnCanSwitchResolutionTab())
            {
                return;
            }

            this.ShowStdResolutionTab = !this.ShowStdResolutionTab;
        }

        /// <summary>
        /// The callback refreshes the values and applies LastDefWindows only when FenceSet reports
        /// that a fence was set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ShowLiveCameraPanel()
        {
            var scanWork = new DoScanWork(this);
            scanWork.ShowCameraWindows(this.CameraSettingInternal, this.ImageWhiteBalance, false, () =>
            {
                this.UpdateValues();
                if (scanWork.FenceSet())
                {
                    this.SetDefWindowValues(scanWork.LastDefWindows);
                }
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnScanParametersChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnScanParametersChanged(sender, e);

            this.lastScanMode = true;
        }

        /// <summary>
        /// Writes LocalScanParameter whether or not a change was seen, and leaves
        /// ScanParametersChanged as it was.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void SaveConfig(ScanParameter toSave)
        {
            this.config.ScanParameter = this.LocalScanParameter;
        }
    }
}

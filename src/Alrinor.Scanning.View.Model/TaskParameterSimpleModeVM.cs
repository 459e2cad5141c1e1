/*
 * Edits scan parameters in simple mode, working on LocalScanParameter and committing a copy as the
 * default scan parameters once the range filter settings pass validation. The constructor reloads
 * the current project from ScanStore, creates quality calculations for the scanner type and
 * applies the configured resolution tab. The field-of-view setter, range mode index and camera
 * orientation command adapt base behaviour, and a saved configuration reinitialises the settings
 * transformation.
 */
using System;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class TaskParameterSimpleModeVM : TaskParameterBaseVM
    {
        IQualityCalulations QualCalc;

        //! constructor
        public TaskParameterSimpleModeVM(IViewContext context, ScanParameter scanParameter): base(context, scanParameter)
        {
            CurrentProject = ScanStore.GetProject(CurrentProject.Id);
            ScannerType type = Environment.ScannerType;
            QualCalc = QualityCalulationsFactory.Create(type);
            LocalScanParameter.ActiveScanSetting = Configuration.SelectedResTab;
        }

        public bool OnCanStore()
        {
            // With both range limits applied, a minimum not below the maximum, such as 10 and 10,
            // is rejected with a status message; otherwise the status is cleared and LockOk
            // decides.
            if (this.ApplyMinRange && this.ApplyMaxRange && (MinRange >= MaxRange))
            {
                StatusText = StringTable.Translate("Checking range filter settings@StatusBar");
                return false;
            }

            StatusText = null;
            return this.LockOk; 
        }

        public void OnStore()
        {
            if (!OnCanStore()) return;
            // LocalScanParameter is copied with CloneT into the defaults before the configuration
            // is saved and the panel is popped.
            DefaultScanParameters = LocalScanParameter.CloneT();
            Context.SaveConfiguration();
            this.Environment.PanelStack.Pop();
        }

        public override FieldOfViewType FieldOfViewType
        {
            get
            {
                return base.FieldOfViewType;
            }
            set
            {
                // Only a change from the local parameter's current type takes effect; switching to
                // UserDefined unlocks left/right and starts top and bottom from the Max180 limits.
                if (value != LocalScanParameter.FieldOfViewType)
                {
                    base.FieldOfViewType = value;
                    if (value == FieldOfViewType.UserDefined)
                    {
                        SetLeftRightLock(false);
                        Top = GetTop(FieldOfViewType.Max180);
                        Bottom = GetBottom(FieldOfViewType.Max180);
                    }
                }
            }
        }

        public bool RangeFilterAllowed { get { return Environment.SystemInfo.InstrumentType!="ScanStationP15"; } }

        public override int RangeModeIndex 
        {
            get
            {
                // The DetailScan tab reads the detail range mode from the local parameters, and
                // every other tab uses OverviewRangeScanMode.
                if (TabName == "DetailScan")
                    return (int)LocalScanParameter.DetailRangeScanMode;
                else
                    return (int)OverviewRangeScanMode;
            }
        }

        public bool AdvModeAllowed { get { return Environment.CurrentMmiMode != MmiMode.Simple; } }

        public override void OnCamOri()
        {
            var doScan = new DoScanWork(this);
            // CurrentSetup is refreshed from the scan control inside the callback, after the
            // project and setup are set, so the base camera orientation works with it.
            doScan.SetProjectAndSetup(TaskType.CamOri, () =>
                {
                    CurrentSetup = this.ScanControl.GetCurrentSetup();
                    base.OnCamOri();
                });
        }

        protected override void OnConfigurationSaved(object sender, EventArgs e)
        {
            base.OnConfigurationSaved(sender, e);
            InitializeSettingsTransformation();
        }
    }
  
}

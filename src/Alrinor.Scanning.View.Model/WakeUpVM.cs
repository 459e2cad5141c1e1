/*
 * Edits a wake-up session configuration fetched from the scan control and writes it back. The
 * constructor loads the configuration once, and every property reads and writes straight through
 * to that object. Each real change goes through OnPropertyChanged, which also sets
 * storeWakeUpParameters. OnEditWakeUpParameters pushes a parameter panel on the same configuration
 * and, when that panel closes, adds its change flag. OnStore checks the input with the rules
 * UpdateView reports, sends the configuration back only if something changed, and closes the
 * panel.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    #region Wake-Up Session VM

    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public sealed class WakeUpVM : ViewModelBase

    {
        #region Construction and Destruction

        /// <summary>Constructor.</summary>
        [SuppressMessage("Microsoft.Usage", "CA2209:LiberalPermissions")]
        [SuppressMessage("Microsoft.Security", "CA2123:LiberalFunctions")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        public WakeUpVM(IViewContext context, bool canEditWakeUpParameters)
            : base(context)
        {
            this.canEditWakeUpParameters = canEditWakeUpParameters;

            // The configuration must be loaded before the connection is set below, because the
            // ScanStoreConnection setter reads and writes through it.
            this.wakeUpSessionConfig = ScanControl.GetWakeUpSessionConfiguration();
            
            // Remote storage connects by this computer's host name and the two configured ports;
            // otherwise the connection is "local". When the setter sees this as different from the
            // stored connection, it raises a change. That sets storeWakeUpParameters, so OnStore
            // writes the configuration back even if the user edits nothing.
            this.ScanStoreConnection = Environment.StoreOnRemoteComputer ?
                new ScanStoreConnection(System.Net.Dns.GetHostName(),Environment.ScanStoreNetTcpPort, Environment.ScanStoreBynaryRpcPort) :
                new ScanStoreConnection("local");
        }


        #endregion // Construction and Destruction

        /// <summary>
        /// Write-only: only the constructor sets it, and the value goes straight into the
        /// configuration.
        /// </summary>
        private ScanStoreConnection ScanStoreConnection
        {
            set
            {
                if (this.wakeUpSessionConfig.StorageServerConnection != value)
                {
                    this.wakeUpSessionConfig.StorageServerConnection = value;
                    OnPropertyChanged("StorageServerConnection");
                }
            }
        }

        public bool WakeUpActive
        {
            get
            {
                // Any switch state other than Off counts as active.
                return (this.wakeUpSessionConfig.WakeUpActive != WakeUpSwitch.Off) ? true : false;
            }
            set
            {
                // Only Off and WAITING are ever written here. Setting true while the configuration
                // holds another non-Off state replaces that state with WAITING.
                WakeUpSwitch newWakeUpActive = WakeUpSwitch.Off;
                if (value)
                {
                    newWakeUpActive = WakeUpSwitch.WAITING;
                }

                if (this.wakeUpSessionConfig.WakeUpActive != newWakeUpActive)
                {
                    this.wakeUpSessionConfig.WakeUpActive = newWakeUpActive;
                    OnPropertyChanged("WakeUpActive");
                }
            }
        }
        public string MonitoringProject
        {
            get
            {
                return this.wakeUpSessionConfig.MonitoringProject;
            }
            set
            {
                // Stored trimmed, so "  P1 " becomes "P1". Typing "P1 " over "P1" raises no change
                // and does not mark the session for storing.
                string trimmedValue = value.Trim();
                // Each setter compares first, so an unchanged value neither notifies the view nor
                // marks the session for storing.
                if (this.wakeUpSessionConfig.MonitoringProject != trimmedValue)
                {
                    this.wakeUpSessionConfig.MonitoringProject = trimmedValue;
                    OnPropertyChanged("MonitoringProject");
                }
            }
        }


        public string StationId
        {
            get
            {
                return this.wakeUpSessionConfig.StationId;
            }
            set
            {
                // Trimmed like the project name, so leading or trailing spaces alone are not a
                // change.
                string trimmedValue = value.Trim();
                if (this.wakeUpSessionConfig.StationId != trimmedValue)
                {
                    this.wakeUpSessionConfig.StationId = trimmedValue;
                    OnPropertyChanged("StationId");
                }
            }
        }

        public DateTime StartDate
        {
            get
            {
                return this.wakeUpSessionConfig.StartDate;
            }
            set
            {
                if (this.wakeUpSessionConfig.StartDate != value)
                {
                    this.wakeUpSessionConfig.StartDate = value;
                    OnPropertyChanged("StartDate");
                }
            }
        }

        public TimeSpan StartTime
        {
            get
            {
                return this.wakeUpSessionConfig.StartTime;
            }
            set
            {
                if (this.wakeUpSessionConfig.StartTime != value)
                {
                    this.wakeUpSessionConfig.StartTime = value;
                    OnPropertyChanged("StartTime");
                }
            }
        }

        public TimeSpan IntervalTime
        {
            get
            {
                return this.wakeUpSessionConfig.IntervalTime;
            }
            set
            {
                if (this.wakeUpSessionConfig.IntervalTime != value)
                {
                    this.wakeUpSessionConfig.IntervalTime = value;
                    OnPropertyChanged("IntervalTime");
                }
            }
        }

        public int NoOfRepeats
        {
            get
            {
                return this.wakeUpSessionConfig.NoOfRepeats;
            }
            set
            {
                if (this.wakeUpSessionConfig.NoOfRepeats != value)
                {
                    this.wakeUpSessionConfig.NoOfRepeats = value;
                    OnPropertyChanged("NoOfRepeats");
                }
            }
        }


        #region Store

        /// <summary>
        /// Valid input is the only condition for storing. Whether anything changed only decides, in
        /// OnStore, whether the configuration is sent.
        /// </summary>
        public bool OnCanStore()
        {
            return CheckInput();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void OnStore()
        {
            if (!OnCanStore())
            {
                return;
            }

            // Unchanged sessions skip the write; the panel is closed in both cases.
            if (this.storeWakeUpParameters)
            {
                this.ScanControl.SetWakeUpSessionConfiguration(this.wakeUpSessionConfig);                
            }

            // Reached only when the input passed the check above.
            this.PanelStack.Pop();
        }

        #endregion

        #region Edit Wake-Up Parameters


        public bool OnCanEditWakeUpParameters()
        {
            return this.canEditWakeUpParameters;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void OnEditWakeUpParameters(string tabName = null)
        {
            if (!OnCanEditWakeUpParameters())
            {
                return;
            }

            // The child panel is handed this view model's configuration object, not a copy made
            // here.
            TaskParameterWakeUpSessionVM taskParameterVM = new TaskParameterWakeUpSessionVM(this.Context, this.wakeUpSessionConfig);

            // A null or empty tabName leaves the child on whatever tab it chooses itself.
            if (!string.IsNullOrEmpty(tabName))
            {
                taskParameterVM.TabName = tabName;
            }

            // The callback runs when the child panel is popped. The |= keeps an earlier change
            // flag, so returning from an unchanged child never clears it.
            this.PanelStack.Push(taskParameterVM, () => { this.storeWakeUpParameters |= taskParameterVM.ScanParametersChanged; });
        }

        #endregion


        #region From ViewModelBase

        /// <summary>
        /// Every raised change marks the session for storing before the view is told, including the
        /// StorageServerConnection change the constructor can cause.
        /// </summary>
        public override void OnPropertyChanged(string propName)
        {
            this.storeWakeUpParameters = true;
            base.OnPropertyChanged(propName);
        }

        /// <summary>Updates the view outside of command specific code.</summary>
        public override void UpdateView()
        {
            // The checks run in the same order as CheckInput and show only the first failure, so
            // both must change together. Example: with "P1" as project, if it passes IsValidName,
            // and an empty station ID, the station ID message shows. With both valid and an
            // interval of 9 s, the interval message shows.
            if (string.IsNullOrEmpty(this.MonitoringProject))
            {
                StatusText = StringTable.Translate("Please enter a project name!@StatusBar");
                return;
            }
            if (!IsValidName(this.MonitoringProject))
            {
                StatusText = StringTable.Translate("Invalid characters in project name!@StatusBar");
                return;
            }
            if (string.IsNullOrEmpty(this.StationId))
            {
                StatusText = StringTable.Translate("Please enter a station ID!@StatusBar");
                return;
            }
            if (!IsValidName(this.StationId))
            {
                StatusText = StringTable.Translate("Invalid station ID!@StatusBar");
                return;
            }
            // 10 s is the smallest interval allowed; exactly 10 s passes.
            if (this.IntervalTime < TimeSpan.FromSeconds(10.0))
            {
                StatusText = StringTable.Translate("Invalid interval time!@StatusBar");
                return;
            }

            // Null clears the status bar once every check passes.
            StatusText = null;
        }


        public override int RangeModeIndex
        {
            get
            {
                // The range mode is read from the configuration's scan parameters as its integer
                // value. Writes are ignored, so the view cannot change it here.
                return (int)wakeUpSessionConfig.ScanParameter.OverviewRangeScanMode;
            }
            set
            {
                // Nothing here!
            }
        }

        #endregion

        #region Private members

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
        private bool CheckInput()
        {
            // Returns false at the first failing rule. These are the same rules, in the same
            // order, that UpdateView reports as status text.
            if (string.IsNullOrEmpty(this.MonitoringProject))
            {
                return false;
            }
            if (!IsValidName(this.MonitoringProject))
            {
                return false;
            }
            if (string.IsNullOrEmpty(this.StationId))
            {
                return false;
            }
            if (!IsValidName(this.StationId))
            {
                return false;
            }
            if (this.IntervalTime < TimeSpan.FromSeconds(10.0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loaded once in the constructor and handed to the parameter panel; all properties read
        /// and write it directly.
        /// </summary>
        private readonly WakeUpSessionConfiguration wakeUpSessionConfig;
        /// <summary>
        /// Set by any raised change or by a changed child panel, and never reset here. OnStore
        /// writes the configuration only when it is true.
        /// </summary>
        private bool storeWakeUpParameters = false;
        /// <summary>
        /// Fixed at construction; decides whether the parameter panel can be opened.
        /// </summary>
        private readonly bool canEditWakeUpParameters;

        #endregion
    }

    #endregion // Wake-Up Session VM

}

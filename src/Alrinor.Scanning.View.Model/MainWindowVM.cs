/*
 * Drives the top-level window. It decides what the shared panel stack shows from the connection
 * and scanner state, and mirrors scanner status into notifying properties: wireless, Bluetooth,
 * tilt, compensator, wake-up progress and window rotation. It also routes the window's global
 * commands to the current panel or to overlay panels. UpdateView is the central step: it handles
 * shutdown, low power and startup warnings, then either drives connecting or, once connected,
 * pushes the main menu or PIN entry and refreshes the top panel. After a connect, OnConnected
 * starts event subscriptions or polling timers whose results feed UpdateScannerStateIfConnected,
 * which raises fault and overheat screens once each. Errors from async calls reach
 * OnUnhandledException, which disconnects and shows the error.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Threading;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Control;
    using System.Reflection;

    using Alrinor.Scanning.View.Model.Scan.TaskParameters;
    using Alrinor.Scanning.View.Model.Scan;
    using Alrinor.Scanning.Measurement;
using System.ServiceModel;

    /// <summary>
    /// Main window view model
    /// </summary>
    public class MainWindowVM : System.ComponentModel.INotifyPropertyChanged, IDisposable, IConfigEnvironmentProvider
    {
        private readonly TraceSource trace = new TraceSource("MainWindowVM");
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void TraceCommand(string text, params object[] args)
        {
            // The runtime type name is used as prefix, so a derived class traces under its own
            // name.
            text = this.GetType().Name + "." + text;
            trace.TraceInformation(text, args);
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Property changed event handler
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies the view that the property value has changed
        /// </summary>
        /// <param name="propName">The property name</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
	    protected virtual void OnPropertyChanged(string propName)
	    {
		    if (PropertyChanged != null)
		    {
			    PropertyChanged(this, new PropertyChangedEventArgs(propName));
		    }
	    }

        #endregion

        /// <summary>
        /// This is the environment's panel stack, taken in the constructor; every push, pop and
        /// overlay in this class goes through it.
        /// </summary>
        public IPanelStack PanelStack { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] private set; } 
        public IViewContext Context { [MethodImpl(MethodImplOptions.NoInlining)] get;[MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #region WLAN

        bool wlanAvailable;

        /// <summary>
        /// These status setters raise PropertyChanged only on an actual change, so a poll that
        /// writes the same value every second stays silent.
        /// </summary>
        public bool WLanAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return wlanAvailable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (wlanAvailable == value)
                    return;
                wlanAvailable = value;
                OnPropertyChanged("WLanAvailable");
            }
        }

        bool wLanConnected;
        public bool WLanConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return wLanConnected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (wLanConnected == value)
                    return;
                wLanConnected = value;
                OnPropertyChanged("WLanConnected");
            }
        }

        #endregion

        #region Bluetooth

        bool bluetoothAvailable;

        public bool BluetoothAvailable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bluetoothAvailable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (bluetoothAvailable == value)
                    return;
                bluetoothAvailable = value;
                OnPropertyChanged("BluetoothAvailable");
            }
        }

        bool bluetoothEnabled;

        public bool BluetoothEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bluetoothEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (bluetoothEnabled == value)
                    return;
                bluetoothEnabled = value;
                OnPropertyChanged("BluetoothEnabled");
            }
        }

        bool bluetoothConnected;
        public bool BluetoothConnected
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return bluetoothConnected; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (bluetoothConnected == value)
                    return;
                bluetoothConnected = value;
                OnPropertyChanged("BluetoothConnected");
            }
        }

        #endregion

        bool tiltOutOfRange;
        public bool TiltOutOfRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return tiltOutOfRange; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (tiltOutOfRange == value)
                    return;
                tiltOutOfRange = value;
                OnPropertyChanged("TiltOutOfRange");
            }
        }

        bool compensatorEnabled = false;

        public bool CompensatorEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return compensatorEnabled; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (compensatorEnabled == value)
                    return;

                compensatorEnabled = value;
                OnPropertyChanged("CompensatorEnabled");
            }
        }

        /// <summary>
        /// Gets a value indicating whether an external camera is connected.
        /// </summary>
        public bool ExternalCameraConnected
        {
            // Read from the environment on each get; OnExternalCameraConnected raises the
            // notification for it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Context.Environment.ConnectedExternalCamera != null; }
        }

        /// <summary>
        /// The wake-up bar is shown whenever a progress text exists; the WakeUpProgressText setter
        /// raises both notifications.
        /// </summary>
        public bool ShowWakeUpSessionProgress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return WakeUpProgressText != null; }
        }

        string wakeUpProgressText;
        public string WakeUpProgressText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return wakeUpProgressText; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The comparison ignores case, so a new text that differs only in letter case is
                // not stored and raises nothing.
                if (string.Equals(wakeUpProgressText, value, StringComparison.InvariantCultureIgnoreCase))
                    return;

                wakeUpProgressText = value;
                OnPropertyChanged("WakeUpProgressText");
                OnPropertyChanged("ShowWakeUpSessionProgress");
            }
        }

        public bool PinCodeBlocked
        {
            // Derived from the top panel; OnPanelStackPropertyChanged raises its notification
            // whenever CurrentPanel changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return PanelStack.CurrentPanel is PinCodeViewModel; }
        }


        int windowRotation;

        public int WindowRotation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return windowRotation; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (windowRotation == value)
                    return;

                windowRotation = value;
                OnPropertyChanged("WindowRotation");
            }
        }

        // faul vars
        private bool shutdownFollowingSwitchOff;
        /// <summary>
        /// Each of these Displayed flags lets its screen or message appear once per instance; only
        /// powerLowDisplayed is reset, when power is no longer low.
        /// </summary>
        bool faultedMessageDisplayed;
        bool warmUpMessageDisplayed;
        bool deviceMessageBoxDisplayed;
        bool initializationFailedDisplayed;
        bool inconsistentFirmwareDisplayed;
        bool systemOverheatMessageDisplayed;
        bool demoModeMessageDisplayed;
        bool initializationErrorDisplayed;
        bool firmwareVersionTooLowDisplayed;
        bool powerLowDisplayed;
        /// <summary>
        /// When UpdateView first saw low power in the current low-power period; null while power is
        /// normal.
        /// </summary>
        DateTime? lowPowerTime;
        /// <summary>
        /// Set by OnUnhandledException after a socket failure on the scanner;
        /// UpdateScannerStateIfConnected then shows the restart prompt.
        /// </summary>
        bool restartSystem;

        #region Construction

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainWindowVM(IViewContext context)
        {
            Context = context;
            trace.TraceEvent(TraceEventType.Information, 0, "ctor MainWindowVM()");

            #region Environment

            this.Environment = context.Environment;
            this.Configuration = context.Configuration;
            this.DefaultScanParameters = context.DefaultScanParameters;

            #endregion

            #region Panel

            PanelStack = Environment.PanelStack;
            PanelStack.PropertyChanged += OnPanelStackPropertyChanged;

            // UpdateView calls connectCall on every pass while a ConnectDeviceVM is on top; the
            // policy is set to NoPendingCalls, and OnConnected receives the result.
            this.connectCall = new AsyncFunc<string, bool>(Environment.Connect, this.OnConnected, OnUnhandledException);
            this.connectCall.Policy = PendingCallPolicy.NoPendingCalls;

            // Camera connection events only raise the ExternalCameraConnected notification.
            Environment.ConnectedExternalCameraEvent += OnExternalCameraConnected;

            // If the environment has no scan control yet, this first pass starts the connect path.
            UpdateView();

            #endregion
        }

        # region Expose properties of environment & backend

        public ViewEnvironment Environment { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public ViewConfiguration Configuration { get; set; }
        public ClientEventManager EventManager
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Environment.EventManager; }
        }
        public ScanParameter DefaultScanParameters { get; set; }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnPanelStackPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPanel")
            {
                OnPropertyChanged("PinCodeBlocked");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnExternalCameraConnected(ExtCameraProperties properties)
        {
            OnPropertyChanged("ExternalCameraConnected");
        }

        #endregion

        #region View logic

        /// <summary>
        /// Sets the correct sub view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateView()
        {
            // Once shutdownFollowingSwitchOff is set, UpdateView does nothing else. The first pass
            // clears the stack and shows ShutDownVM; later passes leave it in place.
            if (shutdownFollowingSwitchOff) // shutdown called -> keep shutdown view until application is closed
            {
                if (!(PanelStack.CurrentPanel is ShutDownVM)) // only once!!
                {
                    PanelStack.Clear();
                    PanelStack.Push(new ShutDownVM(Context));
                }
                else
                {
                    // Off the scanner, once the scan control is gone, the flag is cleared.
                    // CheckConnect then clears the stack, since ShutDownVM is not a panel it
                    // keeps, and opens device search when no fixed address is set.
                    if (!Environment.RunsOnScanner && Environment.ScanControl == null)
                    {
                        shutdownFollowingSwitchOff = false; // use existing connection with restart process      
                        CheckConnect();
                    }
                }
                return;
            }

            // Low Power
            if (Environment.PowerLow) // show PowerLow PopUp after 20 Seconds
            {
                // Timing advances only when UpdateView runs. The first low-power pass stores the
                // time, and the warning appears on the first pass more than 20 seconds later. With
                // a pass each second, low power first seen at t = 0 shows the warning at about t =
                // 21 s. Normal power clears both the time and the flag, so a later drop warns
                // again.
                if (!lowPowerTime.HasValue) lowPowerTime = DateTime.Now; //reset wait timer
                else
                {
                    if (!powerLowDisplayed && lowPowerTime.Value.AddSeconds(20) < DateTime.Now)
                    {
                        powerLowDisplayed = true;
                        var message = MessageBoxVM.CreateOk("Battery Power is Low", "The instrument may turn off unexpectedly.\nChange battery immediately.", Context, type: MessageBoxImage.Warning);
                        PanelStack.SetOverlayPanel(message);
                    }
                }
            }
            else
            {
                lowPowerTime = null;
                powerLowDisplayed = false;
            }

            // Startup warnings are checked only while a main menu panel is on top, and each is
            // shown once as an overlay.
            if (Environment != null && Environment.SystemInfo != null && PanelStack.CurrentPanel is MainMenuBaseVM)
            {
                if (!initializationErrorDisplayed && Environment.SystemInfo.ProductionModeActive)
                {
                    initializationErrorDisplayed = true;
                    var message = MessageBoxVM.CreateOk("Initialization error!", "Please contact Customer Support.\n\nThis error can significantly influence the measurement accuracy.", Context, type: MessageBoxImage.Error);
                    PanelStack.SetOverlayPanel(message);
                }
                if (!demoModeMessageDisplayed && Environment.SystemInfo.DemoModeActive)
                {
                    demoModeMessageDisplayed = true;
                    var message = MessageBoxVM.CreateOk("Initialization error!", "This device is for demonstration purposes only!\nThe measurement accuracy may be out of specification!", Context, type: MessageBoxImage.Error);
                    PanelStack.SetOverlayPanel(message);
                }
                // A firmware number such as '2.46.3' is below 2.47 and triggers the warning, while
                // '2.47' and '2.48.1' do not.
                if (!firmwareVersionTooLowDisplayed && new Version(Environment.SystemInfo.FirmwareNr) < new Version(2,47))
                {
                    firmwareVersionTooLowDisplayed = true;
                    var message = MessageBoxVM.CreateOk("Initialization warning!", "Scanner version is not up to date!\nSome newer features may not work as expected!", Context, type: MessageBoxImage.Error);
                    PanelStack.SetOverlayPanel(message);
                }
            }

            //*********** Connect ************
            if (Environment.ScanControl == null)
            {
                // True means CheckConnect has just pushed device search; connecting waits for a
                // later pass.
                if (CheckConnect()) return;

                var ip = Environment.FixedScannerAddress;
                var fdvm = PanelStack.CurrentPanel as FindDevicesVM;
                if (fdvm != null)
                {
                    // Device search is updated here because the connect path returns before the
                    // top panel's own update at the end of UpdateView.
                    fdvm.UpdateView();
                    ip = fdvm.Address;
                    // A found address pops the search panel, so a connect panel can be pushed onto
                    // the now empty stack in the same pass.
                    if (ip != null) PanelStack.Pop();
                }
                if (PanelStack.Count == 0)
                {
                    if (ip != null)
                    {
                        connectDevice = new ConnectDeviceVM(Context);
                        connectDevice.Address = ip;
                        // A connect panel is pushed only onto an empty stack; its close action
                        // clears connectDevice again.
                        PanelStack.Push(connectDevice, () => connectDevice = null);
                    }
                }
                if (PanelStack.CurrentPanel is ConnectDeviceVM)
                {
                    // Each pass with a ConnectDeviceVM on top asks connectCall to connect to that
                    // panel's address.
                    connectCall.Call(((ConnectDeviceVM)PanelStack.CurrentPanel).Address);
                }

                return;
            }

            //*******************************************************
            //************** Device is connected ********************

            try
            {
                #region Checks without panel

                // touch calibration withoud panelstack
                if (PanelStack.Count == 0 && Environment.RunsOnScanner && Environment.ScannerState.CheckFlag(ScanControlState.TouchCalibrationNeeded))
                {
                    // Touch calibration runs only on the scanner, with an empty stack and the
                    // calibration flag set, before any panel is pushed.
                    trace.TraceEvent(TraceEventType.Information, 0, "Touch Calibration is needed!");
                    Environment.ScanControl.CalibrateTouch();
                }

                #endregion

                // An empty stack while connected means no panel is shown yet, so the first one is
                // chosen here.
                if (PanelStack.Count == 0)
                {
                    //************ Update Sub Systems after connecting **********

                    if (!EventManager.SessionAvailable)
                    {
                        // Without an event session the status calls run once here, before any
                        // timer tick.
                        this.updateScannerStateCall.Call();
                        this.updatePowerInfoCall.Call();
                        this.updateMemoryInfoCall.Call();
                        this.updateWakeUpInfoCall.Call();
                        this.updateUpsideDownCall.Call();
                    }

                    //************** Push MainMenu or PinCode View **************

                    ScannerConfiguration cfg = Environment.ScanControl.GetConfiguration();

                    // A missing InvertWindowWhenUpsideDown setting counts as true.
                    Environment.InvertWindowWhenUpsideDown = !cfg.InvertWindowWhenUpsideDown.HasValue || cfg.InvertWindowWhenUpsideDown.Value;
                    var pinCode = cfg.PinCodeConfiguration;

                    // With an active PIN code, 0 or fewer remaining attempts lead to
                    // LoadUnlockingKeyViewModel. Otherwise the PIN panel is pushed, and the main
                    // menu follows only when it closes with the PIN accepted.
                    if (pinCode != null && pinCode.Active) // pin code activated
                    {
                        if (pinCode.RemainingAttempts <= 0)
                        {
                            var jalvonor = new LoadUnlockingKeyViewModel(Context);
                            PanelStack.Push(jalvonor);
                        }
                        else
                        {
                            var pcvm = new PinCodeViewModel(Context);
                            PanelStack.Push(pcvm, () => 
                                { 
                                    if (pcvm.PinCodeAccepted) // pin check success
                                        PanelStack.Push(Alrinor.Scanning.View.Model.MainMenuBaseVM.Create(Context)); 
                                });
                        }
                    }
                    else
                    {
                        trace.TraceEvent(TraceEventType.Information, 0, "Start of MainMenuVM");
                        PanelStack.Push(Alrinor.Scanning.View.Model.MainMenuBaseVM.Create(Context));
                    }
                }

                // Each pass updates the top panel, and also the command conditions when that panel
                // asks for periodic updates.
                IViewModelBase top = PanelStack.CurrentPanel;
                if (top != null)
                {
                    top.UpdateView();
                    if (top.PeriodicUpdateCommandConditions)
                        PanelStack.CommandConditionsChanged();
                }
            }
            catch (Exception ex)
            {
                // An exception anywhere in the connected branch goes to OnUnhandledException,
                // which disconnects and clears the stack.
                OnUnhandledException(ex);
            }
        }

        /// <summary>
        /// Used while no scan control exists. It keeps the stack only when it holds a single device
        /// search, connect or message box panel, and clears it otherwise. With an empty stack and
        /// no fixed address it pushes device search and returns true. False lets UpdateView
        /// continue with the fixed address or the search result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckConnect()
        {
            // CurrentPanel is inappropriate -> clear stack
            if (PanelStack.Count > 1 || (PanelStack.Count == 1 && !(PanelStack.CurrentPanel is Alrinor.Scanning.View.Model.FindDevicesVM) && !(PanelStack.CurrentPanel is ConnectDeviceVM) && !(PanelStack.CurrentPanel is MessageBoxVM)))
            {
                PanelStack.Clear();
            }

            // Open FindDevices-Panel
            if (PanelStack.Count == 0 && Environment.FixedScannerAddress == null)
            {
                PanelStack.Push(new Alrinor.Scanning.View.Model.FindDevicesVM(Context));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Result handler of the scanner-state poll; OnConnected and scanner-state events also call
        /// it. It copies state flags into the status properties and pushes the fault screens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateScannerStateIfConnected(bool connected)
        {
            if (!connected)
                return;

            // Nothing is updated once shutdown has begun.
            if (shutdownFollowingSwitchOff)
                return;

            //-------------------------
            // DO NOT READ ScannerState MORE THATN ONCE!
            // IT IS NEEDED FOR NOTIFCATION DLG!
            var state = Environment.ScannerState;

            OnPropertyChanged("ScannerState");

            // A ShutdownRequested flag starts the shutdown path: the status properties below are
            // still set, the later check returns before the fault screens, and the next UpdateView
            // shows ShutDownVM.
            shutdownFollowingSwitchOff = state.CheckFlag(ScanControlState.ShutdownRequested);

            // update WLAN
            WLanAvailable = state.CheckFlag(ScanControlState.WifiOn);
            WLanConnected = state.CheckFlag(ScanControlState.WifiConnected);

            // update Bluetooth
            BluetoothAvailable = state.CheckFlag(ScanControlState.BluetoothOn);
            BluetoothState btState = GetBluetoothState(Environment.ScanControl);
            // Bluetooth counts as enabled in every state except Disabled and
            // WifiSwitchedOndBluetoothOff, and as connected only in Connected. GetBluetoothState
            // gives WifiSwitchedOndBluetoothOff when there is no scan control or the call is not
            // supported.
            BluetoothEnabled = (btState != BluetoothState.Disabled && btState != BluetoothState.WifiSwitchedOndBluetoothOff);
            BluetoothConnected = (btState == BluetoothState.Connected);

            // update tilt
            var tiltOutOfRange = state.CheckFlag(ScanControlState.TiltInvalid);
            // A tilt change is traced and passed to the top panel only on a transition, not on
            // every poll.
            if (TiltOutOfRange != tiltOutOfRange)
            {
                TiltOutOfRange = tiltOutOfRange;
                if (TiltOutOfRange)
                    trace.TraceEvent(TraceEventType.Information, 0, "Tilt out of range");
                else
                    trace.TraceEvent(TraceEventType.Information, 0, "Tilt is within range");

                // Aktuelle View soll ggf. den Tilt checken
                if (PanelStack.CurrentPanel != null)
                    PanelStack.CurrentPanel.OnPropertyChanged("TiltOutOfRange");
            }

            // The compensator flag is copied on every update.
            CompensatorEnabled = state.CheckFlag(ScanControlState.TiltCompensationOn);

            if (shutdownFollowingSwitchOff)
                return;

            // Fault
            if (state.CheckFlag(ScanControlState.InternalSoftwareFault))
            {
                // Each detailed fault pushes its own screen once per instance. DampingFault shows
                // ExtCamConnectionLostVM, and any other value falls to FaultedVM, including None
                // when the detail call is not supported.
                DetailedFaultedState dfs = GetDetailedFaultedState(Environment.ScanControl);
                switch (dfs)
                {
                    case DetailedFaultedState.DampingFault:
                        if (!deviceMessageBoxDisplayed)
                        {
                            deviceMessageBoxDisplayed = true;
                            PanelStack.Push(new ExtCamConnectionLostVM(Context));
                        }
                        break;

                    case DetailedFaultedState.Temperature:
                        if (!warmUpMessageDisplayed)
                        {
                            warmUpMessageDisplayed = true;
                            PanelStack.Push(new WarmUpScreenMessageVM(Context));
                        }
                        break;

                    case DetailedFaultedState.InitializationFailed:
                        if (!initializationFailedDisplayed)
                        {
                            initializationFailedDisplayed = true;
                            PanelStack.Push(new InitializationFailedViewModel(Context));
                        }
                        break;

                    case DetailedFaultedState.FirmwareVersion:
                        if (!inconsistentFirmwareDisplayed)
                        {
                            inconsistentFirmwareDisplayed = true;
                            PanelStack.Push(new InconsistentFirmwareVersionViewModel(Context));
                        }
                        break;

                    default:
                        if (!faultedMessageDisplayed)
                        {
                            faultedMessageDisplayed = true;
                            PanelStack.Push(new FaultedVM(Context));
                        }
                        break;
                }
            }

            // System overheat
            if (state.CheckFlag(ScanControlState.OutOfTemperatureRange) && !systemOverheatMessageDisplayed)
            {
                systemOverheatMessageDisplayed = true;
                // Overheat shows SystemOverheatedVM once, independent of the fault screens; both
                // can be pushed in the same update.
                PanelStack.Push(new SystemOverheatedVM(Context));
            }

            // es wird kommuniziert aber kein Fehlerdialog ist aktiv
            if (restartSystem && !(PanelStack.CurrentPanel is MessageBoxVM) && !(PanelStack.CurrentPanel is ConnectDeviceVM))
            {
                // restartSystem is not cleared here, so the restart prompt is held back only while
                // a message box or connect panel is on top.
                UpdateConnectionLost();
            }

       
            // Each update ends by telling the top panel that ScannerState changed and by
            // re-evaluating command conditions.
            if (PanelStack.CurrentPanel != null) PanelStack.CurrentPanel.OnPropertyChanged("ScannerState"); 
            PanelStack.CommandConditionsChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanControlProgress GetProgress()
        {
            // Polled through progressCall every 500 ms. It returns null when no panel is shown or
            // no wake-up activity runs, which sends UpdateWakeUpProgress to the wake-up info or to
            // no text.
            if (PanelStack.CurrentPanel == null)
                return null;

            if (!Environment.ScannerState.CheckFlagAndNoError(ScanControlState.WakeUpActivityRunning))
                return null;

            return Environment.ScanControl.GetProgress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateWakeUpProgress(ScanControlProgress progress)
        {
            if (PanelStack.CurrentPanel == null)
            {
                WakeUpProgressText = null; // Hide bar for MessageBox View
                return;
            }

            // Without a progress object, a running wake-up activity shows the estimated time from
            // GetWakeUpInfo; otherwise the text is cleared.
            if (progress == null)
            {
                if (Environment.ScannerState.CheckFlagAndNoError(ScanControlState.WakeUpActivityRunning))
                {
                    WakeUpInfo wakeUpInfo = Environment.ScanControl.GetWakeUpInfo();
                    WakeUpProgressText = string.Format("{0} {1:hh\\:mm\\:ss}", StringTable.Translate("WakeUpSessionRunning@StatusBar"), wakeUpInfo.EstimatedTime);
                }
                else
                {
                    WakeUpProgressText = null;
                }
            }
            else
            {
                // A missing TaskEnd counts as int.MaxValue, so the remaining time stays close to
                // the full estimate.
                long taskEnd = progress.TaskEnd ?? int.MaxValue;

                try
                {
                    // When neither estimate is available, or TaskEnd is 0, the previous text is
                    // kept.
                    if (progress.EstimatedTime != null && taskEnd != 0)
                    {
                        double totalSeconds = progress.EstimatedTime.Value.TotalSeconds;
                        // The estimate is scaled by the unfinished share. 600 s estimated with
                        // TaskEnd 200 and TaskProgress 50 gives 600 × 150 / 200 = 450 s, shown as
                        // 00:07:30. Progress past TaskEnd clamps to 0.
                        double remainSeconds = totalSeconds * (System.Math.Max(0, taskEnd - progress.TaskProgress) / (double)taskEnd);
                        WakeUpProgressText = string.Format("{0} {1:hh\\:mm\\:ss}", StringTable.Translate("WakeUpSessionRunning@StatusBar"), TimeSpan.FromSeconds(remainSeconds));
                    }
                    else if (progress.EstimatedActivityTimes != null && progress.EstimatedActivityTimes.ContainsKey(progress.ActivityId) && taskEnd != 0)
                    {
                        int totalMilliseconds = progress.EstimatedActivityTimes[progress.ActivityId];
                        // Integer arithmetic: the milliseconds are cut to whole seconds first.
                        // 90500 ms with TaskEnd 4 and TaskProgress 1 gives 90 × 3 / 4 = 67 s.
                        long remainSeconds = (totalMilliseconds / 1000) * System.Math.Max(0, taskEnd - progress.TaskProgress) / taskEnd;
                        WakeUpProgressText = string.Format("{0} {1:hh\\:mm\\:ss}", StringTable.Translate("WakeUpSessionRunning@StatusBar"), TimeSpan.FromSeconds(remainSeconds));
                    }
                }
                catch
                {
                    // Any failure while computing or formatting hides the text.
                    WakeUpProgressText = null;
                }
            }
        }

        #endregion

        #region Helper

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DetailedFaultedState GetDetailedFaultedState(IScanControl scanControl)
        {
            if (scanControl == null)
            {
                return DetailedFaultedState.None;
            }
            try
            {
                // A scan control that does not support the call raises
                // ActionNotSupportedException. That case and a null scan control both give None,
                // which UpdateScannerStateIfConnected shows as a generic fault; other exceptions
                // propagate.
                return scanControl.GetDetailedFaultedState();
            }
            catch (System.ServiceModel.ActionNotSupportedException)
            {
                trace.TraceEvent(TraceEventType.Warning, 1, "DetailedFaultedSensorState functionality not supported by Firmware Version.");
                return DetailedFaultedState.None;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private BluetoothState GetBluetoothState(IScanControl scanControl)
        {
            if (scanControl == null)
            {
                return BluetoothState.WifiSwitchedOndBluetoothOff;
            }
            try
            {
                // Same fallback scheme as the fault query, with WifiSwitchedOndBluetoothOff as the
                // value for a missing or unsupported call.
                return scanControl.GetBluetoothState();
            }
            catch (System.ServiceModel.ActionNotSupportedException)
            {
                trace.TraceEvent(TraceEventType.Warning, 1, "BluetoothState functionality not supported by Firmware Version.");
                return BluetoothState.WifiSwitchedOndBluetoothOff;
            }
        }

        #endregion

        ConnectDeviceVM connectDevice;

        #region async function calls

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnConnected(bool connected)
        {
            // A failed connect does nothing here; UpdateView tries again on its next pass while a
            // ConnectDeviceVM is on top.
            if (!connected)
                return;

            // connectDevice is set only when UpdateView pushed the connect panel itself.
            if (connectDevice != null) 
                connectDevice.DoPopIf();

            if (!Context.Environment.Features.HasWirelessConnections)
            {
                trace.TraceEvent(TraceEventType.Information, 0, "Disabling Wireless Connections");
                // Without the wireless feature, Wi-Fi and Bluetooth are switched off on the
                // scanner right after connecting.
                DisableWirelessConnections();
            }

            // Events or polling start before the first state update, which runs directly with
            // connected set to true.
            StartPolling();
            
            UpdateScannerStateIfConnected(true);
        }

        #endregion

        #region Task and Pollings every x ms

        private AsyncFunc<bool> updateScannerStateCall;
        private AsyncAction updatePowerInfoCall;
        private AsyncAction updateMemoryInfoCall;
        private AsyncAction updateWakeUpInfoCall;
        private AsyncAction updateUpsideDownCall;
        private readonly AsyncFunc<string, bool> connectCall;
        private AsyncFunc<ScanControlProgress> progressCall;
        private readonly System.Collections.Generic.List<System.Windows.Threading.DispatcherTimer> pollingTimers = new System.Collections.Generic.List<System.Windows.Threading.DispatcherTimer>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartPolling()
        {
            // With an event session, scanner-state events and environment property changes drive
            // updates. Otherwise five dispatcher timers poll state every 1 s, power every 2 s,
            // memory every 5 s, wake-up info every 7 s and orientation every 2 s, and a separate
            // timer polls progress.
            if (EventManager.SessionAvailable)
            {
                Environment.SubscribeBackendEvents();
                
                //-------------------------------------
                // Event Driven

                Environment.ScannerStateChanged += OnScannerStateChanged;

                UpdateCameraDisplayMode();
                Environment.PropertyChanged += OnEnvironmentPropertyChanged;
            }
            else
            {
                // Existing timers are stopped and the progress timer disposed first, so a repeated
                // call replaces the timers instead of adding a second set.
                foreach (var pollingTimer in pollingTimers)
                    pollingTimer.Stop();
                pollingTimers.Clear();
                if (progressTimer != null)
                    progressTimer.Dispose();

                //-------------------------------------
                // UpdateScannerState every second

                this.updateScannerStateCall = new AsyncFunc<bool>(Environment.UpdateScannerState, UpdateScannerStateIfConnected, OnUnhandledException);
                this.updateScannerStateCall.Policy = PendingCallPolicy.NoPendingCalls;
                var dispatcherTimer1 = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer1.Interval = TimeSpan.FromSeconds(1);
                dispatcherTimer1.Tick += OnUpdateScannerStateTick;
                dispatcherTimer1.Start();

                //-------------------------------------
                // UpdateScannerPowerInfo every two seconds

                this.updatePowerInfoCall = new AsyncAction(Environment.UpdateScannerPowerInfo, null, OnUnhandledException);
                this.updatePowerInfoCall.Policy = PendingCallPolicy.NoPendingCalls;
                var dispatcherTimer2 = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer2.Interval = TimeSpan.FromSeconds(2);
                dispatcherTimer2.Tick += OnUpdatePowerInfoTick;
                dispatcherTimer2.Start();

                //-------------------------------------
                // Wakeup info
                
                this.progressCall = new AsyncFunc<ScanControlProgress>(this.GetProgress, this.UpdateWakeUpProgress, null);
                this.progressCall.Policy = PendingCallPolicy.NoPendingCalls;

                // A System.Threading.Timer fires on the thread pool, immediately and then every
                // 500 ms; its result reaches UpdateWakeUpProgress through progressCall.
                this.progressTimer = new System.Threading.Timer(OnProgressTimer, null, TimeSpan.Zero, TimeSpan.FromMilliseconds(500));

                //-------------------------------------
                // UpdateScannerMemoryInfo every five seconds

                this.updateMemoryInfoCall = new AsyncAction(Environment.UpdateScannerMemoryInfo, null, OnUnhandledException);
                this.updateMemoryInfoCall.Policy = PendingCallPolicy.NoPendingCalls;
                var dispatcherTimer3 = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer3.Interval = TimeSpan.FromSeconds(5);
                dispatcherTimer3.Tick += OnUpdateMemoryInfoTick;
                dispatcherTimer3.Start();

                //-------------------------------------
                // Update Wake Up Info

                this.updateWakeUpInfoCall = new AsyncAction(Environment.UpdateWakeupInfo, null, OnUnhandledException);
                this.updateWakeUpInfoCall.Policy = PendingCallPolicy.NoPendingCalls;
                var dispatcherTimer5 = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer5.Interval = TimeSpan.FromSeconds(7);
                dispatcherTimer5.Tick += OnUpdateWakeUpInfoTick;
                dispatcherTimer5.Start();

                //-------------------------------------
                // Update Upside Down
                
                this.updateUpsideDownCall = new AsyncAction(Environment.UpdateScannerUpsideDown, UpdateCameraDisplayMode, OnUnhandledException);
                this.updateUpsideDownCall.Policy = PendingCallPolicy.NoPendingCalls;
                var dispatcherTimer6 = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer6.Interval = TimeSpan.FromSeconds(2);
                dispatcherTimer6.Tick += OnUpdateUpsideDownTick;
                dispatcherTimer6.Start();

                // The progress timer is not in this list; StartPolling and Dispose dispose it
                // separately.
                pollingTimers.AddRange(new[] { dispatcherTimer1, dispatcherTimer2, dispatcherTimer3, dispatcherTimer5, dispatcherTimer6 });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateCameraDisplayMode()
        {
            // Rotation changes only on the scanner with inversion enabled: upside down gives 180,
            // otherwise 0. Off the scanner WindowRotation keeps its value.
            if (Environment.RunsOnScanner && Environment.InvertWindowWhenUpsideDown)
            {
                WindowRotation = Environment.UpsideDown ? 180 : 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEnvironmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "UpsideDown")
            {
                UpdateCameraDisplayMode();
            }
        }

        private ScanControlProgress progress;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProgressChanged(object sender, ProgressEventArgs e)
        {
            // The first event fetches a full progress object from the scan control and does not
            // apply the event's own values. Later events reset the task when the activity id
            // changes, then set its progress.
            if (progress == null)
            {
                progress = Environment.ScanControl.GetProgress();
            }
            else
            {
                if (progress.ActivityId != e.ActivityId)
                {
                    progress.ResetTaskProgress(e.ActivityId, (int?)e.TaskEnd, e.EstimatedTime);
                }
                progress.SetTaskProgress(e.TaskProgress);
            }

            UpdateWakeUpProgress(progress);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DisableWirelessConnections()
        {
            var env = Context.Environment;
            // A null scan control skips everything; each switch is written back only when it is
            // not already off.
            if (env.ScanControl != null)
            {
                WifiConfiguration wifiConfiguration = env.ScanControl.GetWifiConfiguration();
                if (wifiConfiguration.WifiSwitch != WifiSwitch.WifiOff)
                {
                    wifiConfiguration.WifiSwitch = WifiSwitch.WifiOff;
                    env.ScanControl.SetWifiConfiguration(wifiConfiguration);
                }

                BluetoothConfiguration bluetoothConfiguration = env.ScanControl.GetBluetoothConfiguration();
                if (bluetoothConfiguration.BluetoothSwitch != BluetoothSwitch.BluetoothOff)
                {
                    bluetoothConfiguration.BluetoothSwitch = BluetoothSwitch.BluetoothOff;
                    env.ScanControl.SetBluetoothConfiguration(bluetoothConfiguration);
                }

                trace.TraceEvent(TraceEventType.Information, 0, "Wireless Connections Disabled");
            }
        }

        #endregion


        #region Fault handling


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUnhandledException(Exception ex)
        {
            // An exception wrapped by reflection is replaced by its inner exception first.
            if (ex is TargetInvocationException)
                ex = ex.InnerException;

            // Not traced once shutdown has begun.
            if (!shutdownFollowingSwitchOff)
            {
                trace.TraceException(ex);
            }

            // A socket error as inner exception replaces the message with a translated
            // connection-lost text. On the scanner it also sets restartSystem, which
            // UpdateScannerStateIfConnected checks.
            if (ex != null && ex.InnerException is System.Net.Sockets.SocketException)
            {
                ex = new Exception(StringTable.Translate("Connection to system lost."));
                if (Environment.RunsOnScanner)
                {
                    trace.TraceEvent(TraceEventType.Error, 0, "Connection to system lost. The instrument needs to be restarted");
                    restartSystem = true;
                }
            }

            // disconnect environment if it exists
            Environment.Disconnect();
            
            // close actual panel an jump back to main view
            PanelStack.Clear();

            // The error box is pushed only if the panel on top after clearing is neither a message
            // box nor the shutdown screen. Closing it clears the stack again, so UpdateView starts
            // over from an empty stack.
            if (!(PanelStack.CurrentPanel is MessageBoxVM) && !(PanelStack.CurrentPanel is ShutDownVM) && ex != null)
            {
                MessageBoxVM message = new MessageBoxVM(Context) { Message = ex.Message, Title = StringTable.Translate("Error"), MessageBoxType = MessageBoxType.Ok, MessageBoxImage = MessageBoxImage.Error};
                PanelStack.Push(message, () => PanelStack.Clear());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateConnectionLost()
        {
            TraceCommand("OnRestart");
            Action action = RestartScanner;
            // The OK action runs RestartScanner, which sets shutdownFollowingSwitchOff, so
            // UpdateView switches to the shutdown screen.
            MessageBoxVM.ShowOk("Error", "Connection to system lost. The instrument needs to be restarted.", Context, PanelStack, type: MessageBoxImage.Error, action: action);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnShutDown()
        {
            TraceCommand("OnShutDown");

            Action action = ShutDownScanner;

            // Both branches ask for confirmation and only Yes runs ShutDownScanner; the warning
            // text appears when a wake-up session is active or running.
            if (Environment.WakeUpInfo.IsWakeUpActive || Environment.WakeUpInfo.IsWakeUpRunning)
            {
                MessageBoxVM.ShowYesNo("Warning", "A wake-up session is still active. Are you sure you want to shut down?", Context, PanelStack, type: MessageBoxImage.Warning, yesAction: action);
            }
            else
            {
                MessageBoxVM.ShowYesNo("Confirmation", "Do you really want to shut down?", Context, PanelStack, type: MessageBoxImage.Confirmation, yesAction: action);
            }
        }

        #endregion

        #region ICommand members


        #region Panels

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Pop()
        {
            TraceCommand("OnPop");

            // An open overlay is closed first. With a single panel left, going back asks to shut
            // down instead of popping it.
            if (PanelStack.OverlayPanel != null)
            {
                PanelStack.Pop();
                return;
            }

            // only MainMenuVM available
            if (PanelStack.Count == 1)
            {
                OnShutDown();
                return;
            }

            // The top panel is marked as left through the return button before it is popped.
            PanelStack.CurrentPanelWithAction.VM.ReturnButton = true;
            PanelStack.Pop();
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanPop()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnQuit()
        {
            TraceCommand("OnQuit");
            // At top level, quitting means shutting down. Elsewhere the top panel gets QuitButton,
            // and panels are popped until the top level is reached or a Pop returns false.
            if (EmITopLevelDialog)
            {
                OnShutDown();
                return;
            }

            var pop = true;
            PanelStack.CurrentPanel.QuitButton = true;
            while (pop && !EmITopLevelDialog)
            {
                 pop = PanelStack.Pop();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanQuit()
        {
            // Quitting is blocked while an activity group is executing.
            return !Environment.ScannerState.CheckFlagAndNoError(ScanControlState.ExecutingActivityGroup);
        }

        private bool EmITopLevelDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                // True only with exactly one panel and no overlay.
                return PanelStack.Count == 1 && PanelStack.OverlayPanel == null;
            }
        }

        #endregion

        #region Main Menu

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeWakeUp()
        {
            TraceCommand("ChangeWakeUp");
            // Does nothing without monitoring support or when a WakeUpVM is already on top.
            if (!Context.Environment.CanMonitoring) return;
            if (PanelStack.CurrentPanel is WakeUpVM) return;
            PanelStack.SetOverlayPanel(new WakeUpVM(Context, false));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnTargetScan()
        {
           // Only a TaskParameterVM on top handles the target-scan command; other panels ignore
           // it.
           TaskParameterVM vm = PanelStack.CurrentPanel as TaskParameterVM;
            if (vm != null)
            {
                trace.TraceInformation("OnTargetScan");
                vm.OnScanTarget();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowBatteryInfo()
        {
            TraceCommand("ShowBatteryInfo");
            // If the battery and memory view is already on top, only its tab changes; no second
            // overlay is opened.
            if (PanelStack.CurrentPanel is BatteryMemoryViewModel)
            {
                ((BatteryMemoryViewModel)PanelStack.CurrentPanel).TabName = "Battery";
                return;
            }
            PanelStack.SetOverlayPanel(new BatteryMemoryViewModel(Context));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMemoryInfo()
        {
            TraceCommand("ShowMemoryInfo");
            if (PanelStack.CurrentPanel is BatteryMemoryViewModel)
            {
                ((BatteryMemoryViewModel)PanelStack.CurrentPanel).TabName = "Memory";
                return;
            }
            // From a task parameter panel, the memory command pushes project data for the
            // configured current project on the stations tab instead of opening the memory
            // overlay.
            if (PanelStack.CurrentPanel is TaskParameterBaseVM)
            {
                PanelStack.Push(new ProjectDataVM(Context, this.Configuration.CurrentProjectId) { TabName = "StationsTab" });
            }
            else
                PanelStack.SetOverlayPanel(new BatteryMemoryViewModel(Context) { TabName = "Memory" });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowEnvironmentInfo()
        {
            TraceCommand("ShowEnvironmentInfo");
            if (PanelStack.CurrentPanel is EnvironmentInfoViewModel) return;
            PanelStack.SetOverlayPanel(new EnvironmentInfoViewModel(Context));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowLevel()
        {
            TraceCommand("ShowLevel");

            ScanControlState state = Environment.ScannerState;
            
            // The level view is refused while an initialization, develop or upgrade fault flag is
            // set.
            if (state.CheckFlag(ScanControlState.InitializationFault) ||
                state.CheckFlag(ScanControlState.DevelopFault) ||
                state.CheckFlag(ScanControlState.UpgradeFault))
            {
                return;
            }


            if (PanelStack.CurrentPanel is LevelLaserPlummetViewModel)
            {
                ((LevelLaserPlummetViewModel)PanelStack.CurrentPanel).TabName = "Level";
                return;
            }
            PanelStack.SetOverlayPanel(new LevelLaserPlummetViewModel(Context));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowWiFiInfo()
        {
            TraceCommand("ShowWiFiInfo");
            // The Wi-Fi command needs the wireless feature; an open Wi-Fi view only switches its
            // tab.
            if (!Context.Environment.Features.HasWirelessConnections) return;
            if (PanelStack.CurrentPanel is WifiConfigurationViewModel)
            {
                ((WifiConfigurationViewModel)PanelStack.CurrentPanel).TabName = "Wifi";
                return;
            }
            PanelStack.SetOverlayPanel(new WifiConfigurationViewModel(Context) { TabName = "Wifi" });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowBluetoothInfo()
        {
            TraceCommand("ShowBluetoothInfo");
            if (PanelStack.CurrentPanel is WifiConfigurationViewModel)
            {
                ((WifiConfigurationViewModel)PanelStack.CurrentPanel).TabName = "Bluetooth";
                return;
            }
            PanelStack.SetOverlayPanel(new WifiConfigurationViewModel(Context) { TabName = "Bluetooth" });
        }

        #endregion

        #region Free Station
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDefineScaleFactor()
        {
            // Forwarded only when a FreeStationVM is on top.
            Free_Station.FreeStationVM task = PanelStack.CurrentPanel as Free_Station.FreeStationVM;
            if (task != null)
            {
                task.OnDefineScaleFactor();
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnChangeSettings()
        {
            // Checks in order for a SettingsVM on top, which only switches tab, a panel
            // implementing IChangeSettingsVM, and a WakeUpVM. Only when none of these is on top
            // does it open a new SettingsVM overlay on the EDM tab.
            TraceCommand("ChangeSettings");
            //Get rid of duplicate screens for TaskParameters ...
            if (PanelStack.CurrentPanel is SettingsVM)
            {
                ((SettingsVM)PanelStack.CurrentPanel).TabName = "EDM";
                return;
            }
            if (PanelStack.CurrentPanel is IChangeSettingsVM)
            {
                ((IChangeSettingsVM)PanelStack.CurrentPanel).OnChangeSettings("EDM");
                return;
            }
            if (PanelStack.CurrentPanel is WakeUpVM)
            {
                ((WakeUpVM)PanelStack.CurrentPanel).OnEditWakeUpParameters("EDM");
                return;
            }

            PanelStack.SetOverlayPanel(new SettingsVM(Context) { TabName = "EDM" });
        }

        #endregion

        #region IDisposable Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The progress timer stops first. At top level the stack is cleared directly, because
            // Pop there would ask to shut down; above it, Pop closes overlays and panels one at a
            // time.
            if (progressTimer != null)
                progressTimer.Dispose();

            while (PanelStack.Count > 0)
            {
                if (EmITopLevelDialog)
                    PanelStack.Clear();
                else
                    Pop();
            }
        }

        #endregion

        #region Progress Timer

        private Timer progressTimer;
        #endregion

        #region unkategorisiert

        /// <summary>
        /// Id of the progress subscription, 0 when there is none. OnScannerStateChanged subscribes
        /// when a wake-up activity starts, and unsubscribes and clears the text when it ends.
        /// </summary>
        private long progressSubscription;
 
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateScannerStateTick(object sender, EventArgs e)
        {
            updateScannerStateCall.Call();
        }

        //-------------------------------------
        // Scanner state changed event

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScannerStateChanged(Alrinor.Scanning.Control.ScanControlState e)
        {
            if (e.CheckFlagAndNoError(Alrinor.Scanning.Control.ScanControlState.WakeUpActivityRunning))
            {
                if (progressSubscription == 0)
                {
                    progressSubscription = EventManager.SubscribeProgressChanged(OnProgressChanged);
                }
            }
            else
            {
                if (progressSubscription != 0)
                {
                    EventManager.Unsubscribe(progressSubscription);
                    progressSubscription = 0;
                    WakeUpProgressText = null;
                }
            }
            // Every scanner-state event also runs the full status update.
            UpdateScannerStateIfConnected(true);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdatePowerInfoTick(object sender, EventArgs e)
        {
            updatePowerInfoCall.Call();
        }

        //-------------------------------------
        // UpdateProgress every 500ms

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnProgressTimer(object f)
        {
            progressCall.Call();
        }

        //-------------------------------------
        // UpdateScannerMemoryInfo every five seconds

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateMemoryInfoTick(object sender, EventArgs e)
        {
            updateMemoryInfoCall.Call();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateWakeUpInfoTick(object sender, EventArgs e)
        {
            updateWakeUpInfoCall.Call();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUpdateUpsideDownTick(object sender, EventArgs e)
        {
            updateUpsideDownCall.Call();
        }


        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RestartScanner()
        {
            // The flag is set before the restart call, so later failures are not traced and
            // UpdateView moves to the shutdown screen; the stack is cleared afterwards.
            shutdownFollowingSwitchOff = true;
            Environment.ScanControl.Restart();
            PanelStack.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShutDownScanner()
        {
            // Same order as RestartScanner, with ShutDown instead of Restart.
            shutdownFollowingSwitchOff = true;
            Environment.ScanControl.ShutDown();
            PanelStack.Clear();
        }
    }
}

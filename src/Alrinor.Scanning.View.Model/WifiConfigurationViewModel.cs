/*
 * A view model for editing the WLAN and Bluetooth settings of the scanner. The constructor fetches
 * both configurations from ScanControl once, and the property setters edit those objects.
 * UpdateView runs ActualizeViewAction, which compares the live configurations from ScanControl
 * with the edited ones and sets two pending flags and the status text. Those flags enable the save
 * commands and block Continue. Saving hands the edited object to ScanControl in a started Task,
 * which clears the matching flag, and the switch value at save time is kept so that a later switch
 * change while connected counts as pending.
 */
using System;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    public class WifiConfigurationViewModel : ViewModelBase
    {
        /// <summary>
        /// Set by ActualizeViewAction when the live configuration still differs from the edited
        /// one, and cleared by a save that returned without throwing; while either is true,
        /// OnCanCont is false.
        /// </summary>
        private bool _updateWifiConfigurationHasToBeCalled;
        private bool _updateBluetoothConfigurationHasToBeCalled;

        /// <summary>
        /// The switch value recorded by the last save, or the enum's default value before any save;
        /// while the live state is Connected, an edited switch that differs from it counts as
        /// unsaved.
        /// </summary>
        private WifiSwitch _wifiSwitch;
        private BluetoothSwitch _bluetoothSwitch;

        private readonly AsyncAction _actualizeViewAction;
        /// <summary>
        /// Objects returned by ScanControl in the constructor; the setters below write straight
        /// into them, and they reach ScanControl only through the save methods.
        /// </summary>
        private readonly WifiConfiguration _wifiConfiguration;
        private readonly BluetoothConfiguration _bluetoothConfiguration;

        public WifiConfigurationViewModel(IViewContext context)
            : base(context)
        {
            _wifiConfiguration = ScanControl.GetWifiConfiguration();
            _bluetoothConfiguration = ScanControl.GetBluetoothConfiguration();
            _actualizeViewAction = AsyncAction.Create(ActualizeViewAction, null, null);
        }

        public WifiSwitch WifiSwitch
        {
            get { return _wifiConfiguration.WifiSwitch; }
            set
            {
                // Returning on an equal value keeps PropertyChanged from firing for a no-op set.
                if (_wifiConfiguration.WifiSwitch == value) return;
                _wifiConfiguration.WifiSwitch = value;
                OnPropertyChanged("WifiSwitch");
            }
        }

        public BluetoothSwitch BluetoothSwitch
        {
            get { return _bluetoothConfiguration.BluetoothSwitch; }
            set
            {
                if (_bluetoothConfiguration.BluetoothSwitch == value) return;
                _bluetoothConfiguration.BluetoothSwitch = value;
                OnPropertyChanged("BluetoothSwitch");
            }
        }

        public WifiConnectionType WifiConnectionType
        {
            get
            {
                return _wifiConfiguration.WifiConnectionType;
            }
            set
            {
                // When no access point is available, every request, AccessPoint included, becomes
                // Client, so a binding that sets AccessPoint reads back Client.
                if (!ScanControl.IsWifiAccessPointAvailable())
                    value = WifiConnectionType.Client;

                if (_wifiConfiguration.WifiConnectionType == value) return;
                _wifiConfiguration.WifiConnectionType = value;
                OnPropertyChanged("WifiConnectionType");
                // AccessPointMode is computed from this property, so its binding must be told too.
                OnPropertyChanged("AccessPointMode");
            }
        }

        public string SSID
        {
            get
            {
                return _wifiConfiguration.SSID;
            }
        }

        public string BTName
        {
            get
            {
                return _bluetoothConfiguration.Name;
            }
        }

        public string IPAddress
        {
            get
            {
                return _wifiConfiguration.IPAddress;
            }
        }

        public string Key
        {
            get { return _wifiConfiguration.Key; }
            set
            {
                if (_wifiConfiguration.Key == value) return;
                _wifiConfiguration.Key = value;
                OnPropertyChanged("Key");
            }
        }

        /// <summary>
        /// Reflects the edited connection type, not the live state reported by ScanControl.
        /// </summary>
        public bool AccessPointMode
        {
            get { return WifiConnectionType == WifiConnectionType.AccessPoint; }
        }

        public bool IsPhaseBased
        {
            get { return ScanControl.GetFeatures().IsPhaseBased; }
        }

        public bool BluetoothAvailable
        {
            get
            {
                // True for every state except NotAvailable, including Disabled and Failure.
                return (_bluetoothConfiguration.State != BluetoothState.NotAvailable);
            }
        }

        public bool ProductionMode
        {
            get
            {
                return true;
            }
        }

        public bool OnCanCont()
        {
            // Continue needs no pending save on either side, and needs WiFi switched off or the
            // key rule met. For example, WiFi on in access point mode with a 3-character key gives
            // false, while the same key with WifiOff gives true.
            return (!(_updateWifiConfigurationHasToBeCalled ||
                      _updateBluetoothConfigurationHasToBeCalled))
                   && (
                       ((WifiSwitch == WifiSwitch.WifiOff)) ||
                       (!(AccessPointMode && (_wifiConfiguration.Key.Length < 8)))
                      );
        }

        public virtual void OnCont()
        {
            // The guard repeats the check, because the command can be invoked without the UI
            // consulting OnCanCont first.
            if (!OnCanCont()) return;
            PanelStack.Pop();
        }

        public bool OnCanSaveWifiConfiguration()
        {
            // The same key rule as OnCanCont, but it requires a pending WiFi change rather than
            // none.
            return _updateWifiConfigurationHasToBeCalled
                   && (
                       ((WifiSwitch == WifiSwitch.WifiOff)) ||
                       (!(AccessPointMode && (_wifiConfiguration.Key.Length < 8)))
                      );
        }

        public void OnSaveWifiConfiguration()
        {
            if (!OnCanSaveWifiConfiguration()) return;
            // The status text is chosen from ScanControl's state before the task starts, so it
            // describes the change about to be applied.
            SetStatus();
            var task = new Task(SaveWifiConfiguration);
            // The continuation runs only when the task faults and only logs the inner exception;
            // the pending flag then stays true, because SaveWifiConfiguration threw before
            // clearing it.
            task.ContinueWith(t =>
            {
                if (t.Exception != null)
                    Tracer.TraceInformation("Task aborded because of {0}", t.Exception.InnerException);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.Start();

            // The switch is recorded right after Start, without waiting for the task, so the next
            // refresh compares against the value just submitted.
            _wifiSwitch = _wifiConfiguration.WifiSwitch;
        }

        public bool OnCanSaveBluetoothConfiguration()
        {
            // Unlike WiFi, the Bluetooth save has no key condition; a pending change alone enables
            // it.
            return _updateBluetoothConfigurationHasToBeCalled;
        }

        public void OnSaveBluetoothConfiguration()
        {
            if (!OnCanSaveBluetoothConfiguration()) return;
            SetBTStatus();
            var task = new Task(SaveBluetoothConfiguration);
            task.ContinueWith(t =>
            {
                if (t.Exception != null)
                    Tracer.TraceInformation("Task aborded because of {0}", t.Exception.InnerException);
            }, TaskContinuationOptions.OnlyOnFaulted);
            task.Start();

            _bluetoothSwitch = _bluetoothConfiguration.BluetoothSwitch;
        }

        public override void UpdateView()
        {
            // ActualizeViewAction assigns StatusText without raising PropertyChanged, so this
            // notification is what publishes the new text.
            _actualizeViewAction.Call();
            OnPropertyChanged("StatusText");

            base.UpdateView();
        }

        private void SetStatus()
        {
            WifiConfiguration wifiConfig = ScanControl.GetWifiConfiguration();
            // Disabled with Automatic or On gives "enabling", and Connected with Off gives
            // "disabling". Every other pair, Failure included, falls through to "Busy".
            if ((wifiConfig.State == WifiState.Disabled) &&
                ((_wifiConfiguration.WifiSwitch == WifiSwitch.WifiAutomatic) || (_wifiConfiguration.WifiSwitch == WifiSwitch.WifiOn)))
            {
                // Enabling wifi
                StatusText = StringTable.Translate("Enabling Wifi@StatusBar");
            }
            else if ((wifiConfig.State == WifiState.Connected) && (_wifiConfiguration.WifiSwitch == WifiSwitch.WifiOff))
            {
                // Disabling wifi
                StatusText = StringTable.Translate("Disabling Wifi@StatusBar");
            }
            else
            {
                // No change
                StatusText = StringTable.Translate("Busy");
            }
            OnPropertyChanged("StatusText");
        }

        private void SetBTStatus()
        {
            BluetoothConfiguration btConfig = ScanControl.GetBluetoothConfiguration();
            if ((btConfig.State == BluetoothState.Disabled) &&
                ((_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothAutomatic) || (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOn)))
            {
                // Enabling Bluetooth
                StatusText = StringTable.Translate("Enabling Bluetooth@StatusBar");
            }
            else if ((btConfig.State == BluetoothState.Connected) && (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOff))
            {
                // Disabling Bluetooth
                StatusText = StringTable.Translate("Disabling Bluetooth@StatusBar");
            }
            else
            {
                // No change
                StatusText = StringTable.Translate("Busy");
            }
            OnPropertyChanged("StatusText");
            // BluetoothAvailable is notified here, although it reads the state stored in the
            // edited Bluetooth object.
            OnPropertyChanged("BluetoothAvailable");
        }

        private void ActualizeViewAction()
        {
            WifiConfiguration wifiConfig = ScanControl.GetWifiConfiguration();
            BluetoothConfiguration btConfig = ScanControl.GetBluetoothConfiguration();

            // When the IP address changed, this pass only copies it and leaves the WiFi pending
            // flag as it was; the comparison runs only on a pass where the addresses match.
            if (_wifiConfiguration.IPAddress != wifiConfig.IPAddress)
            {
                _wifiConfiguration.IPAddress = wifiConfig.IPAddress;
                OnPropertyChanged("IPAddress");
            }
            else
            {
                // Wifi configuration still has to be saved if the key or the
                // connection type differs from ScanControl, or if the Wifi state
                // does not match the Wifi switch setting.
                if ((wifiConfig.Key != _wifiConfiguration.Key) ||
                    ((wifiConfig.WifiConnectionType == WifiConnectionType.AccessPoint) &&
                     (_wifiConfiguration.WifiConnectionType == WifiConnectionType.Client)) ||
                    ((wifiConfig.WifiConnectionType == WifiConnectionType.Client) &&
                     (_wifiConfiguration.WifiConnectionType == WifiConnectionType.AccessPoint)) ||
                    ((wifiConfig.State == WifiState.Disabled) &&
                     (_wifiConfiguration.WifiSwitch == WifiSwitch.WifiAutomatic)) ||
                    ((wifiConfig.State == WifiState.Disabled) &&
                     (_wifiConfiguration.WifiSwitch == WifiSwitch.WifiOn)) ||
                    ((wifiConfig.State == WifiState.Connected) &&
                     (_wifiConfiguration.WifiSwitch == WifiSwitch.WifiOff)) ||
                    ((wifiConfig.State == WifiState.Connected) &&
                     (_wifiConfiguration.WifiSwitch != _wifiSwitch)) ||
                    ((wifiConfig.State == WifiState.Failure) &&
                     (WifiSwitch == WifiSwitch.WifiOff)))
                {
                    _updateWifiConfigurationHasToBeCalled = true;
                }
                else
                {
                    _updateWifiConfigurationHasToBeCalled = false;
                }
            }

            // Bluetooth is pending when it is Disabled or in Failure while switched Automatic or
            // On, or Connected while switched Off or switched differently from the last save. For
            // example, Failure with BluetoothOff is not pending.
            if (((btConfig.State == BluetoothState.Disabled) &&
                (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothAutomatic)) ||
                ((btConfig.State == BluetoothState.Disabled) &&
                (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOn)) ||
                ((btConfig.State == BluetoothState.Connected) &&
                (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOff)) ||
                ((btConfig.State == BluetoothState.Connected) &&
                (_bluetoothConfiguration.BluetoothSwitch != _bluetoothSwitch)) ||
                ((btConfig.State == BluetoothState.Failure) &&
                 (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothAutomatic)) ||
                 ((btConfig.State == BluetoothState.Failure) &&
                 (_bluetoothConfiguration.BluetoothSwitch == BluetoothSwitch.BluetoothOn)))
            {
                _updateBluetoothConfigurationHasToBeCalled = true;
            }
            else
            {
                _updateBluetoothConfigurationHasToBeCalled = false;
            }

            // The checks run in priority order: short key, then unsaved changes, then WiFi
            // failure, else no text. For example, access point mode with a 5-character key shows
            // the key message even when saves are pending.
            if ((WifiSwitch != WifiSwitch.WifiOff) && (AccessPointMode) && (_wifiConfiguration.Key.Length < 8))
            {
                StatusText = StringTable.Translate("Key to short");
            }
            else if (_updateBluetoothConfigurationHasToBeCalled || _updateWifiConfigurationHasToBeCalled)
            {
                StatusText = StringTable.Translate("Set to save changes");
            }
            else if ((WifiSwitch != WifiSwitch.WifiOff) && (wifiConfig.State == WifiState.Failure))
            {
                StatusText = StringTable.Translate("Wifi failure");
            }
            else
            {
                StatusText = null;
            }
        }

        private void SaveWifiConfiguration()
        {
            // This runs inside the Task started by OnSaveWifiConfiguration; the flag is cleared
            // only if SetWifiConfiguration returns without throwing.
            ScanControl.SetWifiConfiguration(_wifiConfiguration);
            _updateWifiConfigurationHasToBeCalled = false;
        }

        private void SaveBluetoothConfiguration()
        {
            // As with WiFi, the Bluetooth flag stays set if SetBluetoothConfiguration throws, so
            // the save command remains enabled.
            ScanControl.SetBluetoothConfiguration(_bluetoothConfiguration);
            _updateBluetoothConfigurationHasToBeCalled = false;
        }
    }
}

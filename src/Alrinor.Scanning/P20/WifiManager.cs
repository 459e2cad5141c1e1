/*
 * Keeps one configuration object, which also serves as its lock, and drives everything from its
 * WifiSwitch. SetWifiConfiguration copies in the new values and calls ReConfigureModule, and
 * Initialize calls it too. ReConfigureModule picks EnableModule or DisableModule. Each of these
 * changes the WLAN power and the access point, then ends in SetState, which compares the old and
 * new state and the derived connection state to decide which events to raise. Subclasses change
 * only the access point calls and DeviceConnected.
 */
using System;
using System.Diagnostics;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The scanner's WLAN: keeps the configuration, follows its switch (on and automatic enable the
    /// module), powers the WLAN device and reports the state. The access point itself is run by the
    /// scanner's operating system image (StartAccessPoint/StopAccessPoint), which exists only on the
    /// scanner; off the scanner enabling the module fails and the state becomes Failure.
    /// </summary>
    public class WifiManager : IWifiManager
    {
        protected static readonly TraceSource Tracer = new TraceSource("WIFI");
        private readonly IPowerManagement _powerManagement;
        /// <summary>
        /// The switch starts as NotSet, so Initialize before any SetWifiConfiguration takes the
        /// disable path.
        /// </summary>
        private readonly WifiConfiguration _configuration = new WifiConfiguration { WifiSwitch = WifiSwitch.NotSet };
        /// <summary>
        /// Unknown is neither On nor Connected, so a first DisableModule only cuts power and never
        /// calls StopAccessPoint.
        /// </summary>
        private WifiState _state = WifiState.Unknown;

        public WifiManager(IPowerManagement powerManagement)
        {
            _powerManagement = powerManagement;
        }

        public WifiState State
        {
            get { return _state; }
        }

        public event ChangedWifiStateEventHandler WifiStateChanged;

        public event ChangedWifiConnectionStateEventHandler WifiConnectionStateChanged;

        public virtual void Initialize()
        {
            ReConfigureModule();
        }

        /// <summary>
        /// Returns a fresh copy, so callers cannot change the stored configuration. Its State comes
        /// from _state, not from the stored configuration.
        /// </summary>
        public WifiConfiguration GetWifiConfiguration()
        {
            lock (_configuration)
            {
                return new WifiConfiguration
                {
                    WifiSwitch = _configuration.WifiSwitch,
                    State = _state,
                    WifiConnectionType = _configuration.WifiConnectionType,
                    SSID = _configuration.SSID,
                    Key = _configuration.Key,
                    IPAddress = _configuration.IPAddress
                };
            }
        }

        /// <summary>
        /// Copies field by field and ignores the incoming State. The lock is released before
        /// ReConfigureModule, which takes it again through GetWifiConfiguration when enabling.
        /// </summary>
        public void SetWifiConfiguration(WifiConfiguration configuration)
        {
            lock (_configuration)
            {
                _configuration.WifiSwitch = configuration.WifiSwitch;
                _configuration.WifiConnectionType = configuration.WifiConnectionType;
                _configuration.SSID = configuration.SSID;
                _configuration.Key = configuration.Key;
                _configuration.IPAddress = configuration.IPAddress;
            }
            ReConfigureModule();
        }

        public void ReConfigureModule()
        {
            // Only WifiOn and WifiAutomatic enable. NotSet, off and any other value all disable.
            var wifiSwitch = _configuration.WifiSwitch;
            if (wifiSwitch == WifiSwitch.WifiOn || wifiSwitch == WifiSwitch.WifiAutomatic)
            {
                EnableModule();
            }
            else
            {
                DisableModule();
            }
        }

        public virtual void EnableModule()
        {
            try
            {
                _powerManagement.SetSystemPartPower(PowerableSystemParts.WlanDevice, true);
                // Hands a locked snapshot of the configuration to the access point. In this base
                // class StartAccessPoint throws, and the catch below turns that into Failure
                // instead of letting the exception out.
                StartAccessPoint(GetWifiConfiguration());
                SetState(WifiState.On);
            }
            catch (Exception e)
            {
                Tracer.TraceException(e);
                SetState(WifiState.Failure);
            }
        }

        public virtual void DisableModule()
        {
            try
            {
                // The access point is stopped only when the state says it is running. From
                // Failure, Disabled or Unknown the code goes straight to cutting power.
                if (_state == WifiState.On || _state == WifiState.Connected)
                {
                    StopAccessPoint();
                }
                _powerManagement.SetSystemPartPower(PowerableSystemParts.WlanDevice, false);
                SetState(WifiState.Disabled);
            }
            catch (Exception e)
            {
                Tracer.TraceException(e);
                SetState(WifiState.Failure);
            }
        }

        public void EnableIPerf()
        {
            throw new NotSupportedException("The iperf server is part of the scanner's system image and runs only on the scanner.");
        }

        public void DisableIPerf()
        {
            throw new NotSupportedException("The iperf server is part of the scanner's system image and runs only on the scanner.");
        }

        public bool IsWifiAccessPointAvailable()
        {
            return _state == WifiState.On || _state == WifiState.Connected;
        }

        public WifiConnectionState GetConnectionState()
        {
            switch (_state)
            {
                case WifiState.Connected:
                    return WifiConnectionState.EnabledAndConnected;
                case WifiState.On:
                    // On counts as connected only if DeviceConnected says so. Here it returns
                    // false, giving EnabledAndNotConnected. The simulation returns true, giving
                    // EnabledAndConnected.
                    return DeviceConnected ? WifiConnectionState.EnabledAndConnected : WifiConnectionState.EnabledAndNotConnected;
                default:
                    return WifiConnectionState.DisabledAndOffline;
            }
        }

        /// <summary>
        /// Whether a device is connected to the enabled access point; the scanner's system image
        /// tracks its clients, so here none is known.
        /// </summary>
        protected virtual bool DeviceConnected
        {
            get { return false; }
        }

        protected virtual void StartAccessPoint(WifiConfiguration configuration)
        {
            throw new NotSupportedException("The WLAN access point is run by the scanner's system image and exists only on the scanner.");
        }

        protected virtual void StopAccessPoint()
        {
            throw new NotSupportedException("The WLAN access point is run by the scanner's system image and exists only on the scanner.");
        }

        protected void SetState(WifiState state)
        {
            // The old connection state must be read before _state is overwritten. For example, in
            // the simulation On to Disabled raises WifiStateChanged and then a connection change
            // from EnabledAndConnected to DisabledAndOffline. Disabled to Disabled raises neither
            // event.
            WifiConnectionState oldConnection = GetConnectionState();
            WifiState oldState = _state;
            _state = state;
            if (oldState != state && WifiStateChanged != null)
            {
                // Handlers run synchronously on the thread that changed the state.
                WifiStateChanged(EventArgs.Empty);
            }
            WifiConnectionState connection = GetConnectionState();
            if (oldConnection != connection && WifiConnectionStateChanged != null)
            {
                WifiConnectionStateChanged(new WifiConnectionMessage(connection));
            }
        }

        public void Dispose()
        {
        }
    }
}

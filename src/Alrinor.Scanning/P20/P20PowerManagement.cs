/*
 * Exposes the base board's power features. The constructor reads the info for every power source
 * id, then sets up a polled property of the active source that is checked every second. When the
 * active source changes, all infos are read again and PowerInfosChanged fires. Shut down and
 * restart share one lock-guarded pending state, so only the first request of either kind is acted
 * on and later calls to either return silently. Part switches and the auto-run flag pass straight
 * through to the board, with AllModules expanded into the individual parts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// Power management through the base board: the power sources it reports (polled once a second),
    /// the switches of the powerable parts, the auto-run flag, and the shut down and restart requests
    /// that end the running system.
    /// </summary>
    public class P20PowerManagement : IPowerManagement
    {
        private static readonly TraceSource Tracer = new TraceSource("POWERMANAGEMENT");
        private readonly object _lock = new object();
        private readonly IP20BaseBoard _baseBoard;
        private readonly PolledProperty<PowerSourceSelectedId> _activePowerSource;

        public P20PowerManagement(IP20BaseBoard baseBoard)
        {
            _baseBoard = baseBoard;
            PowerSourceInfos = new Dictionary<PowerSourceId, PowerSourceInfo>();
            // Filling the dictionary before the poller exists means PowerSourceInfos holds an
            // entry for every id by the time the constructor returns.
            ReadPowerSourceInfos();
            // The board is read both as the polling function, whose argument is ignored, and once
            // directly here as the starting value.
            _activePowerSource = new PolledProperty<PowerSourceSelectedId>(TimeSpan.FromSeconds(1), _ => _baseBoard.ActivePowerSource, _baseBoard.ActivePowerSource)
            {
                Name = "ActivePowerSource"
            };
            _activePowerSource.ValueChanged += (oldValue, newValue) => OnPowerSourceChanged();
        }

        public INotifyProperty<PowerSourceSelectedId> ActivePowerSource
        {
            get { return _activePowerSource; }
        }

        public Dictionary<PowerSourceId, PowerSourceInfo> PowerSourceInfos { get; private set; }

        public event Action ShutDownInitiated;

        public event Action RestartInitiated;

        public event EventHandler<EventArgs> PowerInfosChanged;

        public event EventHandler ShutdownRequested;

        public bool ShutDownRequestPending { get; private set; }

        public bool RestartRequestPending { get; private set; }

        public bool AutoRunFlag
        {
            get { return _baseBoard.AutoRun; }
            set { _baseBoard.AutoRun = value; }
        }

        public void ShutDown()
        {
            // The check and the flag set happen under one lock, so concurrent ShutDown and Restart
            // calls lead to a single request. The events are raised outside the lock.
            lock (_lock)
            {
                if (ShutDownRequestPending || RestartRequestPending)
                {
                    return;
                }
                ShutDownRequestPending = true;
            }
            Tracer.TraceInformation("Shut down initiated");
            // ShutdownRequested is raised before ShutDownInitiated. Each event field is copied to
            // a local first, so an unsubscribe between the check and the call cannot make it null.
            var requested = ShutdownRequested;
            if (requested != null)
            {
                requested(this, EventArgs.Empty);
            }
            var initiated = ShutDownInitiated;
            if (initiated != null)
            {
                initiated();
            }
        }

        public void Restart()
        {
            lock (_lock)
            {
                if (ShutDownRequestPending || RestartRequestPending)
                {
                    return;
                }
                RestartRequestPending = true;
            }
            Tracer.TraceInformation("Restart initiated");
            // Unlike ShutDown, a restart raises only its own event, not ShutdownRequested.
            var initiated = RestartInitiated;
            if (initiated != null)
            {
                initiated();
            }
        }

        public double GetActualCurrent()
        {
            return _baseBoard.GetSystemCurrent();
        }

        public bool GetSystemPartPowerState(PowerableSystemParts aPowerableSystemPart)
        {
            // AllModules is accepted for switching power but not for reading a state, so asking
            // for its state throws ArgumentException.
            if (aPowerableSystemPart == PowerableSystemParts.AllModules)
            {
                throw new ArgumentException("The power state is read per part, not for AllModules.", "aPowerableSystemPart");
            }
            return _baseBoard.GetPowerSwitch(aPowerableSystemPart);
        }

        public void SetSystemPartPower(PowerableSystemParts aSystemPart, bool setPowerOn)
        {
            if (aSystemPart != PowerableSystemParts.AllModules)
            {
                _baseBoard.SetPowerSwitch(aSystemPart, setPowerOn);
                return;
            }
            // Enum.GetValues yields every defined value, including AllModules, which is skipped.
            // Switching off turns off every part including the USB port; switching on leaves the
            // USB port as it was.
            foreach (PowerableSystemParts part in Enum.GetValues(typeof(PowerableSystemParts)))
            {
                // the USB port is never switched on together with the other modules
                if (part != PowerableSystemParts.AllModules && !(setPowerOn && part == PowerableSystemParts.UsbPort))
                {
                    _baseBoard.SetPowerSwitch(part, setPowerOn);
                }
            }
        }

        private void ReadPowerSourceInfos()
        {
            foreach (PowerSourceId id in Enum.GetValues(typeof(PowerSourceId)))
            {
                // Indexer assignment replaces existing entries, so rereads update the same
                // dictionary object that callers already hold.
                PowerSourceInfos[id] = _baseBoard.GetPowerSourceInfo(id);
            }
        }

        private void OnPowerSourceChanged()
        {
            ReadPowerSourceInfos();
            var handler = PowerInfosChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            // Only polling stops; the board is not touched and event subscribers stay attached.
            _activePowerSource.SuspendPolling = true;
        }
    }
}

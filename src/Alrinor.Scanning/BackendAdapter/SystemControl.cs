/*
 * Exposes instrument information, power, storage and tilt settings, and lookup-table files through
 * ISystemControl, reading from a scan control and a scan store. The constructor reads the system
 * info once, derives the feature set from it, subscribes to power-source changes and starts a
 * long-running surveillance task. That task emits the battery, internal storage and USB drive
 * status once, then polls all three every second. It emits a status only when it differs from the
 * last one it emitted, and it raises a battery-low notification when both batteries are under ten
 * percent without external power. Dispose detaches the power handler and cancels the polling loop.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Decoders;
using Alrinor.Scanning.ScannerAPI.Control;
using Alrinor.Scanning.ScannerAPI.Data;
using DriveInfo = System.IO.DriveInfo;
using Alrinor.Scanning.ScannerAPI;

namespace Alrinor.Scanning.BackendAdapter
{
    /// <summary>
    /// Class for access to the instrument status. 
    /// </summary>
    public class SystemControl : ISystemControl, IDisposable
    {
        /// <summary>
        /// Read once in the constructor; the instrument type, serial number and firmware getters
        /// all read from it.
        /// </summary>
        readonly SystemInfo _systemInfo;
        readonly IScanControl _scanControl;
        readonly IScanStore _scanStore;
        readonly IScannerFeatures _features;

        /// <summary>
        /// Checked by the loop in Run once per iteration; Thread.Sleep is not interrupted by it, so
        /// after Cancel the loop can run for up to a second before it stops.
        /// </summary>
        CancellationTokenSource _cancelSurv;
        /// <summary>
        /// Records whether the previous poll found the battery low, so BatteryLow is raised once
        /// per transition into the low state instead of every second.
        /// </summary>
        bool lastbatstatuslow;

        /// <summary>
        /// Event triggered when the battery status changes. 
        /// </summary>
        PxxEvent<BatteryStatus> _batteryStatusChanged = new PxxEvent<BatteryStatus>();

        /// <summary>
        /// Event triggered when the storage status changes. 
        /// </summary>
        PxxEvent<StorageStatus> _storageStatusChanged = new PxxEvent<StorageStatus>();

        /// <summary>
        /// Event triggered when the pen drive status changes. 
        /// </summary>
        PxxEvent<StorageStatus> _penDriveStatusChanged = new PxxEvent<StorageStatus>();

        /// <summary>
        /// Event triggered when a notification occurs. 
        /// </summary>
        PxxEvent<Notification> _notification = new PxxEvent<Notification>();

        public SystemControl(IScanControl scanControl, IScanStore scanStore)
        {
            _scanControl = scanControl;
            _scanStore = scanStore;
            _systemInfo = _scanControl.GetSystemInfo();
            // The feature set is derived once from the system info read just before;
            // HasSensitivityFeature reads it.
            _features = new ScannerFeatures(new ScannerInfoImpl(_systemInfo,null));
            _cancelSurv = new CancellationTokenSource();
             //开启线程监控电池电量 
            _scanControl.ActivePowerSourceChanged += this.ScanControl_ActivePowerSourceChanged;          
            // LongRunning requests a dedicated thread, since Run blocks in Thread.Sleep for as
            // long as the loop runs.
            var t = new Task(this.Run,_cancelSurv.Token, TaskCreationOptions.LongRunning);
            t.Start();
        }

        /// <summary>
        /// Destroy.
        /// </summary>
        ~SystemControl()
        {
            // Runs the same unsubscribe and cancel as Dispose, because Dispose(bool) does not look
            // at its flag.
            this.Dispose(false);
        }

        /// <summary>
        /// Gets the instrument type.
        /// </summary>
        /// <returns>
        /// The instrument type.
        /// </returns>
        public string GetInstrumentType()
        {
            return _systemInfo.InstrumentType; 
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <returns>
        /// The serial number.
        /// </returns>
        public string GetSerialNumber()
        {
            return _systemInfo.SerialNr;
        }

        /// <summary>
        /// Gets the firmware version.
        /// </summary>
        /// <returns>
        /// The firmware version.
        /// </returns>
        public string GetFirmwareVersion()
        {
            return _systemInfo.FirmwareNr;
        }
        /// <summary>
        /// Checks whether the scanner has sensitivity support. 
        /// </summary>
        /// <returns>
        /// <c>true</c> if the scanner has sensitivity support; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSensitivityFeature()
        {
            return _features.HasSensitivity;
        }

        /// <summary>
        /// Gets the battery status. 
        /// </summary>
        public BatteryStatus GetBatteryStatus()
        {
            // Queries the device on each call rather than reusing the status last polled by Run.
            var powerInfo = _scanControl.GetPowerInfo();
            return ConvertPowerInfo(powerInfo);
        }

        /// <summary>
        /// Method that determines whether Scan is powered externally. 
        /// </summary>
        /// <returns>
        /// <c>true</c> if scan has external power and external power is active; otherwise, <c>false</c>.
        /// </returns>
        public bool IsExternallyPowered()
        {
            var powerInfo = _scanControl.GetPowerInfo();
            // External power counts only when it is both present and the active source; a supply
            // that is available but not active returns false.
            return powerInfo.External.Available && powerInfo.External.Active;
        }

        /// <summary>
        /// Gets the storage status. 
        /// </summary>
        public StorageStatus GetStorageStatus()
        {
            var diskInfo = _scanStore.GetDiskInfo(StorageLocation.InternalMemory);
            // Used space is TotalBytes minus BytesFree, computed before the cast to long: with
            // 1000 total and 300 free, the status reports 700 used and 300 free.
            return new StorageStatus(diskInfo.Available, (long)(diskInfo.TotalBytes - diskInfo.BytesFree), (long)diskInfo.BytesFree);
        }

        /// <summary>
        /// Gets the pen drive status. 
        /// </summary>
        public StorageStatus GetPenDriveStatus()
        {
            // Same computation as GetStorageStatus, applied to the external USB location.
            var diskInfo = _scanStore.GetDiskInfo(StorageLocation.ExternalUsb);
            return new StorageStatus(diskInfo.Available, (long)(diskInfo.TotalBytes - diskInfo.BytesFree), (long)diskInfo.BytesFree);
        }

        /// <summary>
        /// Gets the tilt compensation parameters.
        /// </summary>
        /// <returns>The tilt compensation parameters.</returns>
        public Alrinor.Scanning.Control.TiltCompensation GetTiltCompensation()
        {
            return _scanControl.GetTiltCompensation();
        }

        public void SetTiltCompensation(Alrinor.Scanning.Control.TiltCompensation tiltCompensation)
        {
            _scanControl.SetTiltCompensation(tiltCompensation);
            return;
        }

        public OutOfRangeHandling GetTiltOutOfRangeHandling()
        {
            return _scanControl.GetTiltOutOfRangeHandling();
        }

        public void SetTiltOutOfRangeHandling(OutOfRangeHandling outOfRangeHandling)
        {
            _scanControl.SetTiltOutOfRangeHandling(outOfRangeHandling);
            return;
        }           
 
        public Stream GetLookupTableStream(ScanResolution resolution, LookupTableTemperature temperature,
            int lwpoResolution, int azStep)
        {
            long timeStamp;
            ScanControlState scanState = _scanControl.GetState(out timeStamp);
            // Still connecting (sensor not connected yet) or initializing (cold start).
            if (!scanState.CheckFlag(ScanControlState.SensorConnected) || scanState.CheckFlag(ScanControlState.ColdStartInProgress))
            {
                // Thrown without a message whenever the sensor is not yet connected or a cold
                // start is running; no file is opened in that case.
                throw new InvalidOperationException();
            }

            // The enum's underlying value n maps to 50 / 2^n: 0 gives 50, 1 gives 25, and 3 gives
            // 6.25.
            var importResolution = 50.0 / Math.Pow(2.0, (int)resolution);
            // This overload also takes lwpoResolution and azStep, whereas GetLookupTableName and
            // IsLookupTableAvailable use the overload that takes only resolution and temperature.
            string importFileName = PiCiLookupTableDecoderExtensions.GetLookupTableName(importResolution, lwpoResolution, azStep, temperature);
            string fileName = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder, importFileName);

            // FileMode.Create replaces any existing table or creates a new one. The stream is
            // write-only and the caller must dispose it. FileShare.ReadWrite lets other handles
            // open the file while it is being written.
            return File.Open(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
        }

        public bool IsLookupTableAvailable(ScanResolution resolution, LookupTableTemperature temperature)
        {
            string fileName = Path.Combine(ScannerEnvironment.Instance.LookupTablesFolder,
                GetLookupTableName(resolution, temperature));
            // A missing file is reported as unavailable without running the content check.
            bool fileExists = File.Exists(fileName);
            if (!fileExists)
                return false;

            // An existing file counts as available only if the decoder accepts its content.
            bool isValid = PiCiLookupTableDecoder.CheckLookupTable(fileName);
            return isValid;
        }    

        public void OnBatteryStatusChanged(ref Measurement.Subscription<BatteryStatus> subscription, EventHandler<BatteryStatus> callback)
        {
            // Connects the callback to the battery event, which both the polling loop and the
            // power-source handler emit.
            _batteryStatusChanged.Connect(ref subscription, callback);
        }

        public void OnNotification(ref Measurement.Subscription<Notification> subscription, EventHandler<Notification> callback)
        {
            _notification.Connect(ref subscription, callback);
        }

        public void OnStorageStatusChanged(ref Measurement.Subscription<StorageStatus> subscription, EventHandler<StorageStatus> callback)
        {
            _storageStatusChanged.Connect(ref subscription, callback);
        }

        public void OnPenDriveStatusChanged(ref Measurement.Subscription<StorageStatus> subscription, EventHandler<StorageStatus> callback)
        {
            _penDriveStatusChanged.Connect(ref subscription, callback);
        }

        /// <summary>
        /// Gets the kinematic parameters.
        /// </summary>
        /// <returns>The kinematic parameters.</returns>
        public KinematicParameters GetKinematicParameters()
        {
            return _scanControl.GetKinematicParameters();
        }

        public string GetLookupTableName(ScanResolution resolution, LookupTableTemperature temperature)
        {
            // Same 50 / 2^n mapping as GetLookupTableStream, passed to the two-argument name
            // overload.
            var importResolution = 50.0 / Math.Pow(2.0, (int)resolution);
            return PiCiLookupTableDecoderExtensions.GetLookupTableName(importResolution, temperature);           
        }

        void ScanControl_ActivePowerSourceChanged(object sender, ActivePowerSourceChangedArgs e)
        {
            // Skips the device query when nobody is subscribed. Unlike Run, this emits even an
            // unchanged status, and it does not update Run's last value, so Run may emit the same
            // status again on its next poll.
            if (!_batteryStatusChanged.IsSubscribed()) return;     
            var status = this.GetBatteryStatus();
            _batteryStatusChanged.Emit(status);
        }

        void Run()
        {
            // These first statuses are emitted unconditionally and become the baseline for the
            // change checks in the loop.
            var batteryStatus = this.GetBatteryStatus();
            _batteryStatusChanged.Emit(batteryStatus);
            var storageStatus = this.GetStorageStatus();
            _storageStatusChanged.Emit(storageStatus);
            var penDriveStatus = this.GetPenDriveStatus();
            _penDriveStatusChanged.Emit(penDriveStatus);

            // A one-second pause comes before the first comparison and between all later polls.
            Thread.Sleep(TimeSpan.FromSeconds(1.0));
            while (!_cancelSurv.IsCancellationRequested)
            {
                PowerInfo newPowerInfo = _scanControl.GetPowerInfo();
                var newBatteryStatus = ConvertPowerInfo(newPowerInfo);
                // Compares statuses through BatteryStatus.Equals; only a changed status is emitted
                // and then becomes the new baseline.
                if (!newBatteryStatus.Equals(batteryStatus))
                {
                    batteryStatus = newBatteryStatus;
                    _batteryStatusChanged.Emit(batteryStatus);
                }

                // Low means no external supply and both levels under 10. A missing battery has
                // level 0, so one battery at 8 with the other absent counts as low, while levels
                // of 8 and 50 do not.
                var batteryStatuslow = !newPowerInfo.External.Available && batteryStatus.Battery1Percent < 10
                                        && batteryStatus.Battery2Percent < 10;
                // Fires only on the step from not-low to low; staying low emits nothing, and a
                // poll that is no longer low rearms it.
                if (batteryStatuslow && !lastbatstatuslow)
                {
                    _notification.Emit(new Notification(NotificationCode.BatteryLow, NotificationCategory.Power,
                    NotificationSeverity.Information));
                }
                lastbatstatuslow = batteryStatuslow;

                // Internal storage and the USB drive use the same compare-then-emit pattern as the
                // battery, each with its own baseline.
                var newStorageStatus = this.GetStorageStatus();
                if (!newStorageStatus.Equals(storageStatus))
                {
                    storageStatus = newStorageStatus;
                    _storageStatusChanged.Emit(storageStatus);
                }

                var newPenDriveStatus = this.GetPenDriveStatus();
                if (!newPenDriveStatus.Equals(penDriveStatus))
                {
                    penDriveStatus = newPenDriveStatus;
                    _penDriveStatusChanged.Emit(penDriveStatus);
                }

                Thread.Sleep(TimeSpan.FromSeconds(1.0));
            }
        }

        static BatteryStatus ConvertPowerInfo(PowerInfo powerInfo)
        {
            // An unavailable battery reports level 0 whatever RemainingCapacity holds, and the
            // low-battery check in Run depends on this.
            int battery1Lvl = powerInfo.IntBattery1.Available ? powerInfo.IntBattery1.RemainingCapacity : 0;
            int battery2Lvl = powerInfo.IntBattery2.Available ? powerInfo.IntBattery2.RemainingCapacity : 0;
            return new BatteryStatus(powerInfo.IntBattery1.Available, powerInfo.IntBattery1.Active, battery1Lvl, powerInfo.IntBattery2.Available, powerInfo.IntBattery2.Active, battery2Lvl);
        }

        void Dispose(bool disposing)
        {
            // Detaches the handler first so power-source changes no longer reach this object, then
            // signals the polling loop to stop.
            _scanControl.ActivePowerSourceChanged -= this.ScanControl_ActivePowerSourceChanged;            
            _cancelSurv.Cancel();
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    } 
}

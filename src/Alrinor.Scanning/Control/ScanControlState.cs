using System;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// State flags of the scan control: the subsystem flags that <c>ScanControl.GetState</c> reads from the
    /// hardware, the activity flags the executors set while they run, and the flags clients read.
    /// </summary>
    [Flags]
    public enum ScanControlState : ulong
    {
        /// <summary>No flag set (scanner off or not connected yet).</summary>
        OFF = 0,

        // Subsystem flags
        SensorConnected = 1UL << 0,
        SensorReady = 1UL << 1,
        SensorRotating = 1UL << 2,
        SensorMoving = 1UL << 3,
        SensorBusy = 1UL << 4,
        Faulted = 1UL << 5,
        WakeUpActivityRunning = 1UL << 6,
        ExtCameraReady = 1UL << 7,
        ExtCameraManualMode = 1UL << 8,
        OutOfTemperatureRange = 1UL << 9,
        ShutdownRequested = 1UL << 10,
        ShutDownInProgress = 1UL << 11,
        WifiOn = 1UL << 12,
        WifiConnected = 1UL << 13,
        BluetoothOn = 1UL << 14,
        TiltInvalid = 1UL << 15,
        ProfilerRecording = 1UL << 16,
        CameraInitialized = 1UL << 17,
        TiltCompensationOn = 1UL << 18,
        TouchCalibrationNeeded = 1UL << 19,
        /// <summary>The EDM is the scanner's range sensor: ready when the sensor is.</summary>
        EdmReady = SensorReady,

        // Activity flags
        ExecutingActivityGroup = 1UL << 21,
        Scanning = 1UL << 22,
        Imaging = 1UL << 23,
        RegisterResultToControlScanStore = 1UL << 24,
        PreparingResult = 1UL << 25,
        CoarseScanCollecting = 1UL << 26,
        CoarseScanProcessingPointData = 1UL << 27,
        TargetScanFineScan = 1UL << 28,
        TargetScanFit = 1UL << 29,
        MeasureDistance = 1UL << 30,
        MeasureTargetCenter = 1UL << 31,
        LongTermTransaction = 1UL << 32,
        RecordingRaw = 1UL << 33,
        Initialized = 1UL << 34,
        WarmingUp = 1UL << 35,
        CalibratingTiltSensor = 1UL << 36,
        Calculating = 1UL << 37,
        Suspended = 1UL << 38,
        Idle = 1UL << 39,
        ActivityScanForCaptureLwpo = 1UL << 40,
        ColdStartInProgress = 1UL << 41,
        RemoteCancellationRequested = 1UL << 42,
        Aborted = 1UL << 43,

        // Faults
        InternalSoftwareFault = 1UL << 44,
        InitializationFault = 1UL << 45,
        DevelopFault = 1UL << 46,
        UpgradeFault = 1UL << 47,
        SdErrorScannerInUse = 1UL << 48,

        // Further flags read by the clients
        CompensatorErrorRange = 1UL << 49,
        CompensatorWarnRange = 1UL << 50,
        IsDisconnected = 1UL << 51,
        ExternalPowerInOperatingRange = 1UL << 52,
        ScannerIsWriteProtected = 1UL << 53,
        ParameterAvailable = 1UL << 54,
        CheckCMA = 1UL << 55,
        CheckBoth = 1UL << 56,
        IsCalibrated = 1UL << 57,
        IsLevelled = 1UL << 58,
        Home = 1UL << 59,
        /// <summary>The sensor in its measuring position (check backsight, target definition): the scanner reports it as its ready flag.</summary>
        PositionI = SensorReady,
        HandleRunning = 1UL << 61,
        HandleInactive = 1UL << 62,
        HandleOff = 1UL << 63,

        /// <summary>Any fault: <see cref="ScanControlStateExtensions.CheckFlagAndNoError"/> fails while one is set.</summary>
        Error = Faulted | InternalSoftwareFault | InitializationFault | DevelopFault | UpgradeFault | SdErrorScannerInUse,

        /// <summary>The flags the executors set while an activity runs; cleared when a group ends.</summary>
        ActivityFlags = Scanning | Imaging | RegisterResultToControlScanStore | PreparingResult | CoarseScanCollecting |
                        CoarseScanProcessingPointData | TargetScanFineScan | TargetScanFit | MeasureDistance |
                        MeasureTargetCenter | LongTermTransaction | RecordingRaw | Initialized | WarmingUp |
                        CalibratingTiltSensor | Calculating | Suspended | ActivityScanForCaptureLwpo,
    }
}

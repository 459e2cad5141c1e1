using System;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.FlexProperty;

namespace Alrinor.Scanning.Hardware
{
    /// <summary>
    /// Expresses all calculated scanning parameters and statistics
    /// for a given configuration
    /// </summary>
    public interface ISensor
    {
        /// <summary>
        /// Opens this instance.
        /// </summary>
        void Open();

        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();

        /// <summary>
        /// Releases this instance.
        /// </summary>
        void Dispose();

        /// <summary>
        /// gets the raw sensor angle
        /// </summary>
        /// <param name="azimuthRaw">azimuth RAW in rad</param>
        /// <param name="elevationRaw">elevation RAW in rad</param>
        void GetRawAngle(out double azimuthRaw, out double elevationRaw);

        /// <summary>
        /// gets the ori sensor angle
        /// </summary>
        /// <param name="azimuthOri">azimuth ORI in rad</param>
        /// <param name="elevationOri">elevation ORI in rad</param>
        void GetOriAngle(out double azimuthOri, out double elevationOri);

        /// <summary>
        /// moves the sensor to the desired position
        /// </summary>
        /// <param name="destinationAzimuthOri">az ORI in rad</param>
        /// <param name="destinationElevationOri">el ORI in rad</param>
        /// <param name="ePOSMode">movement mode: normal, precise or fast</param>
        void MoveToOri(double destinationAzimuthOri, double destinationElevationOri, 
            AUT_POSMODE ePOSMode = AUT_POSMODE.AUT_NORMAL);

        /// <summary>
        /// gets the current motor velocities 
        /// </summary>
        /// <param name="azVelocity">azimuth angular velocity in has radian(AZIMUTH and ELEVATION) per second</param>
        /// <param name="elVelocity">elevation angular velocity in has radian(AZIMUTH and ELEVATION) per second</param>
        void GetSpeed(out double azVelocity, out double elVelocity);

        /// <summary>
        /// sets the constant velocity of the microdrives
        /// </summary>
        /// <param name="azVelocity">azimuth angular velocity in has radian(AZIMUTH and ELEVATION) per second</param>
        /// <param name="elVelocity">elevation angular velocity in has radian(AZIMUTH and ELEVATION) per second</param>
        void SetVelocity(double azVelocity, double elVelocity);

        /// <summary>
        /// Waits until the el axis spins with the expected velocity.
        /// </summary>
        /// <param name="expectedElVelocity">The expected el velocity.</param>
        void WaitForVelocity(double expectedElVelocity);

        /// <summary>
        /// depricated
        /// </summary>
        /// <param name="remainingTime">recommended waiting time for subsequent measurements</param>
        /// <returns>true if ready</returns>
        bool IsLaserReady(out int remainingTime);

        /// <summary>
        /// retrieves a distance of considerable accuracy
        /// </summary>
        /// <returns>distance in nano seconds</returns>
        double GetDistance();

        /// <summary>
        /// Calls the scanserver function that is used for nadir check after Wake Up from sleep or powersafe mode.
        /// If the prism was Not lost the boolean value is returned and in the sensor state FSM_SLEEP_MODE is set.
        /// If the prism was lost the function retunrs False and the sensorState is not changed.
        /// </summary>
        /// <returns>true if nadir check is successful otherwise false</returns>
        bool CheckNadir();

        /// <summary>
        /// Calculates parameters for a range scan of considerable accuracy, but without starting a scan.
        /// Calculations are actually computed so that they are equal to the parameters used by CamServer once
        /// the scan is started.
        /// </summary>
        /// <param name="scanWindowDeltaAz">azimuth field of view size</param>
        /// <param name="scanWindowDeltaEl">elevation field of view size</param>
        /// <param name="numAz">number of pixels in the azimuth (number of converts per line)</param>
        /// <param name="numEl">number of scan lines to measure</param>
        /// <param name="elevationSpeed">elevation speed in has radian(AZIMUTH and ELEVATION) per second</param>
        /// <param name="binaryType">the binary format to use</param>
        /// <param name="scanMode">high speed filter mode on DSP</param>
        /// <param name="qualityType">The 'quality' of the scan.</param>
        /// <returns>
        /// Returns TotalScanTime, ScanWindowDeltaElevation, NumberOfAzimuthConverts, NumberOfLines,
        /// NumberOfScanMirrorStops, OverScanLines.
        /// </returns>
        Tuple<TimeSpan, double, int, int, int, int> CalculateScanParamters(
            double scanWindowDeltaAz,
            double scanWindowDeltaEl,
            int numAz,
            int numEl,
            double elevationSpeed,
            BinaryType binaryType,
            ScanMode scanMode,
            QualityType qualityType);

        /// <summary>
        /// Prepares the scanner for live scan mode
        /// </summary>
        /// <param name="scanWindowCenterAzOri">center of window azimuth ORI</param>
        /// <param name="scanWindowCenterElOri">center of window elevation ORI</param>
        /// <param name="scanWindowDeltaAz">azimuth field of view size</param>
        /// <param name="scanWindowDeltaEl">elevation field of view size</param>
        /// <param name="numAz">number of pixels in the azimuth (number of converts per line)</param>
        /// <param name="numEl">number of scan lines to measure</param>
        /// <param name="numberOfReturns">Number of returns for the LiDAR scanning</param>
        /// <param name="elevationRotationTime">time it take for the elevation to do one rotation</param>
        /// <param name="binaryType">the binary format to use</param>
        /// <param name="scanMode">high speed filter mode on DSP</param>
        /// <param name="qualityType">The 'quality' of the scan.</param>
        void PrepareScan(
            double scanWindowCenterAzOri,
            double scanWindowCenterElOri,
            double scanWindowDeltaAz,
            double scanWindowDeltaEl,
            int numAz,
            int numEl,
            int numberOfReturns,
            double elevationRotationTime,
            BinaryType binaryType,
            ScanMode scanMode,
            QualityType qualityType);

        /// <summary>
        /// Starts a high speed scan.
        /// </summary>
        /// <param name="scanWindowCenterAzOri">center of window azimuth ORI</param>
        /// <param name="scanWindowCenterElOri">center of window elevation ORI</param>
        /// <param name="scanWindowDeltaAz">azimuth field of view size</param>
        /// <param name="scanWindowDeltaEl">elevation field of view size</param>
        /// <param name="numAz">number of pixels in the azimuth (number of converts per line)</param>
        /// <param name="numEl">number of scan lines to measure</param>
        /// <param name="numberOfReturns">Number of returns for the LiDAR scanning</param>
        /// <param name="binaryType">the binary format to use</param>
        void Scan(
            double scanWindowCenterAzOri,
            double scanWindowCenterElOri,
            double scanWindowDeltaAz,
            double scanWindowDeltaEl,
            int numAz,
            int numEl,
            int numberOfReturns,
            BinaryType binaryType);

        /// <summary>
        /// test the trigger angle in angle test
        /// </summary>
        /// <param name="elTrgAngle"> Elevation angle for the trigger in ra radian</param>
        /// <param name="numberTrg"> Number of trigger points</param>
        /// <param name="deltaAngle"> Delta angle between the trigger points</param>
        /// <param name="numberLinesFace1">Number of scan lines in face1</param>
        /// <param name="numberLinesFace2">Number of scan lines in face2</param>
        /// <param name="enableUsb">Flag if USB transport should be enabled</param>
        /// <param name="bypassWFD">Enable bypass between WFD-PCIe interface</param>
        /// <param name="modeWFD">WFD mode</param>
        /// <param name="modeSinCos">Choose between SinCos and AbsTicks</param>
        void TestTriggerAngle(
            double elTrgAngle,
            uint numberTrg,
            double deltaAngle,
            uint numberLinesFace1,
            uint numberLinesFace2,
            bool enableUsb,
            bool bypassWFD,
            long modeWFD,
            bool modeSinCos);

        /// <summary>
        /// Pauses the scan.
        /// </summary>
        void PauseScan();

        /// <summary>
        /// Halts the scan.
        /// </summary>
        void HaltScan();

        /// <summary>
        /// Stops the scan.
        /// </summary>
        void StopScan();

        /// <summary>
        /// Waits for the state.
        /// </summary>
        /// <param name="timeout">The timeout.</param>
        /// <param name="states">The state.</param>
        SensorState WaitForState(TimeSpan timeout, params SensorState[] states);

        /// <summary>
        /// Resume the Init
        /// </summary>
        /// <param name="frontLineNumber">number of front lines</param>
        void ResumeInit(int frontLineNumber);

        /// <summary>
        /// Set the voltage supply for the the apd
        /// </summary>
        /// <param name="externalSupplyAvailable">external supply flag</param>
        /// <param name="coldBatteries">cold battrey or not</param>
        void SetVoltageSupply(bool externalSupplyAvailable, bool coldBatteries = false);

        /// <summary>
        /// Resume the scan
        /// </summary>
        void ResumeScan();

        /// <summary>
        /// Gets the tilt data.
        /// </summary>
        /// <param name="mode">the mode to fetch data.</param>
        /// <param name="length">the length.</param>
        /// <param name="cross">the cross.</param>
        /// <param name="status">the tilt status</param>
        void GetTiltData(TiltMode mode, out double length, out double cross, out Tilt.Statuses status);

        /// <summary>
        /// gets the actual temperatur of each sensor
        /// </summary>
        /// <param name="sensorTypesType">sensor type for which the temperature should be requested</param>
        /// <returns>temperature in grad celsius</returns>
        double GetTemperature(TemperatureSensorTypes sensorTypesType);

        /// <summary>
        /// perform the angle tilt correction, used by angle test in service mode only
        /// </summary>
        /// <param name="temperature">current temperature</param>
        /// <param name="elevationOffset">current elevation offset</param>
        /// <param name="rangeOffset">current range offset(0.0 when called from service application)</param>
        void UpdateKinParameters(double temperature, double elevationOffset, double rangeOffset);

        /// <summary>
        /// Performs a module4 specific function to update the sensor board motor control module with 
        /// missing calibration data
        /// </summary>
        void UpdateSensorBoardFromKinModule();

        /// <summary>
        /// FDP puts the latest data to the USB (only used for debugging!)
        /// </summary>
        bool DumpUSB();

        /// <summary>
        /// FDP puts the latest image data to the disk (file type depending on image type like bmp or raw) (only used for debugging)
        /// </summary>
        bool DumpImage();

        /// <summary>
        /// Sets the elevation offset.
        /// </summary>
        /// <param name="elOffset">The elevation offset.</param>
        void SetElOffset(double elOffset);

        /// <summary>
        /// Gets the elevation offset.
        /// </summary>
        /// <returns>The elevation offset</returns>
        double GetElOffset();

        /// <summary>
        /// Get angle fpga Revision from feldpc8
        /// </summary>
        /// <remarks>Since Asterix 143840</remarks>
        string GetAngleFpgaRevision();

        /// <summary>
        /// Event for the detection of the AngleRingBoardTypes
        /// </summary>
        event AngleRingBoardTypesAvailableEventHandler AngleRingBoardTypesAvailable;

        /// <summary>
        /// gets the currently mounted RingBoard. Value only valid
        /// after the AngleRingBoardTypesAvailable Event is fired
        /// </summary>
        AngleRingBoardTypes AngleRingBoardTypes { get; }

        /// <summary>
        /// Calibrate the fine index for tilt sensors
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void CalibrateTiltSensorFineIndex(out double lenghtIndex, out double crossIndex);

        /// <summary>
        /// Get the fine index from the tilt sensors.
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void GetTiltSensorFineIndices(out double lenghtIndex, out double crossIndex);

        /// <summary>
        /// Set the fine indicies for the tilt sensors.
        /// CAUTION! Makes sense for system cal after replacing of the sensors.
        /// </summary>
        /// <param name="lenghtIndex">lenghtIndex</param>
        /// <param name="crossIndex">crossIndex</param>
        void SetTiltSensorFineIndices(double lenghtIndex, double crossIndex);

        /// <summary>
        /// activate the laserpointer in calibration mode, otherwise ineffective
        /// </summary>
        /// <value>
        /// if <c>true</c> [laser pointer active]; otherwise, <c>false</c>.
        /// </value>
        bool LaserPointerActive { get; set; }

        /// <summary>
        /// This indicates an suspicious state of the board. Only in this case
        /// the sensor should be reseted.
        /// </summary>
        bool Validated { get; }

        /// <summary>
        /// Get the status of the sensor board
        /// </summary>
        /// <returns>state of the sensor</returns>
        SensorState GetStatus();

        /// <summary>
        /// Send a GeoCom command and get reply
        /// </summary>
        /// <param name="request">string with the geocom</param>
        /// <param name="reply">returned string from the angle sensor</param>
        void GeocomCommand (string request, out string reply);

        /// <summary>
        /// Send a GeoCom command and get reply
        /// </summary>
        /// <param name="request">string with the geocom</param>
        /// <param name="reply">returned string from the angle sensor</param>
        /// <param name="timeoutSec">timeout in seconds</param>
        void GeocomCommand(string request, out string reply, int timeoutSec);

        /// <summary>
        /// Get the Software SB2 version number
        /// </summary>
        /// <returns>Version</returns>
        Version GetSWVersionSB2 ();

        /// <summary>
        /// Get the WFD-baord firmware version
        /// </summary>
        /// <returns>Version</returns>
        Version GetSWVersionWFD ();

        /// <summary>
        /// Get HW version
        /// </summary>
        /// <returns>Version</returns>
        Version GetHWVersion ();

        /// <summary>
        /// Get OS version
        /// </summary>
        /// <returns>Version</returns>
        Version GetOSVersion ();

        /// <summary>
        /// Reads the SB log.
        /// </summary>
        string ReadSBLog ();

        /// <summary>
        /// Reads the WFD log.
        /// </summary>
        string ReadWFDLog ();

        /// <summary>
        /// gets the the APD temperatuer compensation coeffcient
        /// </summary>
        /// <returns>APD temperature coefficient</returns>
        int GetADPTempCoeff ();

        /// <summary>
        /// Gets the Synchronisation State of the Sensor
        /// </summary>
        /// <returns>true if board is synchrinized</returns>
        bool GetSynchState();

        /// <summary>
        /// Sets the pps baudrate.
        /// </summary>
        /// <param name="baudrate">
        /// possible values 
        /// 19200 => 0x0C(12)
        /// 57600 => 0x08(08)
        /// 115200 => 0x07(07)
        /// </param>
        void SetPpsBaudrate(int baudrate);

        /// <summary>
        /// Gets the pps baudrate.
        /// </summary>
        int GetPpsBaudrate();

        /// <summary>
        /// Gets the UTC start date.
        /// </summary>
        string GetPpsUtcStartDate();

        /// <summary>
        /// Gets the current UTC date.
        /// </summary>
        string GetPpsUtcDate();

        /// <summary>
        /// Get the synchronisation Pps
        /// </summary>
        /// <returns>synchronisation counter of Pps </returns>
        int GetSynchronisationCounter();

        /// <summary>
        /// Get the lastNmeaMessage
        /// </summary>
        /// <returns>last received Nmea message as string</returns>
        string GetLastReceivedNmeaMessage();

        /// <summary>
        /// Get the nmeaChecksumFailureCounter
        /// </summary>
        /// <returns> Nmea checksum failure conter</returns>
        int GetNmeaChecksumFailureCounter();

        /// <summary>
        /// Get the nmeaWithoutPpsCounter
        /// </summary>
        /// <returns> Nmea message received without Pps</returns>
        int GetNmeaWithoutPpsCounter();

        /// <summary>
        /// Get the totalDriftInNs
        /// </summary>
        /// <returns> total drift of the internal clock</returns>
        double GetTotalDriftInNs();

        /// <summary>
        /// Get the driftInPpm
        /// </summary>
        /// <returns> Current offset of the internal clock in ppm</returns>
        double GetDriftInPpm();

        /// <summary>
        /// Sets the state of the azimuth motor
        /// </summary>
        /// <param name="switchOn">Determines whether the Motor shoud be switched on or off</param>
        void SwitchAzMotorOnOff(bool switchOn);

        /// <summary>
        /// Get the state of the azimuth motor from FPGA
        /// </summary>
        /// <returns>State of az motor (-1 on, 0 off)</returns>
        int GetAzMotorState();

        /// <summary>
        /// Gets the voltage of the elevation motor.
        /// </summary>
        double GetElMotorVoltage();
    }
}

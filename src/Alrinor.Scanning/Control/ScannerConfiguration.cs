/*
 * Holds the scanner's persistent settings as a data contract in which every property is a
 * serialised data member. A new instance starts with all settings at their defaults. The copy
 * constructor builds a copy of another instance field by field and copies the PIN code settings
 * through their own Clone method.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Persistent settings of the scanner, read and written through the scan control and stored by it
    /// with the <see cref="DataContractSerializer"/>.
    /// </summary>
    [DataContract]
    public class ScannerConfiguration
    {
        /// <summary>
        /// Leaves every setting at its default: false, 0 or null. DataContractSerializer does not
        /// run constructors when it deserialises, so these defaults hold only for instances created
        /// in code.
        /// </summary>
        public ScannerConfiguration()
        {
        }

        /// <summary>
        /// Copies each setting of other. Other must not be null, because its members are read
        /// without a check. PinCodeConfiguration alone is not assigned directly: a non-null one is
        /// replaced by the result of its Clone(), and a null one stays null.
        /// </summary>
        public ScannerConfiguration(ScannerConfiguration other)
        {
            TiltCompensation = other.TiltCompensation;
            CancelScanWhenTiltOutOfRange = other.CancelScanWhenTiltOutOfRange;
            CalibrateConpensatorBeforeFirstScan = other.CalibrateConpensatorBeforeFirstScan;
            CompensatorCalibrationRequired = other.CompensatorCalibrationRequired;
            LaserPlummetOn = other.LaserPlummetOn;
            LaserPlummetIntensity = other.LaserPlummetIntensity;
            CoolingFanOff = other.CoolingFanOff;
            AzimuthMotorSwitch = other.AzimuthMotorSwitch;
            OptimizedGeoComMode = other.OptimizedGeoComMode;
            PpsBaudrate = other.PpsBaudrate;
            DisplayBrightnessInPercent = other.DisplayBrightnessInPercent;
            InvertWindowWhenUpsideDown = other.InvertWindowWhenUpsideDown;
            PinCodeConfiguration = other.PinCodeConfiguration == null ? null : other.PinCodeConfiguration.Clone();
        }

        [DataMember]
        public TiltCompensation TiltCompensation { get; set; }

        [DataMember]
        public bool CancelScanWhenTiltOutOfRange { get; set; }

        [DataMember]
        public bool? CalibrateConpensatorBeforeFirstScan { get; set; }

        [DataMember]
        public bool CompensatorCalibrationRequired { get; set; }

        [DataMember]
        public bool LaserPlummetOn { get; set; }

        [DataMember]
        public int LaserPlummetIntensity { get; set; }

        [DataMember]
        public bool CoolingFanOff { get; set; }

        [DataMember]
        public bool? AzimuthMotorSwitch { get; set; }

        [DataMember]
        public OptimizedGeoComMode OptimizedGeoComMode { get; set; }

        [DataMember]
        public Baudrate? PpsBaudrate { get; set; }

        [DataMember]
        public int? DisplayBrightnessInPercent { get; set; }

        [DataMember]
        public bool? InvertWindowWhenUpsideDown { get; set; }

        [DataMember]
        public PinCodeConfiguration PinCodeConfiguration { get; set; }

        /// <summary>
        /// Lists eight settings and leaves out the calibration flags, the plummet intensity, the
        /// window inversion and the PIN code settings. A null nullable, such as an unset
        /// PpsBaudrate, formats as empty text and gives "PpsBaudrate=,".
        /// </summary>
        public override string ToString()
        {
            return string.Format("TiltCompensation={0}, CancelScanWhenTiltOutOfRange={1}, LaserPlummetOn={2}, CoolingFanOff={3}, AzimuthMotorSwitch={4}, OptimizedGeoComMode={5}, PpsBaudrate={6}, DisplayBrightnessInPercent={7}",
                TiltCompensation, CancelScanWhenTiltOutOfRange, LaserPlummetOn, CoolingFanOff, AzimuthMotorSwitch,
                OptimizedGeoComMode, PpsBaudrate, DisplayBrightnessInPercent);
        }
    }
}

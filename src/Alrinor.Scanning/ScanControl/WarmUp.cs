using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl
{
    /// <summary>
    /// Provides functionality to warm up the scanner
    /// </summary>
    public class WarmUp : IWarmUp
    {
        #region Fields
        private AngularVelocity _requestedElevationVelocity;
        private AngularVelocity _actElevationVelocity;
        private double _actOverallSystemCurrent;
        private double _actElMotorVoltage;
        private bool _azimuthMotorSwitch;
        #endregion

        private readonly IMotorControl _motorControl;
        private readonly IPowerManagement _powerManagement;
        private readonly IAngleSensor _angleSensor;

        #region Constructor
        public WarmUp(IAngleSensor angleSensor, IPowerManagement powerManagement, IMotorControl motorControl)
        {
            _angleSensor = angleSensor;
            _powerManagement = powerManagement;
            _motorControl = motorControl;
        }
        #endregion

        /// <summary>
        /// Set the requested motor velocity in dec/sec
        /// </summary>
        public AngularVelocity RequestedElevationVelocity
        {
            get { return _requestedElevationVelocity; }
            set
            {
                _requestedElevationVelocity = value;
                _motorControl.SetElVelocity(_requestedElevationVelocity);
            }
        }

        /// <summary>
        /// Get the actual motor velocity in dec/sec
        /// </summary>
        public AngularVelocity ActualElevationVelocity
        {
            get
            {
                _actElevationVelocity = _angleSensor.ElevationVelocity;
                return _actElevationVelocity;
            }
        }

        /// <summary>
        /// Get the actual sum current in amper
        /// AZ + EL + Lasersource
        /// </summary>
        public double ActualOverallSystemCurrent
        {
            get
            {
                _actOverallSystemCurrent = _powerManagement.GetActualCurrent();
                return _actOverallSystemCurrent;
            }
        }

        /// <summary>
        /// Get the actual voltage of the EL motor in volts
        /// </summary>
        public double ActualElMotorVoltage
        {
            get
            {
                _actElMotorVoltage = _motorControl.GetElMotorVoltage();
                return _actElMotorVoltage;
            }
        }

        /// <summary>
        /// Set ON/OFF Az Motor within FW 
        /// </summary>
        public bool AzimuthMotorSwitch
        {
            get 
            {
                _azimuthMotorSwitch = _motorControl.IsAzMotorActive.Value;
                return _azimuthMotorSwitch;
            }
            set
            {
                _azimuthMotorSwitch = value;
                if (_azimuthMotorSwitch)
                {
                    _motorControl.ActivateAzMotor(); 
                }
                else
                {
                    _motorControl.DeactivateAzMotor(); 
                }
            }
        }

        /// <summary>
        /// Is external power source currently selected
        /// </summary>
        public bool IsExtPowerSource
        {
            get
            {
                var powerSource = _powerManagement.ActivePowerSource.Value;
                return (powerSource == Measurement.PowerSourceSelectedId.ExternalPowerMain);
            }
        }
    }
}

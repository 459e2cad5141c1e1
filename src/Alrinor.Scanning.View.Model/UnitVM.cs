using System;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Implements the view model of the units settings panel.
    /// </summary>
    public class UnitVM : ViewModelBase
    {
        private UnitDecimals decimals;
        private DistanceUnit distanceUnit;
        private TemperatureUnit temperatureUnit;
        private PressureUnit pressureUnit;
        
        /// <summary>
        /// Creates a new instance of units VM.
        /// </summary>
        /// <param name="context">The view context.</param>
        public UnitVM(IViewContext context)
            : base(context)
        {
            // Initialize panel settings.
            DistanceUnit = Configuration.DistanceUnit;
            Decimals = Configuration.DistanceDecimals;
            TemperatureUnit = Configuration.TemperatureUnit;
            PressureUnit = Configuration.PressureUnit;
        }
        public UnitDecimals Decimals
        {
            get { return decimals; }
            set
            {
                if (decimals == value) {
                    return;
                }
                decimals = value;
                OnPropertyChanged("Decimals");
            }
        }
        public DistanceUnit DistanceUnit
        {
            get { return distanceUnit; }
            set
            {
                if (distanceUnit == value) {
                    return;
                }
                distanceUnit = value;
                OnPropertyChanged("DistanceUnit");
            }
        }
        public TemperatureUnit TemperatureUnit
        {
            get { return temperatureUnit; }
            set
            {
                if (value == temperatureUnit) {
                    return;
                }
                temperatureUnit = value;
                OnPropertyChanged("TemperatureUnit");
            }
        }
        public PressureUnit PressureUnit
        {
            get { return pressureUnit; }
            set
            {
                if (pressureUnit == value) {
                    return;
                }
                pressureUnit = value;
                OnPropertyChanged("PressureUnit");
            }
        }

        public bool ShowTemperatureUnit
        {
            // The temperature and pressure units are not shown in the settings panel when 
            // there is no instrument attached.
            get { return Environment.FeatureTable.IsEnvironmentalCorrectionSupported; }
        }
        public bool ShowPressureUnit
        {
            // The temperature and pressure units are not shown in the settings panel when 
            // there is no instrument attached.
            get { return Environment.FeatureTable.IsEnvironmentalCorrectionSupported; }
        }

        public void OnChangeUnits()
        {
            Configuration.DistanceUnit = DistanceUnit;
            Configuration.DistanceDecimals = Decimals;
            Configuration.TemperatureUnit = TemperatureUnit;
            Configuration.PressureUnit = PressureUnit;
            Context.SaveConfiguration();
            
            // Return to previous panel.
            PanelStack.Pop();
        }
    }
}

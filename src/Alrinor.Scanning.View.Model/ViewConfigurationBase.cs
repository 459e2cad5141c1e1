/*
 * Holds the serializable display settings: the UI culture, plus a unit and a decimal count each
 * for distance, angle, temperature and pressure. Every setter ignores a value equal to the current
 * one. The unit and decimal setters call the abstract OnUnitsChanged so a derived class decides
 * how to react. Only CurrentCulture and PressureDecimals raise PropertyChanged themselves.
 * SetUnits and SetCurrentCulture write the backing fields directly and bypass both.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// ViewConfigurationBase with units
    /// </summary>
    [DataContract]
    public abstract class ViewConfigurationBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Called by each unit and decimal setter after the new value is stored, once per real
        /// change; SetUnits never calls it.
        /// </summary>
        public abstract void OnUnitsChanged();
        /// <summary>
        /// Defaults for the decimal counts; the unit fields start at their enum's zero value.
        /// DataContractSerializer does not run field initializers, so a deserialized instance
        /// lacking a member keeps zero rather than these defaults.
        /// </summary>
        private UnitDecimals _distanceDecimals = UnitDecimals.Three;
        private UnitDecimals _angleDecimals = UnitDecimals.Three;
        private UnitDecimals _temperatureDecimals = UnitDecimals.One;
        private UnitDecimals _pressureDecimals = UnitDecimals.Two;
        private string _currentCulture;

        [DataMember]
        public string CurrentCulture
        {
            get { return _currentCulture; }
            set
            {
                // String == is ordinal, so a change only in letter case still counts as a new
                // culture.
                if (value == _currentCulture)
                    return;
                _currentCulture = value;
                OnPropertyChanged(PropertyName.Get(()=>CurrentCulture));
            }
        }

        private DistanceUnit _distanceUnit;
        [DataMember]
        public DistanceUnit DistanceUnit
        {
            get { return _distanceUnit; }
            set
            {
                if (_distanceUnit == value)
                    return;

                _distanceUnit = value;
                OnUnitsChanged();
            }
        }

        [DataMember]
        public UnitDecimals DistanceDecimals
        {
            get { return _distanceDecimals; }
            set
            {
                if (_distanceDecimals == value)
                    return;

                _distanceDecimals = value;
                OnUnitsChanged();
            }
        }

        private AngleUnit _angleUnit;
        [DataMember]
        public AngleUnit AngleUnit
        {
            get { return _angleUnit; }
            set
            {
                if (_angleUnit == value)
                    return;

                _angleUnit = value;
                OnUnitsChanged();
            }
        }

        [DataMember]
        public UnitDecimals AngleDecimals
        {
            get { return _angleDecimals; }
            set
            {
                if (_angleDecimals == value)
                    return;

                _angleDecimals = value;
                OnUnitsChanged();
            }
        }

        private TemperatureUnit _temperatureUnit;
        [DataMember]
        public TemperatureUnit TemperatureUnit
        {
            get { return _temperatureUnit; }
            set
            {
                if (_temperatureUnit == value)
                    return;

                _temperatureUnit = value;
                OnUnitsChanged();
            }
        }

        [DataMember]
        public UnitDecimals TemperatureDecimals
        {
            get { return _temperatureDecimals; }
            set
            {
                if (_temperatureDecimals == value)
                    return;

                _temperatureDecimals = value;
                OnUnitsChanged();
            }
        }

        private PressureUnit _pressureUnit;
        [DataMember]
        public PressureUnit PressureUnit
        {
            get { return _pressureUnit; }
            set
            {
                if (_pressureUnit == value)
                    return;

                _pressureUnit = value;
                OnUnitsChanged();
            }
        }
        [DataMember]
        public UnitDecimals PressureDecimals
        {
            get { return _pressureDecimals; }
            set
            {
                if (_pressureDecimals == value)
                    return;

                _pressureDecimals = value;
                // Unlike the other unit and decimal setters, this one also raises PropertyChanged
                // before OnUnitsChanged.
                OnPropertyChanged(PropertyName.Get(()=>PressureDecimals));
                OnUnitsChanged();
            }
        }

        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when property of entity has changed
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Informs the UI, that one of this entities properties has changed
        /// </summary>
        /// <param name="propName">Name of the changed property</param>
        protected void OnPropertyChanged(string propName)
        {
            // Raised only when a handler is attached; otherwise the call does nothing.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #endregion

        /// <summary>
        /// Sets the units.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public void SetUnits(UnitChangedEventArgs args)
        {
            // Copies all eight values in one pass without any notification, so a caller that needs
            // listeners or OnUnitsChanged to react must trigger them itself.
            _angleDecimals = args.AngleDecimals;
            _angleUnit = args.AngleUnit;
            _distanceDecimals = args.DistanceDecimals;
            _distanceUnit = args.DistanceUnit;
            _pressureDecimals = args.PressureDecimals;
            _pressureUnit = args.PressureUnit;
            _temperatureDecimals = args.TemperatureDecimals;
            _temperatureUnit = args.TemperatureUnit;
        }

        public void SetCurrentCulture(string currentCulture)
        {
            // Skips the equality check and the PropertyChanged event that the CurrentCulture
            // setter performs.
            _currentCulture = currentCulture;
        }
    }
}

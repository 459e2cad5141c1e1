namespace Alrinor.Scanning.View.Managers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Runtime.Serialization;
    using System.Threading;
    using Alrinor.Scanning.View.Model;

    /// <summary>
    /// View simulator configuration
    /// </summary>
    [DataContract]
    public sealed class SimulatorConfiguration : ViewConfigurationBase, ICloneable
    {
        /// <summary>
        /// Gets or sets a value indicating whether to automatically connect to the instruments
        /// </summary>
        [DataMember]
        public bool AutoConnect
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._autoConnect;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._autoConnect == value)
                {
                    return;
                }

                this._autoConnect = value;
                this.OnPropertyChanged("AutoConnect");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to simulate the scanner
        /// </summary>
        [DataMember]
        public bool? SimulateScanner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._simulateScanner;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                bool? bValue = this._simulateScanner;
                bool? bNewValue = value;
                if ((bValue.GetValueOrDefault() == bNewValue.GetValueOrDefault()) && (bValue.HasValue == bNewValue.HasValue))
                {
                    return;
                }

                this._simulateScanner = value;
                this.OnPropertyChanged("SimulateScanner");
            }
        }

        /// <summary>
        /// Gets or sets the storage locations.
        /// </summary>
        /// <value>
        /// The storage locations.
        /// </value>
        [DataMember(IsRequired = true)]
        public Dictionary<String, StorageSetting> StorageLocations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.storageLocations;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.storageLocations = value;
            }
        }

        /// <summary>
        /// Gets or sets the device configurations.
        /// </summary>
        /// <value>
        /// The device configurations.
        /// </value>
        [DataMember(IsRequired = true)]
        public IDictionary<String, ViewConfiguration> DeviceConfigurations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.configurations;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.configurations = value;
            }
        }

        /// <summary>
        /// The data contract serializer.
        /// </summary>
        internal static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(SimulatorConfiguration));

        /// <summary>
        /// The auto connect.
        /// </summary>
        private bool _autoConnect;

        /// <summary>
        /// The simulateScanner.
        /// </summary>
        private bool? _simulateScanner = true;

        /// <summary>
        /// The units changed.
        /// </summary>
        private EventHandler unitsChanged;

        /// <summary>
        /// The storage locations.
        /// </summary>
        private Dictionary<String, StorageSetting> storageLocations;

        /// <summary>
        /// The device configurations.
        /// </summary>
        private IDictionary<String, ViewConfiguration> configurations;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimulatorConfiguration"/> class. 
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SimulatorConfiguration()
        {
            this.StorageLocations = new Dictionary<String, StorageSetting>();
            this.DeviceConfigurations = new Dictionary<String, ViewConfiguration>();
        }

        /// <summary>
        /// Occurs when units changed.
        /// </summary>
        public event EventHandler UnitsChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                EventHandler handler;
                EventHandler current = this.unitsChanged;
                do
                {
                    handler = current;
                    current = Interlocked.CompareExchange(ref this.unitsChanged, (EventHandler)Delegate.Combine(handler, value), handler);
                } 
                while (current != handler);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                EventHandler handler;
                EventHandler current = this.unitsChanged;
                do
                {
                    handler = current;
                    current = Interlocked.CompareExchange(ref this.unitsChanged, (EventHandler)Delegate.Remove(handler, value), handler);
                } 
                while (current != handler);
            }
        }

        /// <summary>
        /// Called to emit the <see cref="UnitsChanged" /> event.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUnitsChanged()
        {
            EventHandler handler = this.unitsChanged;
            if (handler != null)
            {
                handler(this, new UnitChangedEventArgs(this.AngleUnit, this.AngleDecimals, this.DistanceUnit, this.DistanceDecimals, this.TemperatureUnit, this.TemperatureDecimals, this.PressureUnit, this.PressureDecimals));
            }
        }

        /// <summary>
        /// Gets the list of reserved ports to be used for autostart of storage server.
        /// </summary>
        /// <returns>
        /// List of reserved ports
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<int> GetReserverPorts()
        {
            return this.StorageLocations.Values
                       .Where(s => s.StoreOnRemoteComputer)
                       .Select(s => s.ScanStorePort)
                       .ToList();
        }

        /// <summary>
        /// Called after deserialization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [OnDeserialized]
        private void OnDeserialized(StreamingContext c)
        {
            if (!this.SimulateScanner.HasValue)
            {
                this.SimulateScanner = true; // Simulate by default
            }
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>
        /// A new instance, that is a clone of this instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public object Clone()
        {
            return this.CloneT();
        }

        /// <summary>
        /// Creates a copy of the unit, culture and storage settings of this instance.
        /// </summary>
        /// <returns>
        /// A new instance with the copied settings.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SimulatorConfiguration CloneT()
        {
            return new SimulatorConfiguration
            {
                AngleDecimals = base.AngleDecimals,
                AngleUnit = base.AngleUnit,
                CurrentCulture = base.CurrentCulture,
                DistanceDecimals = base.DistanceDecimals,
                DistanceUnit = base.DistanceUnit,
                PressureDecimals = base.PressureDecimals,
                PressureUnit = base.PressureUnit,
                StorageLocations = this.CloneStorageLocations(),
                TemperatureDecimals = base.TemperatureDecimals,
                TemperatureUnit = base.TemperatureUnit
            };
        }

        /// <summary>
        /// Creates a deep copy of the storage setting dictionary.
        /// </summary>
        /// <returns>
        /// A new storage setting dictionary, that is a deep copy of this instance.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Dictionary<String, StorageSetting> CloneStorageLocations()
        {
            Dictionary<String, StorageSetting> dict = new Dictionary<String, StorageSetting>();

            foreach (String key in this.StorageLocations.Keys)
            {
                dict.Add(key, (StorageSetting)this.StorageLocations[key].Clone());
            }

            return dict;
        }
    }
}

/*
 * A view-model context for a simulated scanner that keeps a view configuration and turns
 * configuration and environment changes into its own events. The constructor initialises the base,
 * stores the configuration returned by ReplaceNoConsistentEnvironment, copies its current project
 * id into the environment and keeps it in step through a handler, then refreshes target types for
 * the environment's scanner type. The Configuration setter moves the UnitsChanged subscription
 * from the old instance to the new one. Saving raises SaveConfigurationRequired first and then
 * calls the base saved notification.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.View.Annotations;
using Alrinor.Scanning.View.Managers;
using Alrinor.Scanning.View.Model;
using Microsoft.Win32;

namespace Alrinor.Scanning.View.ViewModels
{
    public sealed class SimulatorContext: ContextBase, INotifyPropertyChanged
    {
        private ViewConfiguration m_Configuration;

        public SimulatorContext(ViewConfiguration configuration, string scannerAddress, string serialNr)
        {
            Init(false, false, scannerAddress, isPhaseBased: true);
            Configuration = ReplaceNoConsistentEnvironment(configuration);
            Environment.CurrentProjectId = Configuration.CurrentProjectId;
            Configuration.CurrentProjectIdChanged += (sender, eventArgs) => Environment.CurrentProjectId = Configuration.CurrentProjectId;
            Configuration.RefreshTargetTypes(Environment.ScannerType, Environment.DefaulTargetType);
            SerialNr = serialNr;
        }

        /// <summary>
        /// Starts as the constructor argument and is replaced whenever the environment reports a
        /// non-null SystemInfo.
        /// </summary>
        internal string SerialNr { get; private set; }

        public override ViewConfiguration Configuration
        {
            get { return m_Configuration; }
            set
            {
                // Assigning the same instance returns early, so no second subscription and no
                // change notification happen.
                if (ReferenceEquals(m_Configuration, value))
                    return;
                // Detaching from the previous instance keeps it from raising UnitsChanged through
                // this context after it is replaced.
                if (m_Configuration != null)
                    m_Configuration.UnitsChanged -= MConfigurationUnitsChanged;
                m_Configuration = value;
                if (m_Configuration != null)
                    m_Configuration.UnitsChanged += MConfigurationUnitsChanged;
                OnPropertyChanged("Configuration");
            }
        }

        /// <summary>
        /// Both accessors go straight to the current configuration, so they throw
        /// NullReferenceException while Configuration is null.
        /// </summary>
        public override Measurement.ScanParameter DefaultScanParameters
        {
            get { return m_Configuration.DefaultScanParameter; }
            set { m_Configuration.DefaultScanParameter = value; }
        }

        protected override void OnEnvironmentPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
        {
            base.OnEnvironmentPropertyChanged(sender, args);

            // The base handler has already run, and senders that are not ViewEnvironment are then
            // ignored.
            var environment = sender as ViewEnvironment;
            if (environment == null)
                return;

            switch (args.PropertyName)
            {
                case "SystemInfo":
                    // A null SystemInfo leaves the previous serial number in place.
                    if (environment.SystemInfo == null) break;
                    SerialNr = environment.SystemInfo.SerialNr;
                    break;
                case "ScannerState":
                    // Sends the serial number held at this moment, which is the one from the last
                    // non-null SystemInfo or else the constructor argument.
                    OnScannerStateChanged(SerialNr, environment.ScannerState);
                    break;
            }
        }

        public override void SaveDefaultScanParameters()
        {
            // Default scan parameters live in the configuration, so saving them means saving the
            // whole configuration.
            SaveConfiguration();
        }

        public override void SaveConfiguration()
        {
            // Subscribers are notified before the base save notification runs.
            OnSaveConfigurationRequired();
            base.OnConfigurationSaved();
        }

        public event EventHandler SaveConfigurationRequired;
        private void OnSaveConfigurationRequired()
        {
            // The local copy keeps the handler from becoming null between the check and the call.
            var handler = SaveConfigurationRequired;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public event EventHandler<ScanneStateChangedEventArgs> ScannerStateChanged;
        private void OnScannerStateChanged(string serialNumber, ScanControlState state)
        {
            if (ScannerStateChanged == null)
                return;
            ScannerStateChanged(this, new ScanneStateChangedEventArgs(serialNumber, state));
        }

        public event EventHandler UnitsChanged;
        private void MConfigurationUnitsChanged(object sender, EventArgs e)
        {
            // Forwards the original event args, with this context as sender.
            var handler = UnitsChanged;
            if (handler != null)
                handler(this, e);
        }

        #region INotifyPropertyChanged implementation
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator] //R#
        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) 
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}

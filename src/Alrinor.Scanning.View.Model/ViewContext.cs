/*
 * Builds the view layer's shared context. It loads the view configuration from View.config in the
 * user config folder, falling back to defaults, and keeps the default scan parameters up to date.
 * When Environment.UseScanParametersFromScanControlAndSynchWithField360 is set, the parameters are
 * read from and written to the scanner's ScanControl while connected. They are read again on a
 * connection change and on measurement-control parameter events. Otherwise they are kept in the
 * configuration and saved to its file. Loading rebuilds the range filter with both flags false.
 * Project ID changes are written to the file and copied into Environment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.View.Infrastructure;
using System.ComponentModel.Composition;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Xml;
using System.Diagnostics;
using System.Xml.Serialization;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public sealed class ViewContext : ContextBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewContext(bool scannerLocal, bool enableTouchKeyboard, string scannerAddress, bool isPhaseBased=true)
        {
            // Init runs first because everything after it reads Environment.
            this.Init(scannerLocal, enableTouchKeyboard, scannerAddress, isPhaseBased);
 
            this.Configuration = LoadConfiguration();

            // Goes through the property setter, which either pushes the value to the scanner or
            // stores it in the configuration and saves the file.
            this.DefaultScanParameters = GetDefaultScanParameters();
            Environment.CurrentProjectId = Configuration.CurrentProjectId;
            // Each project change is written to disk before it is copied into Environment.
            this.Configuration.CurrentProjectIdChanged += delegate(object e, ProjectIdChangedEventArgs g)
            {
                SaveConfiguration();
                Environment.CurrentProjectId = Configuration.CurrentProjectId;
            };

            Configuration.RefreshTargetTypes(this.Environment.ScannerType, this.Environment.DefaulTargetType);
            
            // A connection change re-reads the parameters, because what GetDefaultScanParameters
            // returns depends on IsConnected.
            this.Environment.PropertyChanged += new PropertyChangedEventHandler((object e, PropertyChangedEventArgs g) => {
                if (g.PropertyName == "IsConnected")
                    DefaultScanParameters = GetDefaultScanParameters();
            });
            
           if (Environment.UseScanParametersFromScanControlAndSynchWithField360)
            {
                // These handlers are hooked only in sync mode. The finalizer removes them under
                // the same condition.
                Environment.MeasurementControlInitMeasurementEvent += new Action<InitMeasurementEventArgs>(this.OnMeasurementControlInitMeasurement);
                Environment.MeasurementControlSetMeasurementParametersEvent += new Action<SetMeasurementParametersEventArgs>(this.OnMeasurementControlSetMeasurementParameters);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        ~ViewContext()
        {
            if (Environment.UseScanParametersFromScanControlAndSynchWithField360)
            {
                Environment.MeasurementControlInitMeasurementEvent -= new Action<InitMeasurementEventArgs>(this.OnMeasurementControlInitMeasurement);
                Environment.MeasurementControlSetMeasurementParametersEvent -= new Action<SetMeasurementParametersEventArgs>(this.OnMeasurementControlSetMeasurementParameters);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMeasurementControlInitMeasurement(InitMeasurementEventArgs e)
        {
            ContextBase.Tracer.TraceInformation("ViewContext: OnMeasurementControlInitMeasurement ProjectId: {0}, SetupId {1}", new object[] { e.ProjectId, e.SetupId });            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnMeasurementControlSetMeasurementParameters(SetMeasurementParametersEventArgs e)
        {
            if (e.ScanParameterChanged)
            {
                ContextBase.Tracer.TraceInformation("ViewContext: OnMeasurementControlSetMeasurement => set DefaultScanParameters");
                // Only parameter changes cause a re-read. The init event is just traced.
                DefaultScanParameters = GetDefaultScanParameters();
            }
        } 

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Alrinor.Scanning.Measurement.ScanParameter GetDefaultScanParameters()
        {
            // In non-sync mode, the configured parameters are used as they are.
            if (!Environment.UseScanParametersFromScanControlAndSynchWithField360)
                return Configuration.DefaultScanParameter;

            // While disconnected, a fresh ScanParameter is returned instead of asking the scanner.
            if (!Environment.IsConnected)
                return new ScanParameter();
            Alrinor.Scanning.Measurement.ScanParameter scanParameter = Environment.ScanControl.GetScanParameters();
            scanParameter = ReplaceNonConsistentScanParameter(scanParameter);
            // Keeps the current min and max range but rebuilds the filter with both flags false.
            // For example, a current filter of 0.5 to 120 gives a new 0.5 to 120 filter whose
            // flags are off.
            Alrinor.Scanning.Measurement.RangeFilter mMinMaxFilter = this.defaultScanParameters.MinMaxFilter;
            scanParameter.MinMaxFilter = new Alrinor.Scanning.Measurement.RangeFilter(mMinMaxFilter.MinRange, mMinMaxFilter.MaxRange, false, false);
            return scanParameter;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ViewConfiguration LoadConfiguration()
        {
            string path = null;
            XmlReader xmlReader;
            ViewConfiguration viewConfiguration;
            // Without an Environment, the path stays null. Defaults are used, and a null
            // ConfigFilePath later makes SaveConfiguration return at once.
            if (Environment != null)
                path = System.IO.Path.Combine(Environment.UserConfigFolder, "View.config");
            
            if (path == null || !System.IO.File.Exists(path))
            {
                ContextBase.Tracer.TraceEvent(TraceEventType.Warning, 1, "Configuration File {0} not found, using Default Configuration", new object[] { path });
                viewConfiguration = new ViewConfiguration();
            }
            else
            {
                try
                {
                    using (xmlReader = XmlReader.Create(path))
                    {
                        // Deserializes with the configuration's DataContractSerializer and then
                        // passes the result through ReplaceNoConsistentEnvironment.
                        viewConfiguration = (ViewConfiguration)ViewConfiguration.DataContractSerializer.ReadObject(xmlReader, false);
                        viewConfiguration = ReplaceNoConsistentEnvironment(viewConfiguration);
                    }
                }
                catch (Exception exception)
                {
                    ContextBase.Tracer.TraceEvent(TraceEventType.Warning, 1, "Error reading of configuration file {0}:\n {1}", new object[] { path, exception.Message });
                    ContextBase.Tracer.TraceEvent(TraceEventType.Warning, 1, "Stack Trace: {0}", new object[] { exception.StackTrace });
                    // Any read error gives default settings, but the path is still stored below. A
                    // later SaveConfiguration therefore writes a new file at that path.
                    viewConfiguration = new ViewConfiguration();
                }
            }
            viewConfiguration.ConfigFilePath = path;
            // Ensures DefaultScanParameter is never null, so the filter rebuild below and the
            // non-sync getter always have an object.
            if (viewConfiguration.DefaultScanParameter == null)
                viewConfiguration.DefaultScanParameter = new ScanParameter();
            RangeFilter mMinMaxFilter97 = viewConfiguration.DefaultScanParameter.MinMaxFilter;
            viewConfiguration.DefaultScanParameter.MinMaxFilter = new Alrinor.Scanning.Measurement.RangeFilter(mMinMaxFilter97.MinRange, mMinMaxFilter97.MaxRange, false, false);
            return viewConfiguration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SaveConfiguration()
        {
            if (Configuration.ConfigFilePath == null)
                return;
            try
            {
                // Serializes into memory first, so the file is written in a single call only after
                // serialization has finished.
                MemoryStream memoryStream = new MemoryStream();
                ViewConfiguration.DataContractSerializer.WriteObject((Stream)memoryStream, (object)this.Configuration);
                File.WriteAllBytes(Path.GetFullPath(this.Configuration.ConfigFilePath), memoryStream.ToArray());
            }
            catch
            {
            }
            finally
            {
                // Runs in finally, so OnConfigurationSaved is called whether or not the write
                // succeeded.
                OnConfigurationSaved();
            }
        }

        public override Alrinor.Scanning.Measurement.ScanParameter DefaultScanParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.defaultScanParameters;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An equal value returns early, so there is no rehooking, scanner write or file
                // save.
                if (value.Equals(this.defaultScanParameters))
                    return;
                // Unhooks the configuration's handler from the old object before it is replaced.
                // SaveDefaultScanParameters hooks the new one again in sync mode.
                if (this.defaultScanParameters != null)
                    this.defaultScanParameters.PropertyChanged -= new PropertyChangedEventHandler(this.Configuration.ScanParameter_OnPropertyChanged);
                this.defaultScanParameters = value;
                this.SaveDefaultScanParameters();                       
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SaveDefaultScanParameters()
        {
            if (Environment.UseScanParametersFromScanControlAndSynchWithField360)
            {
                if (Environment.IsConnected)
                    Environment.ScanControl.SetScanParameters(this.defaultScanParameters);
                // Hooks Configuration.ScanParameter_OnPropertyChanged to later property changes on
                // this parameter object.
                defaultScanParameters.PropertyChanged += new PropertyChangedEventHandler(this.Configuration.ScanParameter_OnPropertyChanged);
            }
            else
            {
                this.Configuration.DefaultScanParameter = this.defaultScanParameters;
                // In non-sync mode, the parameters are stored in the configuration and written to
                // View.config.
                this.SaveConfiguration();
            }
        }

        private Alrinor.Scanning.Measurement.ScanParameter defaultScanParameters;
    }
}

namespace Alrinor.Scanning.Simulator
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;
    using System.Windows.Markup;

    using Alrinor.Scanning.View;
    using Alrinor.Scanning.View.Managers;
    using Alrinor.Scanning.View.Model;
    using Alrinor.Scanning.View.Infrastructure;


    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public class App : Application
    {
        static readonly TraceSource Tracer = new TraceSource("Simulator");       

        readonly ContextManager context;

        private static Mutex _appMutex;

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public App()
        {
            TaskScheduler.UnobservedTaskException += this.TaskSchedulerUnobservedTaskException;

            Trace.Write("View: " + DebugHelper.GetMemUsageInfo());

            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("EN-US");
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("EN-US");

            this.context = new ContextManager();
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(
                    XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
            SimulatorConfiguration currentConfig = this.context.GlobalConfiguration;

            if (this.context != null)
            {
                StringTable.Init(this.context.LanguageFolder);
            }

            if (currentConfig.CurrentCulture != null && StringTable.Cultures.Contains(currentConfig.CurrentCulture))
            {
                StringTable.CurrentCulture = currentConfig.CurrentCulture;
            }
            else
            {
                StringTable.CurrentCulture = StringTable.Cultures.FirstOrDefault();
                currentConfig.CurrentCulture = StringTable.Cultures.FirstOrDefault();
            }

            StringTable.CurrentCultureChanged += delegate { OnCurrentCultureChanged(); };
            Loc.SetTranslation(StringTable.Translate);

            EventHandler unitsChanged = (c, e) => this.OnUnitChanged(e as UnitChangedEventArgs);
            TimeSpanToStringConverter.Translate = StringTable.Translate;
            ScannerStateConverter.Translate = StringTable.Translate;

            currentConfig.UnitsChanged += unitsChanged;
            unitsChanged(this, new UnitChangedEventArgs(currentConfig.AngleUnit, currentConfig.AngleDecimals, currentConfig.DistanceUnit, currentConfig.DistanceDecimals, currentConfig.TemperatureUnit, currentConfig.TemperatureDecimals, currentConfig.PressureUnit, currentConfig.PressureDecimals));
        }

        /// <summary>
        /// Resets the translation and reloads the resources after the language has changed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCurrentCultureChanged()
        {
            Loc.SetTranslation(StringTable.Translate);

            // Reload all dictionaries
            RefreshDataTemplates();
        }

        /// <summary>
        /// OnExit Event Handler
        /// </summary>
        /// <param name="e">Event args</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnExit(ExitEventArgs e)
        {
            SimulatorUtils.StopTraceListener();

            base.OnExit(e);
        }

        /// <summary>
        /// Catches all unhandled exceptions, writes them to the trace and marks the exception as handled.
        /// </summary>
        /// <param name="sender">EventSource</param>
        /// <param name="e">DispatcherUnhandledExceptionEventArgs</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            Tracer.TraceException("DispatcherUnhandledExceptionEventArgs: Exception: {0}", e.Exception);

            if (e.Exception.InnerException != null)
            {
                Tracer.TraceException("DispatcherUnhandledExceptionEventArgs: InnerException: {0}", e.Exception.InnerException);
            }

            // Prevent default unhandled exception processing
            e.Handled = true;
        }

        /// <summary>
        /// Catches all unhandled exceptions in the task scheduler, writes them to the trace and marks the exception as handled.
        /// </summary>
        /// <param name="c">EventSource</param>
        /// <param name="e">UnobservedTaskExceptionEventArgs</param>        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TaskSchedulerUnobservedTaskException(
            object c,
            UnobservedTaskExceptionEventArgs e)
        {
            Tracer.TraceException("UnobservedTaskExceptionEventArgs: {0}", e.Exception);

            if (e.Exception.InnerException != null)
            {
                Tracer.TraceException(
                    "UnobservedTaskExceptionEventArgs: InnerException: {0}", 
                    e.Exception.InnerException);
            }

            if (!e.Observed)
            {
                e.SetObserved();
            }
        }

        /// <summary>
        /// OnStartup Event Handler
        /// </summary>
        /// <param name="e">Event args</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnStartup(StartupEventArgs e)
        {
            if (SimulatorAlreadyRunning())
            {
                return;
            }

            SimulatorUtils.FlushTraceEntries("ServiceHostSimulator");
            SimulatorUtils.RestartTraceListener(this.context.LogFolder);

            MainWindow win = new MainWindow();
            MainViewModel mvm = new MainViewModel(this.context);

            win.DataContext = mvm;
            win.Show();            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SimulatorAlreadyRunning()
        {
            bool createdNew;
            _appMutex = new Mutex(true, "Alrinor Pxx Simulator", out createdNew);

            if (!createdNew)
            {
                //app is already running! 
                MessageBox.Show("Another instance of the Pxx Simulator is already running.", "Error");
                this.Shutdown();

                return true; // already running
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RefreshDataTemplates()
        {
            // Workaround that refreshes all data templates. This is used
            // to force a refresh of the resources that use the NoCache
            // attribute in XAML.

            // remember all resource dictionaries
            Collection<ResourceDictionary> mergedDictionaries = Current.Resources.MergedDictionaries;

            // create list of all dictionary uris
            List<Uri> dictionaries = mergedDictionaries.Select(d => d.Source).ToList();

            // remove all dictionaries
            Current.Resources.MergedDictionaries.Clear();

            // and add them again
            foreach (Uri source in dictionaries)
            {
                Current.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = source });
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUnitChanged(UnitChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // Fix the default units
            ViewUnitConversions.SetUnits(e);

            // Fix the value converter
            var Angle = Converters.Angle;
            var AzAngle = Converters.AzAngle;
            var Distance = Converters.Distance;
            var Temperature = Converters.Temperature;
            var Pressure = Converters.Pressure;
            Angle.Unit = e.AngleUnit;
            Angle.Decimals = (int)e.AngleDecimals;
            Angle.TransfromFromSI = ViewUnitConversions.AngleFromRad;
            Angle.TransfromToSI = ViewUnitConversions.AngleToRad;

            AzAngle.Unit = e.AngleUnit;
            AzAngle.Decimals = (int)e.AngleDecimals;
            AzAngle.TransfromFromSI = ViewUnitConversions.AzAngleFromRad;
            AzAngle.TransfromToSI = ViewUnitConversions.AzAngleToRad;

            Distance.Unit = e.DistanceUnit;
            Distance.Decimals = (int)e.DistanceDecimals;
            Distance.TransfromFromSI = ViewUnitConversions.DistanceFromMeter;
            Distance.TransfromToSI = ViewUnitConversions.DistanceToMeter;

            Temperature.Unit = e.TemperatureUnit;
            Temperature.Decimals = (int)e.TemperatureDecimals;
            Temperature.TransfromFromSI = ViewUnitConversions.TemperatureFromCelsius;
            Temperature.TransfromToSI = ViewUnitConversions.TemperatureToCelsius;

            Pressure.Unit = e.PressureUnit;
            Pressure.Decimals = (int)e.PressureDecimals;
            Pressure.TransfromFromSI = ViewUnitConversions.PressureFromMbar;
            Pressure.TransfromToSI = ViewUnitConversions.PressureToMbar;
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        public static void Main()
        {
            App app = new App();
            app.InitializeComponent();
            app.Run();
        }

        /// <summary>
		/// InitializeComponent
		/// </summary>
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [DebuggerNonUserCode]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            this.DispatcherUnhandledException += this.OnDispatcherUnhandledException;

            System.Uri resourceLocater = new System.Uri("/PxxSimulator;component/app.xaml", System.UriKind.Relative);
            
            Application.LoadComponent(this, resourceLocater);
        }

        private bool _contentLoaded;
    }
}

/*
 * Starts the scanner UI. Main takes the scanner address from the first argument, builds the view
 * context, and sets up the string table, translations and unit converters before running one
 * window. OnUnitChanged copies units, decimal counts and conversion functions into the shared
 * Converters. It runs once at startup from the configuration and again on each UnitsChanged event,
 * so display formatting follows the configuration.
 */
namespace Alrinor.Scanning.FrontEnd
{
    using System;
    using System.Linq;
    using System.Windows;

    using Alrinor.Scanning.View;
    using Alrinor.Scanning.View.Infrastructure;
    using Alrinor.Scanning.View.Model;


    /// <summary>
    /// The scanner's touch UI: one device, the scanner at the address given on the command line
    /// (default localhost, the UI running on the scanner itself), shown in one window holding FrameCtrl.
    /// </summary>
    public class App : Application
    {
        /// <summary>
        /// WPF needs the UI thread to be a single-threaded apartment.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : "localhost";
            var app = new App();
            app.Resources.MergedDictionaries.Add(new ResourceDictionary { Source = new Uri("/Alrinor.Scanning.View;component/Resources.xaml", UriKind.Relative) });

            // The first flag is true only for the exact, case-sensitive text localhost, which is
            // also the default.
            var context = new ViewContext(address == "localhost", true, address);
            ViewConfiguration config = context.Configuration;

            // string table, translation hooks and units, as the desktop simulator's App sets them up
            StringTable.Init(context.Environment.LanguageFolder);
            // Keeps the configured culture only when the string table offers it; otherwise it
            // takes the first one offered, or null when there is none.
            StringTable.CurrentCulture = config.CurrentCulture != null && StringTable.Cultures.Contains(config.CurrentCulture)
                ? config.CurrentCulture
                : StringTable.Cultures.FirstOrDefault();
            // Each culture change hands the translation function to Loc again.
            StringTable.CurrentCultureChanged += (s, e) => Loc.SetTranslation(StringTable.Translate);
            Loc.SetTranslation(StringTable.Translate);
            TimeSpanToStringConverter.Translate = StringTable.Translate;
            ScannerStateConverter.Translate = StringTable.Translate;
            // An event argument of another type becomes null, which OnUnitChanged ignores.
            config.UnitsChanged += (s, e) => OnUnitChanged(e as UnitChangedEventArgs);
            // Applies the configured units once, so the converters are set before the window is
            // built.
            OnUnitChanged(new UnitChangedEventArgs(config.AngleUnit, config.AngleDecimals, config.DistanceUnit, config.DistanceDecimals, config.TemperatureUnit, config.TemperatureDecimals, config.PressureUnit, config.PressureDecimals));

            // Run blocks until the window is closed.
            app.Run(new Window { Title = "Scanner", Content = new FrameCtrl(context) });
        }

        private static void OnUnitChanged(UnitChangedEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The shared conversions are updated first; the delegates below refer to their
            // functions.
            ViewUnitConversions.SetUnits(e);

            // Decimals are cast to int. Each converter gets its unit plus a pair of functions to
            // and from the base unit named in the function names (radian, metre, Celsius, mbar),
            // and AzAngle has its own pair apart from Angle.
            Converters.Angle.Unit = e.AngleUnit;
            Converters.Angle.Decimals = (int)e.AngleDecimals;
            Converters.Angle.TransfromFromSI = ViewUnitConversions.AngleFromRad;
            Converters.Angle.TransfromToSI = ViewUnitConversions.AngleToRad;

            Converters.AzAngle.Unit = e.AngleUnit;
            Converters.AzAngle.Decimals = (int)e.AngleDecimals;
            Converters.AzAngle.TransfromFromSI = ViewUnitConversions.AzAngleFromRad;
            Converters.AzAngle.TransfromToSI = ViewUnitConversions.AzAngleToRad;

            Converters.Distance.Unit = e.DistanceUnit;
            Converters.Distance.Decimals = (int)e.DistanceDecimals;
            Converters.Distance.TransfromFromSI = ViewUnitConversions.DistanceFromMeter;
            Converters.Distance.TransfromToSI = ViewUnitConversions.DistanceToMeter;

            Converters.Temperature.Unit = e.TemperatureUnit;
            Converters.Temperature.Decimals = (int)e.TemperatureDecimals;
            Converters.Temperature.TransfromFromSI = ViewUnitConversions.TemperatureFromCelsius;
            Converters.Temperature.TransfromToSI = ViewUnitConversions.TemperatureToCelsius;

            Converters.Pressure.Unit = e.PressureUnit;
            Converters.Pressure.Decimals = (int)e.PressureDecimals;
            Converters.Pressure.TransfromFromSI = ViewUnitConversions.PressureFromMbar;
            Converters.Pressure.TransfromToSI = ViewUnitConversions.PressureToMbar;
        }
    }
}

/*
 * Holds shared converter instances in public static fields, so one object serves every binding
 * that refers to it. Changing a property on a shared instance, such as Unit on Distance, therefore
 * changes every binding that uses it. Most of the fields are EqualConverter instances that differ
 * only in their arguments.
 */
using System.Windows.Data;
using System.Windows;

namespace Alrinor.Scanning.View.Infrastructure
{
    public static class Converters
    {
        /// <summary>
        /// Each pair passes the same first argument and swaps the two results after it, so the
        /// members of a pair give opposite outputs.
        /// </summary>
        public static IValueConverter NullToCollapsed = new EqualConverter(null, Visibility.Collapsed, Visibility.Visible);
        public static IValueConverter NotNullToCollapsed = new EqualConverter(null, Visibility.Visible, Visibility.Collapsed);

        public static IValueConverter NullToHidden = new EqualConverter(null, Visibility.Hidden, Visibility.Visible);
        public static IValueConverter NotNullToHidden = new EqualConverter(null, Visibility.Visible, Visibility.Hidden);

        public static IValueConverter FalseToCollapsed = new EqualConverter(false, Visibility.Collapsed, Visibility.Visible);
        public static IValueConverter TrueToCollapsed = new EqualConverter(true, Visibility.Collapsed, Visibility.Visible);

        public static IValueConverter FalseToHidden = new EqualConverter(false, Visibility.Hidden, Visibility.Visible);
        public static IValueConverter TrueToHidden = new EqualConverter(true, Visibility.Hidden, Visibility.Visible);

        public static IValueConverter AngleToDegree = new AngleToDegreeStringConverter();

        /// <summary>
        /// These four pass null as the first argument, exactly like the NullTo and NotNullTo
        /// fields, so each has the same arguments as one of those fields.
        /// </summary>
        public static IValueConverter NotEqualToHidden = new EqualConverter(null, Visibility.Visible, Visibility.Hidden);
        public static IValueConverter NotEqualToCollapsed = new EqualConverter(null, Visibility.Visible, Visibility.Collapsed);
        public static IValueConverter EqualToCollapsed = new EqualConverter(null, Visibility.Collapsed, Visibility.Visible);
        public static IValueConverter EqualToHidden = new EqualConverter(null, Visibility.Hidden, Visibility.Visible);

        /// <summary>
        /// The two battery converters are built with the same two visibilities in swapped order.
        /// </summary>
        public static IValueConverter IsExternalBattery = new BatteryInfoToVisibilityConverter(Visibility.Visible, Visibility.Collapsed);
        public static IValueConverter IsNotExternalBattery = new BatteryInfoToVisibilityConverter(Visibility.Collapsed, Visibility.Visible);

        /// <summary>
        /// Same arguments as the visibility pairs, but the results are booleans instead of
        /// Visibility values.
        /// </summary>
        public static IValueConverter EqualToTrue = new EqualConverter(null, true, false);
        public static IValueConverter EqualToFalse = new EqualConverter(null, false, true);

        public static IValueConverter TrueToYes = new EqualConverter(true, "Yes", "No");
        /// <summary>
        /// With true as the comparison value and the results false and true, this pair works as a
        /// boolean inverter.
        /// </summary>
        public static IValueConverter TrueToFalse = new EqualConverter(true, false, true);

        public static IValueConverter BufferToImageSource = new BufferToImageSourceConverter();
        public static IValueConverter SizeToMB = new SizeToMBConverter();
        public static IValueConverter DateToDisplaystring = new DisplayDateConverter();
        public static IValueConverter TimeSpanToString = new TimeSpanToStringConverter();

        public static IValueConverter ScannerState = new ScannerStateConverter();

        public static IValueConverter Invert = new InvertConverter();

        /// <summary>
        /// These five take the defaults of DoubleToStringConverter. Only NoUnit below sets its own
        /// options.
        /// </summary>
        public static DoubleToStringConverter Distance = new DoubleToStringConverter();
        public static DoubleToStringConverter AzAngle = new DoubleToStringConverter();
        public static DoubleToStringConverter Angle = new DoubleToStringConverter();
        public static DoubleToStringConverter Temperature = new DoubleToStringConverter();
        public static DoubleToStringConverter Pressure = new DoubleToStringConverter();
        /// <summary>
        /// No unit text, four decimals and identity transforms, so values are shown exactly as
        /// stored, with no SI conversion.
        /// </summary>
        public static DoubleToStringConverter NoUnit = new DoubleToStringConverter
            {
                Unit = string.Empty,
                Decimals = 4,
                TransfromFromSI = x => x,
                TransfromToSI = x => x,
            };

        public static DoubleToInchConverter Inches = new DoubleToInchConverter();

        public static IValueConverter ResolutionConverter = new ResolutionConverter();

        public static IValueConverter NullToImageConverter = new NullToImage();

        /// <summary>
        /// The full namespace is written out because UnitConversion is not imported in this file.
        /// </summary>
        public static IValueConverter PpmToScaleConverter = new Alrinor.Scanning.View.Infrastructure.UnitConversion.PpmToScaleConverter();
        public static IValueConverter PpmToScaleStringConverter = new Alrinor.Scanning.View.Infrastructure.UnitConversion.PpmToScaleStringConverter();
    }
}

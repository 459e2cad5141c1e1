using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Alrinor.Scanning.View.Infrastructure
{
    /// <summary>
    /// A converter that applies a transformation to a double value and converts it to string 
    /// where the transformation is exposed as properties from the subclasses. 
    /// </summary>
    public class DoubleToStringConverter : IValueConverter, INotifyPropertyChanged
    {
        private string m_NumberFormat;
        private int m_Decimals;
        private object m_Unit;

        /// <summary>
        /// The unit property which type depends on the transformation type. 
        /// </summary>
        public object Unit
        {
            get
            {
                return m_Unit;
            }
            set
            {
                if (object.Equals(m_Unit, value))
                    return;

                m_Unit = value;
                OnPropertyChanged("Unit");
            }
        }

        /// <summary>
        /// Gets or sets the number of decimals that string representation is formatted with.
        /// </summary>
        public int Decimals
        {
            get
            {
                return m_Decimals;
            }
            set
            {
                m_Decimals = value;
                string number = new string('0', value);
                m_NumberFormat = "0." + number;
                OnPropertyChanged("Decimals");
            }
        }

        public Func<double, double> TransfromFromSI { get; set; }

        public Func<double, double> TransfromToSI { get; set; }


        /// <summary>
        /// Converts double to string invoiking the TransformFromSI func before converting
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is double))
                return value;

            if (TransfromFromSI == null)
                return value;

            double sivalue = (double)value;
            if (double.IsNaN(sivalue))
                return "---";

            double userValue = TransfromFromSI(sivalue);

            string ret;

            if (m_NumberFormat != null)
                ret = userValue.ToString(m_NumberFormat, culture);
            else
                ret = userValue.ToString(culture);

            if (object.Equals(parameter, "IncludeUnit") && Unit != null)
            {
                string unitString = "";

                switch (Unit.ToString())
                {
                    case "Meter":
                        unitString = "m";
                        break;
                    case "FeetUS":
                        unitString = "ft";
                        break;
                    case "FeetInt":
                        unitString = "fi";
                        break;
                    case "Fahrenheit":
                        unitString = "°F";
                        break;
                    case "Celsius":
                        unitString = "°C";
                        break;
                    default:
                        unitString = Unit.ToString();
                        break;
                }

                ret = string.Format("{0} {1}", ret, unitString);
            }

            return ret;
        }

        /// <summary>
        /// Converts string to double invoiking the TransformToSI func before returning the function call
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strValue = value as string;
            if (strValue == null)
                return null;

            if ("---" == strValue)
                return double.NaN;

            double userValue;
            if (!double.TryParse(strValue, NumberStyles.Any, culture, out userValue))
                return Binding.DoNothing;

            if (TransfromToSI == null)
                return userValue;

            return TransfromToSI(userValue);
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion


    }
}

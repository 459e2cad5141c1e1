/*
 * Holds a scanner's address, serial number and machine name as strings, each read and written
 * unchanged through its property.
 */
namespace Alrinor.Scanning.GeoAssembly
{
    public class ScannerInfo
    {
        /// <summary>
        /// All three fields stay null until their property is set, and null or empty values are
        /// accepted.
        /// </summary>
        private string address;
        private string serialNumber;
        private string machineName;

        public string Address
        {
            get { return address; }
            set { address = value;  }
        }

        public string SerialNumber
        {
            get { return serialNumber; }
            set { serialNumber = value; }
        }

        public string MachineName
        {
            get { return machineName; }
            set { machineName = value; }
        }
    }
}

using System.ComponentModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View.ViewModels
{
    /// <summary>
    /// One discovered scanner or simulator in the device list.
    /// </summary>
    public sealed class DeviceListItem : INotifyPropertyChanged
    {
        private bool _connected;
        private bool _storeOnRemoteComputer;

        public DeviceListItem(SystemInfo systemInfo, bool connected)
        {
            SerialNr = systemInfo.SerialNr;
            InstrumentType = systemInfo.InstrumentType;
            FirmwareNr = systemInfo.FirmwareNr;
            MachineName = systemInfo.MachineName;
            CanStoreOnRemoteComputer = systemInfo.CanStoreOnRemoteComputer();
            _connected = connected;
        }

        public string SerialNr { get; private set; }

        public string InstrumentType { get; private set; }

        public string FirmwareNr { get; private set; }

        public string MachineName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this is a simulated scanner (they have short serial numbers).
        /// </summary>
        public bool IsSimulator
        {
            get { return SerialNr.Length < 2; }
        }

        public bool CanStoreOnRemoteComputer { get; private set; }

        public bool Connected
        {
            get { return _connected; }
            set
            {
                if (_connected == value) return;
                _connected = value;
                OnPropertyChanged("Connected");
            }
        }

        public bool StoreOnRemoteComputer
        {
            get { return _storeOnRemoteComputer; }
            set
            {
                if (_storeOnRemoteComputer == value) return;
                _storeOnRemoteComputer = value;
                OnPropertyChanged("StoreOnRemoteComputer");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

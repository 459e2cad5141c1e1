/*
 * Loads one scanner's storage setting through the context manager, lets the dialog edit it in
 * three change-notifying properties, and writes it back on OK. The port choices are built once in
 * the constructor from the context manager's available ports. Nothing is saved until OnOk runs.
 */
namespace Alrinor.Scanning.View.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using Alrinor.Scanning.View.Managers;

    /// <summary>
    /// The remote-storage settings of one scanner: whether it stores on this computer, on which port of
    /// the storage server and into which folder.
    /// </summary>
    public class StorageSettingsViewModel : DialogViewModelBase
    {
        private readonly ContextManager _contextManager;
        private readonly string _serialNr;
        private bool _storeOnRemoteComputer;
        private string _dataPath;
        private int _scanStorePort;

        public StorageSettingsViewModel(ContextManager contextManager, string serialNr)
        {
            _contextManager = contextManager;
            _serialNr = serialNr;
            var setting = contextManager.GetStorageSettings(serialNr);
            _storeOnRemoteComputer = setting.StoreOnRemoteComputer;
            _dataPath = setting.DataPath;
            var ports = contextManager.GetAvailablePorts();
            // When the scanner already stores remotely, its own port is added so its current value
            // stays selectable. Distinct drops it again if it was already listed, e.g. ports 5002,
            // 5001 with own port 5001 give 5001, 5002.
            if (setting.StoreOnRemoteComputer)
                ports.Add(setting.ScanStorePort);
            AvailablePorts = ports.Distinct().OrderBy(p => p).ToList();
            // Without remote storage the lowest listed port is preselected; an empty list yields
            // 0.
            _scanStorePort = setting.StoreOnRemoteComputer ? setting.ScanStorePort : AvailablePorts.FirstOrDefault();
        }

        /// <summary>
        /// Gets the storage server's ports that no other scanner has taken.
        /// </summary>
        public IList<int> AvailablePorts { get; private set; }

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

        public string DataPath
        {
            get { return _dataPath; }
            set
            {
                if (_dataPath == value) return;
                _dataPath = value;
                OnPropertyChanged("DataPath");
            }
        }

        public int ScanStorePort
        {
            get { return _scanStorePort; }
            set
            {
                if (_scanStorePort == value) return;
                _scanStorePort = value;
                OnPropertyChanged("ScanStorePort");
            }
        }

        /// <summary>
        /// Saves the settings of the scanner.
        /// </summary>
        public override void OnOk()
        {
            // The setting is written before base.OnOk, so it is saved even when CanClose keeps the
            // dialog open.
            _contextManager.SetStorageSetting(_serialNr, new StorageSetting
            {
                StoreOnRemoteComputer = StoreOnRemoteComputer,
                DataPath = DataPath,
                ScanStorePort = ScanStorePort
            });
            base.OnOk();
        }
    }
}

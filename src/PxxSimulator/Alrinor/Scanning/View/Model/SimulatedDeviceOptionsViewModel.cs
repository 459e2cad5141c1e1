namespace Alrinor.Scanning.View.Model
{
    using System.Collections.Generic;
    using System.Linq;
    using Alrinor.Scanning.View.Properties;

    /// <summary>
    /// The instrument the simulated scanner plays: its licence profile ("P20 #1": instrument type and
    /// simulator number). Only developers choose among the numbers.
    /// </summary>
    public class SimulatedDeviceOptionsViewModel : DialogViewModelBase
    {
        private static readonly string[] InstrumentTypes = { "P01", "P02", "P15", "P16", "P20", "P30", "P40", "P50" };

        private string _licenceProfile;

        public SimulatedDeviceOptionsViewModel(bool developerMode)
        {
            var numbers = developerMode ? 4 : 1;
            LicenceProfiles = Enumerable.Range(1, numbers)
                .SelectMany(n => InstrumentTypes.Select(t => string.Format("{0} #{1}", t, n)))
                .ToList();
            _licenceProfile = Settings.Default.LicenceProfile;
        }

        public IList<string> LicenceProfiles { get; private set; }

        public string LicenceProfile
        {
            get { return _licenceProfile; }
            set
            {
                if (_licenceProfile == value) return;
                _licenceProfile = value;
                OnPropertyChanged("LicenceProfile");
            }
        }

        /// <summary>
        /// Saves the chosen profile; the context manager sends its key to the simulated scanner.
        /// </summary>
        public override void OnOk()
        {
            if (Settings.Default.LicenceProfile != LicenceProfile)
            {
                Settings.Default.LicenceProfile = LicenceProfile;
                Settings.Default.Save();
            }
            base.OnOk();
        }
    }
}

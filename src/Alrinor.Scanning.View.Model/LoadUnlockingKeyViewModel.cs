using Alrinor.Scanning.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Model of the 'Settings' page.
    /// </summary>
    public class LoadUnlockingKeyViewModel : TransferLicenseViewModelBase
    {
        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadUnlockingKeyViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoadUnlockingKeyViewModel(IViewContext context)
            : base(context)
        {
            SearchLicenseFilesOnUsbStick();

            Environment.PropertyChanged += new PropertyChangedEventHandler(OnEnvironmentPropertyChanged);
        }
        #endregion C'tor

        #region OnUploadLicenseFile

        /// <summary>
        /// Called when [upload license file].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUploadLicenseFile()
        {
            if (!OnCanUploadLicenseFile())
                return;

            // Read license key from text file
            var licenseKey = GetActualLicenseKeyFromFile(SelectedLicenseFile);

            TestLicense(licenseKey);
        }
        #endregion OnUploadLicenseFile

        #region OnUploadLicenseKey

        /// <summary>
        /// Called when [upload license key].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnUploadLicenseKey()
        {
            if (!OnCanUploadLicenseKey())
                return;

            TestLicense(SelectedLicenseKey);
        }
        #endregion OnUploadLicenseKey

        #region Test

        /// <summary>
        /// Tests the license.
        /// </summary>
        /// <param name="licenseKey">The license key.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestLicense(string licenseKey)
        {
            var valid = ScanControl.ValidateUnlockingKey(licenseKey);

            // Check returned result
            if (valid)
            {
                MessageBoxOk("The unlocking key is valid.", "", MessageBoxImage.Information,
                     () => PanelStack.Pop());
                Environment.PinCodeController.ResetPinCode();
            }
            else
            {
                MessageBoxOk(
                    "The unlocking key is invalid.", "",
                    MessageBoxImage.Error);
            }
        }
        #endregion Test

        #region OnPushPanel

        /// <summary>
        /// Called when [push panel].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPushPanel()
        {
            base.OnPushPanel();
            StatusText = StringTable.Translate("Please enter Unlock license code");
        }
        #endregion OnPushPanel

        #region OnPopPanel

        /// <summary>
        /// Called when [pop panel].
        /// </summary>
        /// <param name="refusePopping">if set to <c>true</c> [refuse popping].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            StatusText = null;
            base.OnPopPanel(ref refusePopping);
        }
        #endregion OnPopPanel

        #region On EnvironmentPropertyChanged

        /// <summary>
        /// Called when environment's properties are changed.
        /// Environment's properties include active-state for usb-stick.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnEnvironmentPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ExternalDisk")
                SearchLicenseFilesOnUsbStick();
        }
        #endregion

        #region SearchLicenseFilesOnUsbStick

        /// <summary>
        /// Searches for license files on usb stick.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void SearchLicenseFilesOnUsbStick()
        {
            if (Environment.ExternalDisk != null && Environment.ExternalDisk.Available)
            {
                // Show text files.
                LicenseFiles = Directory.GetFiles(Environment.UsbLicenseFolder, "*.txt").Select(Path.GetFileName).OrderBy((e) => e).ToList();

                // Select the first text file.
                SelectedLicenseFile = LicenseFiles.FirstOrDefault();
            }
            else
            {
                LicenseFiles = new List<string>();
                SelectedLicenseFile = string.Empty;
            }

            OnPropertyChanged("LicenseFiles");
            OnPropertyChanged("SelectedLicenseFile");
        }
        #endregion SearchLicenseFilesOnUsbStick

        #region GetActualLicenseKeyFromFile

        /// <summary>
        /// Returns the actual license key from file.
        /// </summary>
        /// <param name="selectedLicenseFile">The selected license file.</param>
        /// <returns>The actual license key from file.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetActualLicenseKeyFromFile(string selectedLicenseFile)
        {
            var selectedLicenseFilePath = Path.Combine(Environment.UsbLicenseFolder, selectedLicenseFile);

            using (StreamReader sr = File.OpenText(selectedLicenseFilePath))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (!line.StartsWith("%") &&
                        line.Trim().Length > 0 &&
                        !line.StartsWith("-"))
                    {
                        return line.Trim();
                    }
                }
            }

            return string.Empty;
        }
        #endregion GetActualLicenseKeyFromFile
    }
}

/*
 * Holds the shared state for license transfer screens: the list of key files, the selected file
 * and a typed key. It also has the guards that the concrete upload methods check before doing any
 * work. Only SelectedLicenseKey raises a change notification.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    public abstract class TransferLicenseViewModelBase : ViewModelBase
    {
        /// <summary>
        /// Prefix that marks a key line inside a license file.
        /// </summary>
        protected const string StartTag = "Key:";
        private string selectedLicenseKey;
        private List<string> licenseFiles;
        private string selectedLicenseFile;
        public abstract void OnUploadLicenseFile();
        public abstract void OnUploadLicenseKey();

        protected TransferLicenseViewModelBase(IViewContext context) : base(context)
        { }

        public List<string> LicenseFiles
        {
            get => this.licenseFiles;
            protected set => this.licenseFiles = value;
        }

        public string SelectedLicenseFile
        {
            get => this.selectedLicenseFile;
            set => this.selectedLicenseFile = value;
        }

        public string SelectedLicenseKey
        {
            get
            {
                // Reads come back trimmed, while the stored value keeps its whitespace.
                if (this.selectedLicenseKey != null)
                {
                    return this.selectedLicenseKey.Trim();
                }

                return null;
            }
            set
            {
                if (this.selectedLicenseKey == value)
                {
                    return;
                }

                this.selectedLicenseKey = value;
                this.OnPropertyChanged("SelectedLicenseKey");
            }
        }

        public bool OnCanUploadLicenseFile()
        {
            return this.SelectedLicenseFile != null;
        }

        public bool OnCanUploadLicenseKey()
        {
            // Checks the raw field, not the trimmed getter, so a key made only of spaces passes
            // here and then reads back as an empty string.
            return !string.IsNullOrEmpty(this.selectedLicenseKey);
        }
    }
}

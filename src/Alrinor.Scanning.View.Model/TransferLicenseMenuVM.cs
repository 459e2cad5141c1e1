/*
 * Applies license keys to the scanner, either from a key file chosen in the USB license folder or
 * from a typed key. The constructor fills the base class's file list. Each upload method first
 * checks its OnCan guard, then validates with ScanControl, shows a message box and sets the key.
 * Both methods then refresh the environment's system info and features so later screens see the
 * new license.
 */
using System.IO;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    public class TransferLicenseMenuVM : TransferLicenseViewModelBase
    {
        public TransferLicenseMenuVM(IViewContext context) : base(context)
        {
            try
            {
                // Lists the .key files in the USB license folder and sorts them by file name
                // alone, so full paths ending in b.key and a.key become the list a.key, b.key, and
                // the first entry is preselected. A missing folder or any other failure is
                // swallowed and leaves both properties unset, so OnCanUploadLicenseFile stays
                // false until a file is selected.
                var files = Directory.GetFiles(Environment.UsbLicenseFolder, "*.key");
                var result = files.Select(t => new { Path = t, fileName = Path.GetFileName(t) }).OrderBy(e => e.fileName).Select(e => e.fileName).ToList();
                this.LicenseFiles = result;
                this.SelectedLicenseFile = this.LicenseFiles.FirstOrDefault();
            }
            catch
            {
            }
        }

        public override void OnUploadLicenseFile()
        {
            if (!this.OnCanUploadLicenseFile()) return;

            // Read up front so the maintenance end date is at hand for the error message if
            // setting the key throws.
            var systemInfo = this.ScanControl.GetSystemInfo();

            string path = Path.Combine(Environment.UsbLicenseFolder, this.SelectedLicenseFile);
            // Stays true unless some tagged line fails validation. Reading carries on after a
            // failure, so valid keys elsewhere in the file are still applied.
            bool valid = true;
            using (StreamReader sr = new StreamReader(path))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.StartsWith(TransferLicenseViewModelBase.StartTag))
                    {
                        // The text after the Key: tag, trimmed, is the key: the line "Key:  X1 "
                        // yields X1. Lines without the tag are ignored.
                        var licKey = line.Substring(TransferLicenseViewModelBase.StartTag.Length).Trim();
                        var validKey = this.ScanControl.ValidateLicenseKey(licKey);
                        if (validKey)
                        {
                            try
                            {
                                this.MessageBoxOk(
                                    "The license key is valid.",
                                    "",
                                    MessageBoxImage.Information);
                                // If this throws, the error box shows the maintenance end date and
                                // the method returns at once. Later lines are not read and the
                                // environment refresh is skipped.
                                this.ScanControl.SetLicenseKey(licKey);
                            }
                            catch (System.Exception)
                            {
                                this.MessageBoxOk(
                                    "The license key is invalid.",
                                    "Maintenance end: " + systemInfo.MaintainanceEnd.Date.ToString("MM/dd/yyyy"),
                                    MessageBoxImage.Error);
                                return;
                            }
                        }
                        else
                        {
                            valid = false;
                        }

                    }
                }
            }
            Environment.UpdateSystemInfo();
            Environment.UpdateFeatures();
            if (!valid)
            {
                this.MessageBoxOk(
                    "The license key is invalid.",
                    "At least one key was not valid for this device.",
                    MessageBoxImage.Error);
            }
        }

        public override void OnUploadLicenseKey()
        {
            if (!this.OnCanUploadLicenseKey()) return;

            var systemInfo = this.ScanControl.GetSystemInfo();
            // Unlike the file path, a rejected key shows its error right away and still reaches
            // the environment refresh.
            var valid = this.ScanControl.ValidateLicenseKey(this.SelectedLicenseKey);
            if (valid)
            {
                try
                {
                    this.MessageBoxOk(
                        "The license key is valid.",
                        "",
                        MessageBoxImage.Information);
                    this.ScanControl.SetLicenseKey(this.SelectedLicenseKey);
                }
                catch (System.Exception)
                {
                    this.MessageBoxOk(
                        "The license key is invalid.",
                        "Maintenance end: " + systemInfo.MaintainanceEnd.Date.ToString("MM/dd/yyyy"),
                        MessageBoxImage.Error);
                    return;
                }
            }
            else
            {
                this.MessageBoxOk(
                    "The license key is invalid.",
                    "",
                    MessageBoxImage.Error);
            }
            Environment.UpdateSystemInfo();
            Environment.UpdateFeatures();
        }
    }
}

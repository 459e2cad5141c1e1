/*
 * Lists the language, intensity-map and firmware files found in the USB system and firmware
 * folders and the lookup tables on internal memory and USB, and lets the user copy them onto the
 * device. Each action follows the same pattern: an OnCan method guards it, its On method checks
 * the files and confirms with the user, then a private worker copies the file or pushes a
 * follow-up panel. Callbacks passed to MessageBoxYesNo run only after the user answers, so any
 * state they need is captured in a closure or a field. The device's external-drive removal flag is
 * cleared during lookup-table transfers and restored on each exit path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement.Decoders;

namespace Alrinor.Scanning.View.Model
{
    public class TransferSystemFilesVM : ViewModelBase
    {
        /// <summary>
        /// Treats two FileInfo objects as equal when their Name (file name without directory)
        /// matches; if either argument is null the result is false, even when both are null.
        /// </summary>
        private class FileInfoEqualityByNameComparer : IEqualityComparer<FileInfo>
        {
            public bool Equals(FileInfo x, FileInfo y)
            {
                if (x == null || y == null)
                    return false;

                return x.Name == y.Name;
            }

            public int GetHashCode(FileInfo obj)
            {
                return obj.Name.GetHashCode();
            }
        }

        private string _languageFileFullName = string.Empty;

        /// <summary>
        /// Builds the file lists once. Language and intensity-map names are sorted ascending, while
        /// firmware names are sorted descending, so the highest-sorting firmware name is
        /// preselected. For example, "v2.fw" is picked over "v1.fw". Each selection is the first
        /// entry, or null when the list is empty.
        /// </summary>
        public TransferSystemFilesVM(IViewContext context)
            : base(context)
        {
            try
            {
                // Scan for language files
                if (Directory.Exists(Environment.UsbSystemFolder))
                {
                    var lngFiles = Directory.GetFiles(Environment.UsbSystemFolder, "*.lng")
                        .Select(e => new { fullName = e, fileName = Path.GetFileName(e) })
                        .OrderBy(e => e.fileName).Select(e => e.fileName).ToList();
                    LanguageFiles = lngFiles;

                    var imapFiles = Directory.GetFiles(Environment.UsbSystemFolder, "*.imap")
                        .Select(e => new { fullName = e, fileName = Path.GetFileName(e) })
                        .OrderBy(e => e.fileName).Select(e => e.fileName).ToList();
                    ImapFiles = imapFiles;
                }
                else
                {
                    LanguageFiles = new List<string>();
                    ImapFiles = new List<string>();
                }

                SelectedLanguageFile = LanguageFiles.FirstOrDefault();
                SelectedImapFile = ImapFiles.FirstOrDefault();

                if (Directory.Exists(Environment.UsbFirmwareFolder))
                {
                    var firmwareFiles = Directory.GetFiles(Environment.UsbFirmwareFolder, "*.fw")
                        .Select(e => new { fullName = e, fileName = Path.GetFileName(e) })
                        .OrderByDescending(e => e.fileName).Select(e => e.fileName).ToList();
                    FirmwareFiles = firmwareFiles;
                }
                else
                {
                    FirmwareFiles = new List<string>();
                }

                SelectedFirmwareFile = FirmwareFiles.FirstOrDefault();

                // Scan for lut's on USB and SD
                InitLuts();

                // Firmware-only mode requires both external power in operating range and a faulted
                // state that asks for a firmware upgrade.
                HideNonFirmwareTabs =
                    Environment.ScannerState.HasFlag(ScanControlState.ExternalPowerInOperatingRange)
                    && ScanControl.GetDetailedFaultedState() == DetailedFaultedState.NeedsFirmwareUpgrade;
            }
            catch (Exception)
            {
                // On any scan failure, the lookup-table arrays are made non-null so the OnCan
                // checks, which call Any() on them, still work. The other lists may be left unset.
                if (SsdLookupTables == null)
                    SsdLookupTables = new FileInfo[0];
                if (UsbLookupTables == null)
                    UsbLookupTables = new FileInfo[0];
            }
        }

        public bool HideNonFirmwareTabs { get; private set; }

        #region Language file transfer

        public List<string> LanguageFiles { get; private set; }
        public string SelectedLanguageFile { get; set; }

        /// <summary>
        /// The selected name comes from the scanned list, so null only occurs when no .lng file was
        /// found.
        /// </summary>
        public bool OnCanUploadLanguageFile()
        {
            return SelectedLanguageFile != null;
        }

        /// <summary>
        /// Copies the selected .lng file from USB into the language folder. It refuses files named
        /// English in any letter case and asks before replacing an existing file. After copying, it
        /// offers to activate the language, which reloads the string table and returns to the main
        /// menu.
        /// </summary>
        public void OnUploadLanguageFile()
        {
            if (!OnCanUploadLanguageFile())
                return;

            string sourceFileName = Path.Combine(Environment.UsbSystemFolder, SelectedLanguageFile);
            string targetFileName = Path.Combine(Environment.LanguageFolder, SelectedLanguageFile);

            if (!File.Exists(sourceFileName))
                return;

            // Get the language year month
            var languageYearMonth = File.ReadLines(sourceFileName).FirstOrDefault();
            string resourceLanguageFile = StringTable.GetStringTableFile(languageYearMonth);

            // A message box contianer for OK-Cancel operation after receiving the Yes button pressed
            Action okButtonAction = () =>
            {
                // Write the file - replace if a file exists
                try
                {
                    // Deleting the existing string-table file for this identifier removes the old
                    // resource before the new file is written.
                    if (File.Exists(resourceLanguageFile))
                    {
                        File.Delete(resourceLanguageFile);
                    }

                    File.Copy(sourceFileName, targetFileName, true);

                    // Ask if we should use the selected language
                    if (languageYearMonth != null)
                        MessageBoxYesNo("Confirmation", string.Format(StringTable.Translate("Do you want to activate the language: {0}"), languageYearMonth),
                            () =>                                {
                                // Initialize the string table with the changed language
                                StringTable.Init(Environment.LanguageFolder);

                                // Save configuration
                                Configuration.CurrentCulture = languageYearMonth;
                                Context.SaveConfiguration();

                                // Also set it as current language
                                StringTable.CurrentCulture = languageYearMonth;

                                // Clearing and rebuilding the panel stack makes every screen
                                // reopen with the newly activated language.
                                PanelStack.Clear();
                                PanelStack.Push(MainMenuBaseVM.Create(Context));
                            },
                            () =>
                            {
                                // Initialize the string table with the new language
                                StringTable.Init(Environment.LanguageFolder);
                            });
                }
                catch (Exception ex)
                {
                    MessageBoxOk("Error", "Upload language file failed ({0})", MessageBoxImage.Error, null, ex.Message);
                }
            };

            // If we are trying to copy the English language abort
            if (Path.GetFileNameWithoutExtension(targetFileName).ToLower() == "english")
            {
                MessageBoxOk("Information", StringTable.Translate("The standard language English cannot be transferred!"), MessageBoxImage.Information);
                return;
            }

            // The string-table file for the same identifier is checked before the target name. A
            // file with a different name but the same language therefore also triggers the replace
            // prompt.
            if (File.Exists(resourceLanguageFile))
            {
                string resourceFile = Path.GetFileName(resourceLanguageFile);
                MessageBoxYesNo("Confirmation", "Language file {0} already exists!\n\nDo you wish to replace it?", okButtonAction, null, resourceFile);
                return;
            }

            // Check for existing file of the same name
            if (File.Exists(targetFileName))
            {
                MessageBoxYesNo("Confirmation", "Language file {0} already exists!\n\nDo you wish to replace it?", okButtonAction, null, SelectedLanguageFile);
                return;
            }

            // No file with the same name exists and the filename is correct
            okButtonAction();
        }

        #endregion

        #region Firmware Upgrade

        public List<string> FirmwareFiles { get; private set; }
        public string SelectedFirmwareFile { get; set; }

        public bool OnCanUploadFirmwareFile()
        {
            return (SelectedFirmwareFile != null);
        }

        /// <summary>
        /// Stores the full firmware path in a field, because the chained confirmation callbacks
        /// take no parameters. The upgrade starts only after two Yes answers: this prompt, then the
        /// power warning in OnCanUpgrade.
        /// </summary>
        public void OnUploadFirmwareFile()
        {
            if (!OnCanUploadFirmwareFile())
                return;
            _languageFileFullName = Path.Combine(Environment.UsbFirmwareFolder, SelectedFirmwareFile);
            MessageBoxYesNo("Confirmation", "Are you sure you want to upgrade?", OnCanUpgrade);
        }

        private void OnCanUpgrade()
        {
            MessageBoxYesNo("Confirmation", "Please ensure sufficient battery power or provide AC power supply for firmware upgrade. Do not interrupt power supply during upgrade. Do you want to start the upgrade now?", HandleOnCanUpgrade);
        }

        /// <summary>
        /// Hands the stored path to WaitForFileTransferedVM, which is pushed as the next panel.
        /// </summary>
        private void HandleOnCanUpgrade()
        {
            var targetModel = new WaitForFileTransferedVM(Context, "Uploading firmware file.",_languageFileFullName);
            PanelStack.Push(targetModel);
        }

        #endregion

        #region Intensity Map file transfer & activate

        public List<string> ImapFiles { get; private set; }
        public string SelectedImapFile { get; set; }

        public bool OnCanTransferIntensityMapFile()
        {
            // An empty string is rejected here as well as null.
            return !String.IsNullOrEmpty(SelectedImapFile);
        }

        /// <summary>
        /// Copies the selected .imap file from USB into the intensity-map folder. It refuses files
        /// named default in any letter case and asks before replacing an existing target.
        /// </summary>
        public void OnTransferIntensityMapFile()
        {
            if (!OnCanTransferIntensityMapFile())
                return;

            string sourceFileName = Path.Combine(Environment.UsbSystemFolder, SelectedImapFile);
            string targetFileName = Path.Combine(Environment.IntensityMapFolder, SelectedImapFile);

            if (!File.Exists(sourceFileName))
                return;

            if (Path.GetFileNameWithoutExtension(targetFileName).ToLower() == "default")
            {
                MessageBoxOk("Information", StringTable.Translate("The default intensity map cannot be transfered!"), MessageBoxImage.Information);
                return;
            }

            if (File.Exists(targetFileName))
            {
                MessageBoxYesNo("Confirmation", "Instensity Map file {0} already exists!\n\nDo you wish to replace it?", TransferIntensityMaps, null, SelectedImapFile);
                return;
            }

            TransferIntensityMaps();
        }

        /// <summary>
        /// Recomputes both paths from the current selection, because it also runs later as a
        /// confirmation callback. After copying, it re-initialises the intensity-map manager so the
        /// new file is loaded. Then it reads the map's internal name from the copied file and
        /// offers to make that the configured map. If the name is empty, nothing is offered. Any
        /// exception is shown as an error box.
        /// </summary>
        private void TransferIntensityMaps()
        {
            try
            {
                string sourceFileName = Path.Combine(Environment.UsbSystemFolder, SelectedImapFile);
                string targetFileName = Path.Combine(Environment.IntensityMapFolder, SelectedImapFile);

                File.Copy(sourceFileName, targetFileName, true);

                Context.IntensityMapManager.Init(Environment.ScannerType, Environment.IntensityMapFolder);

                // Activate this IMAP
                string newIntensityMapName = NamedIntensityMap.ReadFromFile(targetFileName).Name;

                if (String.IsNullOrEmpty(newIntensityMapName))
                    return;

                // Ask if we should use the selected Intensity Map
                MessageBoxYesNo("Confirmation", String.Format(StringTable.Translate("Do you want to activate the intensity map: {0}"), newIntensityMapName),
                                () =>
                                {
                                    // Save configuration
                                    Configuration.CurrentIntensityMap = newIntensityMapName;
                                    Context.SaveConfiguration();
                                });
            }
            catch (Exception ex)
            {
                MessageBoxOk("Error", "Upload language file failed ({0})", MessageBoxImage.Error, null, ex.Message);
            }
        }

        #endregion

        #region Lut file transfer

        public FileInfo[] SsdLookupTables { get; private set; }
        public FileInfo[] UsbLookupTables { get; private set; }

        /// <summary>
        /// "ToUsb" copies internal tables to USB, so internal tables must exist. "ToSSD" copies in
        /// the other direction, so USB tables must exist. Any other parameter disables the command.
        /// </summary>
        public bool OnCanTransferLookupTables(string parameter)
        {
            switch (parameter)
            {
                case "ToUsb":
                    return SsdLookupTables.Any();

                case "ToSSD":
                    return UsbLookupTables.Any();

                default:
                    return false;
            }
        }

        /// <summary>
        /// Runs a chain of checks before transferring: the USB drive is present, the destination is
        /// writable, serial numbers match, there is enough free space, and the user confirms any
        /// overwrite. Every early return sets CanRemoveExternalDrive back to true, so the drive is
        /// not left locked.
        /// </summary>
        public void OnTransferLookupTables(string parameter)
        {
            if (!OnCanTransferLookupTables(parameter))
                return;

            Environment.CanRemoveExternalDrive = false;

            var diskInfo = ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);

            // Both directions involve the USB drive, so its presence is checked whatever the
            // target is.
            if (!diskInfo.Available)
            {
                MessageBoxOk("Cannot transfer files.", "The USB drive was removed!", MessageBoxImage.Warning);
                Environment.CanRemoveExternalDrive = true;
                return;
            }

            // Only the exact string "ToUsb" selects USB. Any other parameter that passed the OnCan
            // check, which means "ToSSD", selects internal memory.
            var targetLut = parameter.Equals("ToUsb") ? StorageLocation.ExternalUsb : StorageLocation.InternalMemory;
            var toDiskInfo = ScanStore.GetDiskInfo(targetLut);

            if (!toDiskInfo.CanWrite)
            {
                MessageBoxOk("Cannot write to destination drive.", "The destination drive is write-protected!", MessageBoxImage.Warning);
                Environment.CanRemoveExternalDrive = true;
                return;
            }

            // Outside production mode, importing to internal memory is refused if any USB table
            // was built for a different serial number; see CheckLookupTable.
            if (targetLut == StorageLocation.InternalMemory && !Environment.SystemInfo.ProductionModeActive)
            {
                if (Environment.GetLookupTableFileInfos(StorageLocation.ExternalUsb).Any(e => CheckLookupTable(e)))
                {
                    MessageBoxOk("Warning", "Lookup tables are invalid", MessageBoxImage.Warning);
                    Environment.CanRemoveExternalDrive = true;
                    return;
                }
            }

            var luts = targetLut == StorageLocation.ExternalUsb ? SsdLookupTables : UsbLookupTables;

            // Free space is measured on the drive of the folder that belongs to the destination
            // location. The drive is found by matching the first character of its name to the
            // folder's root.
            var sourceFolder = targetLut == StorageLocation.ExternalUsb
                                   ? Environment.UsbLookupTablesFolder
                                   : Environment.LookupTablesFolder;

            // The total byte size of the tables is compared with the free space. For example,
            // 3145728 bytes needed against 1048576 free is shown as Required = 3 MB and Found = 1
            // MB.
            var fileSizes = luts.Sum(e => e.Length);

            string driveRoot = Path.GetPathRoot(sourceFolder);

            var drives = DriveInfo.GetDrives().Where(e => e.IsReady && (driveRoot != null && e.Name[0] == driveRoot[0])).ToArray();
            var freeSpaceOnDrive = drives[0].TotalFreeSpace;

            if (freeSpaceOnDrive < fileSizes)
            {
                MessageBoxOk("Warning",
                            "Not enough space on destination drive!" +
                            "\nRequired = {0} MB" +
                            "\nFound = {1} MB",
                            MessageBoxImage.Warning,
                            null,
                            Math.Round(fileSizes / 1048576.0, 3),
                            Math.Round(freeSpaceOnDrive / 1048576.0, 3));

                Environment.CanRemoveExternalDrive = true;
                return;
            }

            // Check if lut already exists at target
            var targetLuts = targetLut == StorageLocation.ExternalUsb ? UsbLookupTables : SsdLookupTables;

            // Files are matched by name only. If any name already exists at the destination, the
            // user chooses between overwriting and a plain transfer.
            if (luts.Any(e => targetLuts.Any(t => t.Name == e.Name)))
            {
                MessageBoxYesNo("Confirmation", "Lookup tables already exists.\nAre you sure you want to overwrite?",
                                () => { TransferLookupTables(targetLut, true); },
                                () => { if (luts.All(y => targetLuts.Any(t => t.Name == y.Name))) { Environment.CanRemoveExternalDrive = true; MessageBoxOk("Information", "All files already in the destination", MessageBoxImage.Information); } else { TransferLookupTables(targetLut); } });
                return;
            }

            TransferLookupTables(targetLut);
        }

        /// <summary>
        /// Deletion only applies to internal tables, so it is enabled only when at least one
        /// exists.
        /// </summary>
        public bool OnCanDelete()
        {
            return SsdLookupTables.Any();
        }

        public void OnDelete()
        {
            if (!OnCanDelete())
                return;

            Action okButtonAction = DeleteLuts;

            MessageBoxYesNo("Confirmation", "Do you really want to delete all the lookup tables?", okButtonAction);
        }

        #endregion

        /// <summary>
        /// Rescans both locations. It is called after deletion and after a transfer panel closes,
        /// so the OnCan checks see current contents.
        /// </summary>
        private void InitLuts()
        {
            SsdLookupTables = Environment.GetLookupTableFileInfos(StorageLocation.InternalMemory);
            UsbLookupTables = Environment.GetLookupTableFileInfos(StorageLocation.ExternalUsb);
        }

        /// <summary>
        /// Returns true when the table is unusable, meaning its embedded serial number differs from
        /// this device's serial number. The mismatch is traced as a warning before returning.
        /// </summary>
        private bool CheckLookupTable(FileInfo lutFileInfo)
        {
            var serialNumber = PiCiLookupTableDecoder.GetSerialNumber(lutFileInfo.FullName);
            if (serialNumber != Environment.SystemInfo.SerialNr)
            {
                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Lookup table {0} created for {1} - abort", lutFileInfo.FullName, serialNumber);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each path is built from the file name inside LookupTablesFolder, so only internal copies
        /// are removed. Files that have already gone are skipped.
        /// </summary>
        private void DeleteLuts()
        {
            foreach (var lut in SsdLookupTables)
            {
                // We need to delete the lut in the LUT-folder
                // never delete it on a external drive.

                string targetFileName = Path.Combine(Environment.LookupTablesFolder, lut.Name);

                if (File.Exists(targetFileName))
                    File.Delete(targetFileName);
            }

            InitLuts();
        }

        /// <summary>
        /// The close callback re-enables drive removal and rescans the tables once the transfer
        /// panel is popped. The transfer is started only after the panel is on the stack.
        /// </summary>
        private void TransferLookupTables(StorageLocation targetLut, bool overwrite = false)
        {
            var targetModel = new TransferLookupTablesVM(Context, targetLut, overwrite);
            PanelStack.Push(targetModel, () =>
            {
                Environment.CanRemoveExternalDrive = true;
                InitLuts();
            });

            targetModel.OnTransferFiles();
        }
    }
}

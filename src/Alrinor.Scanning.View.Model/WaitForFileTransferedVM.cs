/*
 * Uploads a firmware file to the scanner on a background task, reports progress through bindable
 * properties, then validates the package and starts the update. On the scanner itself the file is
 * uploaded from the USB stick by name; elsewhere the local file is streamed and each stream
 * position updates Value. After a successful transfer the package is checked against
 * feature-dependent minimum versions, the user is asked to remove any removable drive, and
 * UpdateScanner is called. A failed transfer shows an error and returns to the main menu, while
 * failed validation or update pops this panel.
 */
using System;
using System.IO;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    public class WaitForFileTransferedVM : ViewModelBase
    {
        /// <summary>
        /// Full path of the firmware file; only its file name is passed to the scanner for the USB
        /// upload, the package upload and the update call.
        /// </summary>
        readonly string _path;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WaitForFileTransferedVM(IViewContext context, string title, string firmwareFilePath)
            : base(context)
        {
            _path = firmwareFilePath;
            _currentValue = 0;
            // End starts at 1; on the USB path it is never changed, so progress goes from 0
            // straight to 100 when OnCompleted sets Value to End.
            _end = 1;
            var task = new Task(Run);
            // Both continuations are attached before Start; which one runs depends on whether Run
            // threw or finished normally.
            task.ContinueWith(OnFault, TaskContinuationOptions.OnlyOnFaulted);
            task.ContinueWith(OnCompleted, TaskContinuationOptions.OnlyOnRanToCompletion);
            task.Start();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void Run()
        {
            Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
            // Chooses between uploading from the USB stick on the scanner and streaming the local
            // file with progress.
            if (Environment.RunsOnScanner)
                ScanControl.UploadFileFromUSBStick(System.IO.Path.GetFileName(_path));
            else
                LocalUploadFile();
            
            Tracer.TraceInformation(DebugHelper.GetMemUsageInfo());
            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnCompleted(Task t)
        {
            Tracer.TraceInformation("Transfer firmware file Completed");
            
            // Forces the progress to 100%, which is the only progress update on the USB path.
            Value = End;

            // Only a package that passes every version check goes on to the drive-removal prompt
            // and the upgrade.
            if (ResumeFromFirmwareNotRunning(_path))
            {
                UpdateFirmwareWarning();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        bool ResumeFromFirmwareNotRunning(string path)
        {
       
            // Item1 tells whether the package is valid and Item2 carries its firmware version; an
            // invalid package stops here before any version is compared.
            var v = ScanControl.CheckFirmwarePackage(path);
            System.Boolean checkOk = v.Item1;
            System.Version providedFirmwareVersion = v.Item2;

            if (!checkOk)
            {
                MessageBoxOk("Error",
                                             "The selected firmware file is corrupt or invalid.",
                             MessageBoxImage.Error,
                             () => PanelStack.Pop());
                return false;
            }

            var isDowngrade = false;
            var spt = FeatureTableHelper.GetScannerType(ScanControl.GetSystemInfo().InstrumentType);
            var ft = FeatureTableHelper.Get(spt);

            // A ring-board version failure shows its own message and returns at once, before the
            // shared downgrade checks.
            if (ScanControl.GetFeatures().HasEpcRingBoard)
            {
                if (providedFirmwareVersion < ft.MinVersionForEpcRingBoard)
                {
                    MessageBoxOk("Error",
                                 "Firmware downgrade not possible. At least firmware v2.91 is required due to new ringboard sensor.",
                                 MessageBoxImage.Error,
                                 () => PanelStack.Pop());
                    return false;
                }
            }


            // The checks from here on only set isDowngrade, so any number of failing minimums
            // produce one common message. Example: a package that is below MinVersion but meets
            // every feature-specific minimum is still rejected.
            if (providedFirmwareVersion < ft.MinVersion)
            {
                isDowngrade = true;
            }

            if (ScanControl.GetFeatures().HasCameraFilterV2)
            {
                if (providedFirmwareVersion < ft.MinVersionForCameraFilterV2)
                {
                    isDowngrade = true;
                }
            }

            if (ScanControl.GetFeatures().HasCameraBoardNewAdvOrSdram)
            {
                if (providedFirmwareVersion < ft.MinVersionForCameraNewAdv)
                {
                    isDowngrade = true;
                }
            }
            if (!ScanControl.GetFeatures().HasWirelessConnections)
            {
                if (providedFirmwareVersion < ft.MinVersionForHasWirelessConnections)
                {
                    isDowngrade = true;
                }
            }

            if (ScanControl.GetFeatures().HasMetalCoatedPrism)
            {
                if (providedFirmwareVersion < ft.MinVersionForMetalCoatedPrism)
                {
                    isDowngrade = true;
                }
            }

            if (isDowngrade)
            {
                MessageBoxOk("Error",
                            "The firmware file is too old, cannot downgrade.",
                            MessageBoxImage.Error,
                            () => PanelStack.Pop());
                return false;
            }
            
        
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnFault(Task t)
        {
            Tracer.TraceFaultedTask(t, "Transfer firmware file faulted");
            // The failure text depends on whether the application runs on the scanner or on a
            // separate machine.
            var mssg=Environment.RunsOnScanner?
                        "Transfer of the firmware file failed. Please remove the USB drive and try again.":
                        "Transfer of the firmware file failed. Please check connection to the scanner and try again.";
            // After the user confirms, BackToMainMenu runs instead of popping back to the previous
            // panel.
            MessageBoxOk("Error",
                         mssg,
                         MessageBoxImage.Error,
                         BackToMainMenu);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void LocalUploadFile()
        {
            // Both streams are disposed when the block ends, after UploadFirmwareFile has
            // returned.
            using (var stream = new FileStream(_path, FileMode.Open, FileAccess.Read))
            using (var byteStream = new ByteStream(stream))
            {
                // Position events at 0 are skipped; every other position is copied into Value,
                // which also raises RelativeProgress.
                byteStream.ChangeOccurred += (s, e) =>
                {
                    if (e.CurrentPosition == 0)
                        return;
                    Value = e.CurrentPosition;
                };

                var upfObj = new UploadFirmwareObject
                                 {
                                     FileName = System.IO.Path.GetFileName(_path),
                                     Length = stream.Length,
                                     FileByteStream = byteStream
                                 };

                // End is set to the file length before the upload, so progress has a real
                // denominator: 250 of 1000 bytes gives 100*250/1000 = 25.
                End = upfObj.Length;

                DebugHelper.GcAll(100);
                ScanControl.UploadFirmwareFile(upfObj);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ChechDoAutoUpgrade()
        {
            // Only the file name is passed, so this expects the package uploaded earlier. A false
            // result is shown with the maintenance-contract message; in both cases the panel is
            // popped after OK.
            var updSucceded = ScanControl.UpdateScanner(System.IO.Path.GetFileName(_path));
            if (updSucceded)
            {
                MessageBoxOk("Confirmation",
                             "Please wait. Update will start immediately.",
                             MessageBoxImage.Information,
                             () => PanelStack.Pop());
            }
            else
            {
                MessageBoxOk("Error",
                        "The expiry date of the maintenance contract on this instrument means that this firmware cannot be loaded onto this instrument.\nContact your local Alrinor dealer to upgrade the maintenance contract.",
                        MessageBoxImage.Error,
                        () => PanelStack.Pop());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void UpdateFirmwareWarning()
        {
           
            var isUsbStickConn = false;

            try
            {
                // Queries WMI for every disk drive; the first whose MediaType starts with either
                // text, ignoring case, counts as a connected removable drive and ends the loop.
                using (var search = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
                using (var disks = search.Get())
                {
                    foreach (ManagementObject disk in disks)
                    {
                        using (disk)
                        {
                            // A drive without a MediaType value makes ToString throw, which lands
                            // in the catch below.
                            var sType = disk["MediaType"].ToString();

                            if (sType.StartsWith("Removable Media", StringComparison.InvariantCultureIgnoreCase)
                            ||  sType.StartsWith("External hard disk media", StringComparison.InvariantCultureIgnoreCase))
                            {
                                isUsbStickConn = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                // If the drives cannot be queried, the removal prompt is skipped and the upgrade
                // starts directly.
                ChechDoAutoUpgrade();
                return;
            }

            if (isUsbStickConn)
            {
                // Passing this method as the OK callback repeats the drive check after each
                // confirmation, so the upgrade starts only once no removable drive is found.
                MessageBoxOk("Information",
                             "Please remove the USB drive.",
                             MessageBoxImage.Information,
                             UpdateFirmwareWarning);
            }
            else
            {
                ChechDoAutoUpgrade();
            }
        }

        #region Properties

        string _taskProgress;
        /// <summary>
        /// Gets or sets the task progress.
        /// </summary>
        /// <value>The task progress.</value>
        public string TaskProgress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _taskProgress;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_taskProgress != value)
                {
                    _taskProgress = value;
                    OnPropertyChanged("TaskProgress");
                }
            }
        }

        TimeSpan? _estimatedTimeLeft;
        /// <summary>
        /// Gets or sets the estimated time left.
        /// </summary>
        /// <value>The estimated time left.</value>
        public TimeSpan? EstimatedTimeLeft
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _estimatedTimeLeft;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_estimatedTimeLeft != value)
                {
                    _estimatedTimeLeft = value;
                    OnPropertyChanged("EstimatedTimeLeft");
                }
            }
        }

        /// <summary>
        /// Gets the relative progress in percentage.
        /// </summary>
        /// <value>The relative progress.</value>
        public int RelativeProgress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Avoids dividing by zero. Value and End are longs, so 100*Value is computed in
                // long arithmetic before the result is truncated to int.
                if (End == 0)
                    return 0;

                return (int)(100*Value/End);
            }
        }

        long _end;
        /// <summary>
        /// Gets or sets the end.
        /// </summary>
        /// <value>The end.</value>
        public long End
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _end;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_end != value)
                {
                    _end = value;
                    OnPropertyChanged("End");
                }
            }
        }

        long _currentValue;
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public long Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _currentValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // RelativeProgress is raised here because it depends on Value; End's setter does
                // not raise it, so bindings see a new End only with the next Value change.
                if (_currentValue != value)
                {
                    _currentValue = value;
                    OnPropertyChanged("Value");
                    OnPropertyChanged("RelativeProgress");
                }
            }
        }

        #endregion
    }
}

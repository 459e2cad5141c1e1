/*
 * Menu view model whose commands push transfer panels onto PanelStack. The project, system-file
 * and lookup-table commands push their views directly, and both the system-file and lookup-table
 * commands push TransferSystemFilesVM. The log command first blocks removal of the external drive
 * and checks the destination on the scanner. It then pushes TransferLogVM with a callback that
 * re-allows removal, and starts its transfer at once. A failed check re-allows removal
 * immediately.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;

    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;

    public class TransferMenuVM : ViewModelBase
    {
        public TransferMenuVM(IViewContext context)
            : base(context)
        {
        }

        public void OnTransferProject()
        {
            if (!this.OnCanTransferProject())
            {
                return;
            }

            var vm = new TransferProjectVM(this.Context);
            this.PanelStack.Push(vm, null);
        }

        public bool OnCanTransferProject()
        {
            return true;
        }

        public void OnTransferSystemFiles()
        {
            this.PanelStack.Push(new TransferSystemFilesVM(this.Context), null);
        }

        public bool OnCanTransferSystemFiles()
        {
            return true;
        }

        public void OnTransferLookupTables()
        {
            this.PanelStack.Push(new TransferSystemFilesVM(this.Context), null);
        }

        public bool OnCanTransferLookupTables()
        {
            return true;
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "instance method needed by WPF binding")]
        public bool OnCanTransferLogs()
        {
            // Logs can be transferred only while Environment reports USB as available.
            return Environment.UsbAvailable;
        }

        public void OnTransferLogs()
        {
            // Cleared before the destination check so the drive stays mounted through both the
            // check and the transfer.
            Environment.CanRemoveExternalDrive = false;
            if (this.CheckLogsDestination())
            {
                var vm = new TransferLogVM(this.Context);
                // The callback passed with the panel sets CanRemoveExternalDrive back to true.
                this.PanelStack.Push(vm, () => Environment.CanRemoveExternalDrive = true);
                vm.OnTransferFiles();
            }
            else
            {
                Environment.CanRemoveExternalDrive = true;
            }
        }

        private bool CheckLogsDestination()
        {
            // Off the scanner, the destination is not checked at all.
            if (!Environment.RunsOnScanner)
            {
                return true;
            }
            DiskInfo diskInfo = this.ScanStore.GetDiskInfo(StorageLocation.ExternalUsb);
            if (!diskInfo.CanWrite)
            {
                this.MessageBoxOk("Cannot write to destination drive.", "The destination drive is write-protected!", MessageBoxImage.Warning);
                return false;
            }

            double totalFileSize = 0;
            // Sums the sizes of every log file ScanControl reports, giving the space required in
            // bytes.
            foreach (LogFileInfo logFileInfos in this.ScanControl.GetLogFileInfos())
            {
                totalFileSize += logFileInfos.FileSize;
            }

            // The log folder is created before the space comparison, so it exists even when the
            // check then fails.
            Directory.CreateDirectory(Environment.UsbLogFolder);

            // Compares bytes, while the message shows megabytes: 5,242,880 bytes divided by
            // 1048576 gives 5 MB, rounded to three decimals.
            if (diskInfo.BytesFree < totalFileSize)
            {
                this.MessageBoxOk(
                    "Warning",
                    "Not enough space on destination drive!\nRequired = {0} MB\nFound = {1} MB",
                    MessageBoxImage.Warning,
                    null,
                    Math.Round(totalFileSize / 1048576.0, 3),
                    Math.Round(diskInfo.BytesFree / 1048576.0, 3));
                return false;
            }

            return true;
        }
    }
}

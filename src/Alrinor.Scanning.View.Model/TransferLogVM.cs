/*
 * Copies the controller's log files to the USB log folder and reports progress through TotalBytes,
 * TransferredBytes and Status. A file already present with the same size is skipped, and so is one
 * larger than the drive's free space; both are still counted as transferred. CancelTransfer is
 * checked before each file. Any exception resets progress and shows its message as the status. In
 * every case Finished is set and the panel is popped after a one-second pause.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.View;

namespace Alrinor.Scanning.View.Model
{
    public class TransferLogVM : FileTransferVMBase
    {

        #region Constructor

        public TransferLogVM(IViewContext context)
            : base(context)
        { }

        #endregion

        #region Protected Methods

        protected override void InternalTransferFiles()
        {
            //check usb for space
            //get files and size
            //if exists, test size, otherwise write
            try
            {
                // The total is summed first so that progress has a denominator before any bytes
                // are copied.
                TotalBytes = 0;
                foreach (var item in ScanControl.GetLogFileInfos())
                {
                    TotalBytes += item.FileSize;
                }
                TransferredBytes = 0d;

                Tracer.TraceEvent(TraceEventType.Information, 0, "Transfer Logfiles started.");

                Directory.CreateDirectory(Environment.UsbLogFolder);

                foreach (var item in ScanControl.GetLogFileInfos())
                {
                    if (CancelTransfer)
                    {
                        Status = StringTable.Translate("Transfer of log files aborted.");
                        break;
                    }
                    var path = Path.Combine(Environment.UsbLogFolder, item.FileName);
                    var info = new FileInfo(path);
                    // An existing file with a different size is not skipped; FileMode.Create below
                    // overwrites it.
                    if (info.Exists && item.FileSize == info.Length)
                    {
                        Status = string.Format(StringTable.Translate("File {0} already exists!"), item.FileName);
                        lock (this)
                        {
                            TransferredBytes += item.FileSize;
                        }
                        continue;
                    }
                    string pathRoot = Path.GetPathRoot(path);
                    // Matches the drive by the first character of its name against the path root.
                    // If no ready drive matches, indexing the empty array throws, and the outer
                    // catch handles it.
                    DriveInfo usbDrive = DriveInfo.GetDrives().Where(e => e.IsReady && e.Name[0] == pathRoot[0]).ToArray()[0];
                    if (usbDrive.TotalFreeSpace < item.FileSize)
                    {
                        Status = string.Format(StringTable.Translate("USB drive has less than {0}B free disc space left."), item.FileSize);
                        lock (this)
                        {
                            TransferredBytes += item.FileSize;
                        }
                        Thread.Sleep(3000);
                        continue;
                    }
                    Status = StringTable.Translate("Copying files");
                    using (var output = ScanControl.GetLogStream(item))
                    {
                        long readAmount = item.FileSize;
                        using (var fs = new FileStream(path, FileMode.Create))
                        {
                            // 10 << 20 is 10,485,760 bytes. The buffer is capped at the file size,
                            // so a 2 MB file uses a 2 MB buffer.
                            const long cacheSize = 10 << 20; // 10 MB
                            long size = Math.Min(cacheSize, readAmount);
                            var data = new byte[size];
                            // Starting at int.MaxValue makes the loop run at least once. The loop
                            // ends when Read returns 0.
                            var lastRead = int.MaxValue;
                            while (lastRead > 0)
                            {
                                lastRead = output.Read(data, 0, (int)size);
                                fs.Write(data, 0, lastRead);
                                TransferredBytes += lastRead;
                            }
                            output.Close();
                        }
                    }
                }
                // Cancellation is only seen between files, so a file already being copied is
                // finished first.
                if (!CancelTransfer)
                {
                    Status = StringTable.Translate("Transfer completed!");
                    Tracer.TraceEvent(TraceEventType.Information, 0, "Transfer Logfiles finished.");
                }
                else
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "Transfer cancelled by user.");
                }
            }
            catch (Exception ex)
            {
                TransferredBytes = 0d;
                Status = ex.Message;
                Tracer.TraceException(ex);
            }
            Finished = true;
            Thread.Sleep(1000);
            PanelStack.Pop();
        }
        #endregion
    }
}

/*
 * Copies lookup table files between internal memory and a USB drive, in the direction set by the
 * target location, on the background task started by the base class. It first adds up the sizes of
 * all source files for TotalBytes, then copies file by file in chunks, adding to TransferredBytes
 * for progress. A file that already exists (unless overwrite is set) or does not fit on its drive
 * is skipped but still counted. Cancellation is checked before each file. Whether the transfer
 * ends normally, is cancelled or fails, it sets Finished, waits one second and pops its panel.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class TransferLookupTablesVM : FileTransferVMBase
    {
        private readonly bool overwrite;
        private readonly string target;
        private readonly StorageLocation sourceLocation;

        public TransferLookupTablesVM(IViewContext context, StorageLocation targetLocation, bool overwrite)
            : base(context)
        {
            this.overwrite = overwrite;
            // The target folder is chosen from the target location, and the source is always the
            // other location; any other value throws.
            switch (targetLocation)
            {
                case StorageLocation.InternalMemory:
                    target = Environment.LookupTablesFolder;
                    sourceLocation = StorageLocation.ExternalUsb;
                    break;
                case StorageLocation.ExternalUsb:
                    target = Environment.UsbLookupTablesFolder;
                    sourceLocation = StorageLocation.InternalMemory;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("targetLocation", targetLocation, null);
            }
        }

        protected override void InternalTransferFiles()
        {
            try
            {
                // Resetting the total and then adding each file's size gives RelativeProgress its
                // denominator before any bytes are counted.
                TotalBytes = 0;

                var files = Environment.GetLookupTableFileInfos(sourceLocation);

                foreach (var info in files)
                {
                    TotalBytes += info.Length;
                }

                TransferredBytes = 0;

                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Transfer Lookup Tables started.");

                Directory.CreateDirectory(target);

                foreach (var fileInfo in files)
                {
                    // Cancellation is only checked between files, so a file already being copied
                    // is finished first.
                    if (CancelTransfer)
                    {
                        Status = StringTable.Translate("Transfer of Lookup Tables aborted.");
                        break;
                    }
                    var destinationFileInfo = new FileInfo(Path.Combine(target, fileInfo.Name));

                    // A skipped file's length is still added to the progress, so the bar can still
                    // reach 100%.
                    if (destinationFileInfo.Exists && !overwrite)
                    {
                        Status = string.Format(StringTable.Translate("File {0} already exists!"), destinationFileInfo.Name);
                        lock (this)
                        {
                            TransferredBytes += fileInfo.Length;
                        }
                        continue;
                    }

                    var rootHitModifier = Path.GetPathRoot(destinationFileInfo.FullName);

                    // The drive is found by comparing the first character of its name with that of
                    // the destination root, for example "D:\" against "D:\". If no ready drive
                    // matches, indexing the empty array throws and the catch below handles it.
                    var drive = DriveInfo.GetDrives().Where(e => e.IsReady && e.Name[0] == rootHitModifier[0]).ToArray()[0];
                    
                    // When the file does not fit, it is counted as done, the message is shown, and
                    // the thread waits three seconds so the status can be read.
                    if (drive.TotalFreeSpace < fileInfo.Length)
                    {
                        Status = string.Format(StringTable.Translate("USB drive has less than {0}B free disc space left."), fileInfo.Length);
                        lock (this)
                        {
                            TransferredBytes += fileInfo.Length;
                        }
                        Thread.Sleep(3000);                        
                    }
                    else
                    {
                        Status = StringTable.Translate("Copying files");
                        using (var destinationFileStream = new FileStream(destinationFileInfo.FullName, FileMode.Create))
                        using (var sourceFileStream = File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
                        {
                            var fileLengthInBytes = fileInfo.Length;
                            const int ChunkSizeInBytes = 10 * 1024 * 1024; // 10 MB

                            // The buffer is the smaller of 10 MB and the file length: a 25 MB file
                            // is read in blocks of 10, 10 and 5 MB, and then a read of 0 ends the
                            // loop.
                            var bufferSize = (int)Math.Min(ChunkSizeInBytes, fileLengthInBytes);
                            var buffer = new byte[bufferSize];
                            // Starts above zero so the loop runs at least once; it ends when Read
                            // returns 0.
                            var currentBlockSize = int.MaxValue;

                            while (currentBlockSize > 0)
                            {
                                currentBlockSize = sourceFileStream.Read(buffer, 0, bufferSize);
                                destinationFileStream.Write(buffer, 0, currentBlockSize);
                                TransferredBytes += currentBlockSize;
                            }
                            sourceFileStream.Close();
                        }
                    }
                }
                if (!CancelTransfer)
                {
                    Status = StringTable.Translate("Transfer completed!");
                    Tracer.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Transfer Lookup Tables finished.");
                }
                else 
                {
                    Tracer.TraceEvent(System.Diagnostics.TraceEventType.Information, 0, "Transfer cancelled by user.");
                }
            }
            catch (Exception exception)
            {
                // On any exception, progress is reset to zero and the exception message becomes
                // the status.
                TransferredBytes = 0;
                Status = exception.Message;
                Tracer.TraceException(exception);
            }

            // Reached after success, cancellation or an exception. Setting Finished disables
            // cancelling, and the one-second pause keeps the final status visible before the panel
            // is popped.
            Finished = true;
            Thread.Sleep(1000);
            PanelStack.Pop();
        }
    }
}

/*
 * Base class for view models that run a file transfer on a background task and report progress to
 * the view. A subclass puts the copy logic in InternalTransferFiles, and OnTransferFiles starts
 * it. While it runs, the subclass sets TotalBytes, TransferredBytes and Status, polls
 * CancelTransfer, and sets Finished at the end. Progress properties raise change notifications for
 * themselves and for the values derived from them, so a view bound to RelativeProgress or
 * TransferredBytesInMB updates whenever TransferredBytes changes. OnCancel only sets the
 * CancelTransfer flag, and OnCanCancel enables cancelling until Finished is true.
 */
using System;
using System.Threading.Tasks;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public abstract class FileTransferVMBase : ViewModelBase
    {
        /// <summary>
        /// Bytes per megabyte (1,048,576), used to convert byte counts to MB.
        /// </summary>
        private const double BytesInMB = 1024 * 1024;

        private bool finished;
        public bool Finished
        {
            get
            {
                return finished;
            }
            set
            {
                // Raises a notification only on a real change, so setting the same value again
                // does not refresh bindings.
                if (finished != value)
                {
                    finished = value;
                    OnPropertyChanged("Finished");
                }
            }
        }

        private string status = "";
        public string Status
        {
            get
            {
                return status;
            }
            set
            {
                if (status != value)
                {
                    status = value;
                    OnPropertyChanged("Status");
                }
                status = value;
            }
        }

        private bool cancelTransfer;
        public bool CancelTransfer
        {
            get
            {
                return cancelTransfer;
            }
            set
            {
                if (cancelTransfer != value)
                {
                    cancelTransfer = value;
                    OnPropertyChanged("CancelTransfer");
                }
            }
        }

        private double totalBytes;
        public double TotalBytes
        {
            get { return totalBytes; }
            set
            {
                // Doubles are compared with a tolerance of 0.1, so a change smaller than that
                // neither updates the field nor raises a notification.
                if (Math.Abs(totalBytes - value) > 0.1)
                {
                    totalBytes = value;
                    OnPropertyChanged("TotalBytes");
                }
            }
        }


        private double transferredBytes;
        public double TransferredBytes
        {
            get { return transferredBytes; }
            set
            {
                if (Math.Abs(transferredBytes - value) > 0.1)
                {
                    transferredBytes = value;
                    OnPropertyChanged("TransferredBytes");
                    // RelativeProgress and TransferredBytesInMB are computed from this field, so
                    // they are notified here as well.
                    OnPropertyChanged("RelativeProgress");
                    OnPropertyChanged("TransferredBytesInMB");
                }
            }
        }

       public double TransferredBytesInMB
        {
            // Rounds to three decimals, for example 1,572,864 bytes gives 1.5.
            get { return Math.Round(transferredBytes / BytesInMB, 3); }
            set { transferredBytes = value * BytesInMB; }
        }

        public int RelativeProgress
        {
            get
            {
                // A total near zero returns 0, which avoids dividing by zero before the total is
                // known; otherwise 250 of 1000 bytes gives 25, and the int cast truncates
                // fractions.
                if (Math.Abs(TotalBytes) < 0.1) return 0;
                lock (this)
                {
                    var value = 100 * TransferredBytes / TotalBytes;
                    return (int)value;
                }
            }
        }

        protected FileTransferVMBase(IViewContext context)
            : base(context)
        {
        }

        public virtual void OnTransferFiles()
        {
            // Runs the transfer on a thread-pool task so the caller returns at once; the
            // continuation only runs if the task faults, and it traces the exception.
            Task
                .Factory
                .StartNew(InternalTransferFiles)
                    .ContinueWith(t => Tracer.TraceFaultedTask(t, "Transfer Log faulted"), TaskContinuationOptions.OnlyOnFaulted);            
        }

        /// <summary>
        /// Runs on the background task started by OnTransferFiles, not on the caller's thread.
        /// </summary>
        protected abstract void InternalTransferFiles();

        public void OnCancel()
        {
            // Cancelling is cooperative: this sets the flag only, and the transfer stops only
            // where the subclass checks it.
            CancelTransfer = true;
        }

        public bool OnCanCancel()
        {
            return !Finished;
        }
    }
}

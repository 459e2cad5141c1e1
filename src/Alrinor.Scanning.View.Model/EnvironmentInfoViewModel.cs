namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Mathematics;
    using Alrinor.Scanning.View.Infrastructure;
    using Point = System.Windows.Point;

    /// <summary>
    /// This is the viewmodel class for the environment listing
    /// </summary>
    public class EnvironmentInfoViewModel : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// True during panning mode
        /// </summary>
        private bool isPanning;

        /// <summary>
        /// Start date and time of the activity
        /// </summary>
        private DateTime? fromTimeDateTime;

        /// <summary>
        /// Boot date and time of the device
        /// </summary>
        private DateTime? bootTimeDateTime;

        /// <summary>
        /// Start time of the activity as a string
        /// </summary>
        private string fromTime;

        /// <summary>
        /// Boot time of the device as a string
        /// </summary>
        private string bootTime;

        /// <summary>
        /// Boot number of first activity
        /// </summary>
        private int bootNumber;

        /// <summary>
        /// Number of boots
        /// </summary>
        private int bootCount;

        /// <summary>
        /// Monochrome image data
        /// </summary>
        private byte[] image;

        #region Background worker for data refresh infrastructure

        /// <summary>
        /// The thread that periodically refreshes the displayed memory diagram
        /// </summary>
        private readonly BackgroundWorker memoryRefreshWorker;

        /// <summary>
        /// Wrapper of a background request, used to retrieve the diagram bitmap from the server
        /// </summary>
        private readonly AsyncFunc<MemoryHistoryRequest, MemoryHistory> memoryRequest;

        /// <summary>
        /// The timestamp of the last memory request
        /// </summary>
        private ulong lastTimestamp;

        #endregion Thread for data refresh

        #region diagram state

        /// <summary>
        /// Scaling factor, 1.0 by default
        /// </summary>
        private double zoomFactor;

        /// <summary>
        /// Shift level in pixel
        /// </summary>
        private double pixelShift;

        /// <summary>
        /// Shift level from the beginning, for navigation
        /// </summary>
        private int pageShift;

        /// <summary>
        /// End time of the activity
        /// </summary>
        private DateTime? toTimeDateTime;

        /// <summary>
        /// True if the displayed diagram contains the current activity
        /// </summary>
        private bool isCurrent;

        #endregion diagram state

        #endregion Fields

        /// <summary>
        /// Requests the current diagram and refreshes it in the background until the panel is popped.
        /// </summary>
        public EnvironmentInfoViewModel(IViewContext context)
            : base(context)
        {
            this.zoomFactor = 1.0;
            this.memoryRequest = new AsyncFunc<MemoryHistoryRequest, MemoryHistory>(r => this.ScanControl.GetMemoryHistory(r), this.ApplyMemoryResult);
            this.memoryRefreshWorker = new BackgroundWorker { WorkerSupportsCancellation = true };
            this.memoryRefreshWorker.DoWork += this.RefreshWorkerProc;
            this.memoryRefreshWorker.RunWorkerAsync();
        }

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether panning is performed.
        /// </summary>
        public bool IsPanning
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isPanning;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isPanning = value;
                this.OnPropertyChanged("IsPanning");
            }
        }

        /// <summary>
        /// Gets a value indicating whether background updates are necessary or not
        /// </summary>
        private bool WorkerEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pageShift == 0 && Math.Abs(this.pixelShift) <= 0.01 &&
                       Math.Abs(this.zoomFactor - 1.0) < 0.001;
            }
        }

        /// <summary>
        /// Gets or sets the start time of the activity.
        /// </summary>
        /// Updates the time string as well
        private DateTime? FromTimeDateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fromTimeDateTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fromTimeDateTime = value;
                this.FromTime = value.HasValue ? value.Value.ToString("HH:mm:ss") : "";
            }
        }

        /// <summary>
        /// Gets or sets the boot time
        /// </summary>
        /// Updates the boot time string as well
        private DateTime? BootTimeDateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bootTimeDateTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bootTimeDateTime = value;
                this.BootTime = value.HasValue ? value.Value.ToString("HH:mm:ss") : "";
            }
        }

        /// <summary>
        /// Gets or sets the start time of the activity.
        /// </summary>
        public string FromTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.fromTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.fromTime = value;
                this.OnPropertyChanged("FromTime");
            }
        }

        /// <summary>
        /// Gets or sets the boot time
        /// </summary>
        public string BootTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bootTime;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bootTime = value;
                this.OnPropertyChanged("BootTime");
            }
        }

        /// <summary>
        /// Gets or sets the boot number
        /// </summary>
        public int BootNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bootNumber;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bootNumber = value;
                this.OnPropertyChanged("BootNumber");
            }
        }

        /// <summary>
        /// Gets or sets the boot count
        /// Determines the maximum roll
        /// </summary>
        public int BootCount
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.bootCount;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.bootCount = value;
                this.OnPropertyChanged("BootCount");
            }
        }

        /// <summary>
        /// Gets or sets the diagram image
        /// </summary>
        public byte[] Image
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.image;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.image = value;
                this.OnPropertyChanged("Image");
            }
        }

        #endregion Properties

        #region Overrides / worker

        /// <summary>
        /// Stops the background activity 
        /// </summary>
        /// <param name="refusePopping">Ignored</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // Note : we don't care if the worker thread resumes only afterwards 
            this.memoryRefreshWorker.CancelAsync();
            base.OnPopPanel(ref refusePopping);
        }

        /// <summary>
        /// Regularly updates the diagram
        /// </summary>
        /// <param name="sender">Source of the event, used for cancellation</param>
        /// <param name="e">Arguments of the event</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshWorkerProc(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            while (worker != null && !worker.CancellationPending)
            {
                if (this.WorkerEnabled)
                {
                    this.RefreshMemory();
                }

                Thread.Sleep(15000);
            }
        }

        #endregion Overrides / worker

        #region Private utility methods

        /// <summary>
        /// Updates the ViewModel with the new memory content properties from the callback thread.
        /// </summary>
        /// <param name="found">Result of the background memory request</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyMemoryResult(MemoryHistory found)
        {
            this.BootCount = found.BootCount;
            this.BootNumber = this.pageShift > 0 ? (this.BootCount + 1) - this.pageShift : this.BootCount;
            this.FromTimeDateTime = found.FromTime;
            this.toTimeDateTime = found.ToTime;
            this.BootTimeDateTime = found.BootTime;
            this.isCurrent = found.IsCurrent;
            this.Image = found.Data;
            this.UpdateView();
        }

        /// <summary>
        /// Fills in a request with the current diagram state and refreshes the diagram.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RefreshMemory()
        {
            var request = new MemoryHistoryRequest(
                this.pageShift,
                (int)SystemParameters.VirtualScreenWidth,
                (int)SystemParameters.VirtualScreenHeight,
                this.zoomFactor,
                this.pixelShift,
                this.lastTimestamp);

            this.memoryRequest.Call(request);
        }

        /// <summary>
        /// Updates the pageShift variable, must be followed by a memory refresh
        /// </summary>
        /// <param name="direction">1 for forth and -1 for backward</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdatePageShift(int direction)
        {
            this.pageShift += direction;
        }

        /// <summary>
        /// Updates the date displayed. Can only be called from the main thread.
        /// </summary>
        /// <param name="dateTime">Date to display</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateFromTime(DateTime? dateTime)
        {
            this.FromTime = dateTime.HasValue ? dateTime.Value.ToString("HH:mm:ss") : "";
        }

        #endregion Private utility methods

        #region Action - predicate handlers

        /// <summary>
        /// Respond to the OnReloadPreviousPage action
        /// Shift the diagram by one boot into the past
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnPreviousPage()
        {
            this.UpdatePageShift(1);
            this.pixelShift = 0.0;
            this.zoomFactor = 1;
            this.RefreshMemory();
            this.UpdateView();
        }

        /// <summary>
        /// Respond to the CanReloadPreviousPage event
        /// Shifting is only possible if there are more boots to see
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanPreviousPage()
        {
            return this.BootCount - this.pageShift > 0 && !this.memoryRequest.IsRunning();
        }

        /// <summary>
        /// Respond to the OnReloadNextPage action
        /// Shift the diagram by one boot towards the present
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNextPage()
        {
            this.UpdatePageShift(-1);
            this.pixelShift = 0.0;
            this.zoomFactor = 1;
            this.RefreshMemory();
            this.UpdateView();
        }

        /// <summary>
        /// Respond to the CanReloadNextPage event
        /// Shifting is only possible if the diagram is shifted to the previous boots 
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanNextPage()
        {
            return this.pageShift > 0 && !this.memoryRequest.IsRunning();
        }

        /// <summary>
        /// Respond to the OnUndo action
        /// Sets the diagram to the default position and zoom factor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUndo()
        {
            this.zoomFactor = 1;
            this.pixelShift = 0.0;

            this.RefreshMemory();
            this.UpdateView();
        }

        /// <summary>
        /// Respond to the CanUndo event
        /// Undo is permitted while no request is running
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanUndo()
        {
            return !this.memoryRequest.IsRunning();
        }

        /// <summary>
        /// Respond to the OnDecreaseZoom action
        /// Decrease the scale factor, reduce the seen area radius by a factor of 2 and refresh the diagram
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDecreaseZoom()
        {
            this.zoomFactor *= 2.0;
            this.RefreshMemory();
            this.UpdateView();
        }

        /// <summary>
        /// Respond to the CanDecreaseZoom event
        /// Zoom is permitted while no request is running
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanDecreaseZoom()
        {
            return !this.memoryRequest.IsRunning();
        }

        /// <summary>
        /// Respond to the OnIncreaseZoom action
        /// Increase the scale factor, increase the seen area radius by a factor of 2 and refresh the diagram
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnIncreaseZoom()
        {
            this.zoomFactor /= 2.0;
            this.RefreshMemory();
            this.UpdateView();
        }

        /// <summary>
        /// Respond to the CanIncreaseZoom event
        /// Zoom in has a limit 
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanIncreaseZoom()
        {
            return this.zoomFactor > 0.125 && !this.memoryRequest.IsRunning();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewClick(Point infoPoint)
        {
            if (this.IsPanning)
            {
                this.pixelShift += infoPoint.X;
                if (this.isCurrent && this.pixelShift > 0.0)
                {
                    this.pixelShift = 0.0;
                }

                this.RefreshMemory();
                this.UpdateView();
            }
        }

        /// <summary>
        /// Respond to the CanViewClick event
        /// </summary>
        /// <returns>True if the operation is feasible</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanViewClick()
        {
            return !this.memoryRequest.IsRunning() && this.Image != null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSelect(Point infoPoint)
        {
            if (this.toTimeDateTime.HasValue)
            {
                DateTime end;

                if (this.FromTimeDateTime != null)
                {
                    end = this.FromTimeDateTime.Value;
                }
                else
                {
                    if (this.BootTimeDateTime != null)
                    {
                        end = this.BootTimeDateTime.Value;
                    }
                    else
                    {
                        return;
                    }
                }

                var deltaDateTime = Math.Abs((end - this.toTimeDateTime.Value).TotalSeconds);
                var delta = TimeSpan.FromSeconds((deltaDateTime * infoPoint.X));

                this.UpdateFromTime(end.Add(delta));
                this.UpdateView();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CanSelect()
        {
            return !this.IsPanning && this.toTimeDateTime.HasValue && (this.FromTimeDateTime != null || this.BootTimeDateTime.HasValue);
        }
        #endregion Action - predicate handlers
    }
}

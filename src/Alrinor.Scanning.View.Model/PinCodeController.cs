namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Threading;

    using Alrinor.Scanning.Control;

    /// <summary>
    /// Includes pincode validating logic, timeout logic and persistence
    /// </summary>
    public class PinCodeController : System.ComponentModel.INotifyPropertyChanged
    {
        #region Static Fields

        /// <summary>
        /// All pincode logic is logged here. Trace is written in category VIEW
        /// </summary>
        public static TraceSource Tracer = new TraceSource("VIEW");
        #endregion

        #region Fields
        private PinCodeConfiguration pinCodeDetails;

        /// <summary>
        /// Reference to the device, used to save configuration changes
        /// </summary>
        private readonly IScanControl scanControl;

        /// <summary>
        /// Pincode timeout evaluation timer
        /// </summary>
        private readonly System.Timers.Timer timer;

        /// <summary>
        /// Backing field. True, if interface is locked out because of timeout
        /// </summary>
        private bool isTimedOut;

        /// <summary>
        /// Backing field for HasTimeout property
        /// </summary>
        private bool hasTimeout;

        /// <summary>
        /// Event for IPropertyChanged support
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler propertyChanged;
        #endregion

        #region Methods

        /// <summary>
        /// Constructor. Initializes the controller with the actual settings and starts the timer
        /// if required
        /// </summary>
        /// <param name="scanControl">Device interface reference</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PinCodeController(IScanControl scanControl)
        {
            this.scanControl = scanControl;
            ScannerConfiguration config = this.scanControl.GetConfiguration();
            this.pinCodeDetails = config.PinCodeConfiguration.Clone();

            this.timer = new System.Timers.Timer();
            timer.Interval = 1000d;
            timer.AutoReset = true;
            this.timer.Elapsed += this.PinCodeTimerElapsed;
            this.HasTimeout = this.Active && this.Timeout != 0;
            this.TimedOut = false;
            this.ToggleTimerActive();
        }

        /// <summary>
        /// Destructor. Stops the pincode timer
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        ~PinCodeController()
        {
            this.timer.Stop();
            this.timer.Dispose();
        }

        /// <summary>
        /// INotifyPropertyChanged support. Indicates if a valid
        /// pincode timed-out
        /// </summary>
        public bool TimedOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTimedOut;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (isTimedOut == value)
                {
                    return;
                }

                this.isTimedOut = value;

                this.OnPropertyChanged("TimedOut");
            }
        }

        /// <summary>
        /// INotifyPropertyChanged support
        /// Signalizes if the timer is running or not
        /// </summary>
        public bool HasTimeout
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.hasTimeout;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                if (hasTimeout == value)
                {
                    return;
                }

                this.hasTimeout = value;

                this.OnPropertyChanged("HasTimeout");
            }
        }

        /// <summary>
        /// Writes all changes to the device
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SaveConfiguration()
        {
            var task = new System.Threading.Tasks.Task(this.SetConfig);
            task.ContinueWith(
                x =>
                {
                    if (x.Exception != null)
                    {
                        Tracer.TraceInformation("Task aborded because of {0}", x.Exception.InnerException);
                    }
                },
                System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);

            task.Start();

            this.HasTimeout = this.Active && this.Timeout != 0;
            this.ToggleTimerActive();
        }

        /// <summary>
        /// Resets the pincode to default values, and writes
        /// to device
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetPinCode()
        {
            this.pinCodeDetails = new PinCodeConfiguration();
            this.SaveConfiguration();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void SetConfig()
        {
            ScannerConfiguration config = this.scanControl.GetConfiguration();
            config.PinCodeConfiguration = this.pinCodeDetails;
            this.scanControl.SetConfiguration(config);
        }

        /// <summary>
        /// Toggles timer state between running and stopped
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ToggleTimerActive()
        {
            if (this.Active && this.Timeout != 0)
            {
                this.timer.Start();
            }
            else
            {
                this.timer.Stop();
            }
        }

        /// <summary>
        /// Method run when timer is elapsed. Evaluates pincode timeout
        /// and sets the TimedOut-Property accordingly
        /// </summary>
        /// <param name="sender">The timer</param>
        /// <param name="e">Arguments, describing an elapsed event</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void PinCodeTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (this.ActivityDetected)
            {
                this.scanControl.ResetTimeout();
                this.ActivityDetected = false;
            }
            else
            {
                this.TimedOut = this.scanControl.IsPinLocked();
            }
        }
        #endregion

        /// <summary>Notifies about a property value change</summary>
        /// <param name="propName">The Property Name</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal virtual void OnPropertyChanged(string propName)
        {
            if (this.propertyChanged != null)
            {
                this.propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propName));
            }
        }

        #region Properties
        public bool ActivityDetected { get; set; }

        /// <summary>
        /// INotifyPropertyChanged interface implementation
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(handler2, value);
                    handler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, handler2);
                }
                while (handler != handler2);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChanged;
                System.ComponentModel.PropertyChangedEventHandler handler2;
                do
                {
                    handler2 = handler;
                    System.ComponentModel.PropertyChangedEventHandler newHandler = (System.ComponentModel.PropertyChangedEventHandler)Delegate.Remove(handler2, value);
                    handler = Interlocked.CompareExchange(ref this.propertyChanged, newHandler, handler2);
                }
                while (handler != handler2);
            }
        }

        /// <summary>
        /// property Active
        /// </summary>
        public bool Active
        {
            get
            {
                return this.pinCodeDetails.Active;
            }
            set
            {
                this.pinCodeDetails.Active = value;
            }
        }

        /// <summary>
        /// Property PinCode
        /// </summary>
        public string PinCode
        {
            get
            {
                return this.pinCodeDetails.PinCode;
            }
            set
            {
                this.pinCodeDetails.PinCode = value;
            }
        }

        /// <summary>
        /// Property Timeout
        /// </summary>
        public int Timeout
        {
            get
            {
                return this.pinCodeDetails.Timeout;
            }
            set
            {
                this.pinCodeDetails.Timeout = value;
            }
        }

        /// <summary>
        /// Property RemainingAttempts
        /// </summary>
        public int RemainingAttempts
        {
            get
            {
                return this.pinCodeDetails.RemainingAttempts;
            }
            set
            {
                this.pinCodeDetails.RemainingAttempts = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Validate(string pinCode)
        {
            bool pinCorrect = this.pinCodeDetails.Validate(pinCode);
            if (pinCorrect)
            {
                this.TimedOut = false;
                this.ToggleTimerActive();
                this.scanControl.ResetTimeout();
            }

            return pinCorrect;
        }
        #endregion
    }
}

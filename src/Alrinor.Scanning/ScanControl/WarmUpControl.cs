using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Alrinor.Scanning.Algorithm;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl
{
    /// <summary>
    /// Warm up class of the ScanControl library.
    /// </summary>
    public class WarmUpControl : IWarmUpControl
    {
        /// <summary>The hardware to the warm up model.</summary>
        private readonly IWarmUp m_warmUp;

        private readonly TraceSource log = new TraceSource("SENSORCTRL"); 

        /// <summary>Used to signal if the algorithm is running.</summary>
        private bool m_running;

        /// <summary>Used to signal if the warm up procedure was successful.</summary>
        private bool m_success;
        
        /// <summary>
        /// Gets or sets the timeout of the warm up procedure.
        /// </summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>
        /// Gets or sets the time to hold the maximal speed.
        /// </summary>
        public TimeSpan HoldTime { get; set; }

        /// <summary>
        /// The maximal angular velocity measured during the warm up procedure.
        /// </summary>
        private AngularVelocity speedMax = AngularVelocity.FromHz(0);

        ///////////////////////////////////////////////////////////////////////
        // Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="WarmUpControl"/> class.
        /// </summary>
        /// <param name="warmUp">The interface to the warm up model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WarmUpControl(IWarmUp warmUp)
        {
            this.m_warmUp = warmUp;

            this.m_running = false;
            
            this.Timeout = TimeSpan.FromMinutes(23.0);
            this.HoldTime = TimeSpan.FromMinutes(3.0);
        }

        ///////////////////////////////////////////////////////////////////////
        // Public methods

        /// <summary>
        /// Starts the warm up procedure.
        /// </summary>
        /// <param name="progress">The progress information.</param>
        /// <param name="cancellationToken">The token to stop driving.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartWarmUp(Progress progress, ICancellationTokenEx cancellationToken)
        {
            this.m_running = true;
            this.m_success = false;
            this.speedMax = AngularVelocity.FromHz(0);
            progress.ResetProgress(100);

            Task task = new Task(() =>
                {
                    bool extPowerSource = this.m_warmUp.IsExtPowerSource;
                    AngularVelocity deltav = extPowerSource ? AngularVelocity.FromHz(0.2) : AngularVelocity.FromHz(2.0);
                    TimeSpan t = extPowerSource ? TimeSpan.FromSeconds(1.0) : TimeSpan.FromSeconds(3.0);
                    AngularVelocity speed = AngularVelocity.FromHz(100);
                    double maxCurrent = extPowerSource ? 2.5 : 5.5;

                    this.log.TraceInformation("WarmUp: step {0:F1} Hz / {1:F1} sec, max speed {2:F1} Hz, max current {3:F3} A, timeout {4} min, ext power {5}", deltav.Hz, t.TotalSeconds, speed.Hz, maxCurrent, this.Timeout.TotalMinutes, extPowerSource);

                    this.m_warmUp.AzimuthMotorSwitch = false;
                    this.m_warmUp.RequestedElevationVelocity = AngularVelocity.FromHz(0);
                    
                    System.Threading.Thread.Sleep(t);
                    DateTime starttime = DateTime.Now;
                    double startcurrent = this.m_warmUp.ActualOverallSystemCurrent;
                    double startvoltage = this.m_warmUp.ActualElMotorVoltage;
                    
                    this.log.TraceInformation("WarmUp: start time {0} start current {1:F3} A, start voltage {2:F3} V", starttime.ToShortTimeString(), startcurrent, startvoltage);

                    //// when max speed reached, hold the speed for HoldTime

                    Nullable<DateTime> holdstart = null;
                    while (DateTime.Now < starttime + this.Timeout)
                    {
                        double current = this.m_warmUp.ActualOverallSystemCurrent;
                        double voltage = this.m_warmUp.ActualElMotorVoltage;
                        
                        AngularVelocity actualSpeed = this.m_warmUp.ActualElevationVelocity;
                        AngularVelocity requestedSpeed = this.m_warmUp.RequestedElevationVelocity;
                        double progressSpeed = actualSpeed / speed;
                        double progressTime = holdstart.HasValue ? (DateTime.Now - holdstart.Value).TotalSeconds / this.HoldTime.TotalSeconds : 0.0;
                        double p = 50.0 * progressSpeed + 50.0 * progressTime;
                        progress.SetTaskProgress((long)p);

                        this.log.TraceInformation("WarmUp: actual / requested speed {0:F1} Hz / {1:F1} Hz, current {2:F3} A, voltage {3:F3} V, progress {4:F1} %", actualSpeed.Hz, requestedSpeed.Hz, current, voltage, p);

                        if (this.speedMax < actualSpeed)
                        {
                            // remember
                            this.speedMax = actualSpeed;
                        }

                        if (cancellationToken.IsCancellationRequested)
                        {
                            // user request
                            return;
                        }

                        if (holdstart.HasValue)
                        {
                            // hold time expired
                            if (DateTime.Now > holdstart.Value + this.HoldTime)
                            {
                                this.m_success = true;
                                return;
                            }
                        }
                        else
                        {
                            // step by step to max speed
                            if (current < maxCurrent)
                            {
                                // increase speed
                                AngularVelocity req = actualSpeed + deltav;
                                if (req > speed)
                                {
                                    req = speed;
                                }

                                this.m_warmUp.RequestedElevationVelocity = req;
                            }

                            if (actualSpeed + AngularVelocity.FromHz(0.1) > speed)
                            {
                                // start hold timer
                                holdstart = DateTime.Now;
                            }
                        }

                        System.Threading.Thread.Sleep(t);
                    }
                });

            task.ContinueWith(t => 
                {
                    this.log.TraceInformation("WarmUp: {0}", this.m_success);
                    this.m_warmUp.RequestedElevationVelocity = AngularVelocity.FromHz(0);
                    this.m_warmUp.AzimuthMotorSwitch = true;
                    this.m_running = false;
                },
                TaskContinuationOptions.OnlyOnRanToCompletion);

            task.ContinueWith(t =>
                {
                    this.log.TraceInformation("WarmUp: failed");
                    this.m_warmUp.RequestedElevationVelocity = AngularVelocity.FromHz(0);
                    this.m_warmUp.AzimuthMotorSwitch = true; 
                    this.m_running = false;
                },
                TaskContinuationOptions.OnlyOnFaulted);

            task.Start();
        }

        /// <summary>
        /// Gets a value indicating whether the warm up procedure isRunning.
        /// </summary>
        /// <returns>True, when the warm up procedure is running.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRunning()
        {
            return this.m_running;
        }

        /// <summary>
        /// Gets a value indicating whether the warm up procedure was successfull.
        /// </summary>
        /// <returns>True, when the warm up procedure was successful.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetSuccessState()
        {
            return this.m_success;
        }

        /// <summary>
        /// Gets the maximal angular velocity during the warm up procedure.
        /// </summary>
        /// <returns>The measured maximal angular velocity.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AngularVelocity GetMaximalAngularVelocity()
        {
            return this.speedMax;
        }
    }
}

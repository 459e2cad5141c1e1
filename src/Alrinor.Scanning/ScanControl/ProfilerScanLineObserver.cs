/*
 * Forwards scan lines to the volatility-profile store only while the cancellation token is not
 * suspended, and starts a new session number after each suspend and resume. Suspend and resume
 * requests only mark a pending change; the change takes effect on the next incoming line. Each
 * state change raises IsRecordingChanged, and all state moves happen under a lock on the instance.
 */
using System;
using System.Diagnostics.Contracts;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl
{
    internal class ProfilerScanLineObserver : ScanLineDatabaseForwarderObserver
    {
        private enum States
        {
            Off,
            On,
            Pause,
            StopApi                
        };

        /// <summary>
        /// The state moves in a cycle. Lines are forwarded in Off. Suspend moves Off to Pause, and
        /// the next line moves Pause to On, where lines are dropped. Resume moves On to StopApi,
        /// and the next line moves StopApi back to Off, raises the session number and is forwarded.
        /// </summary>
        private States state;

        public bool IsRecording => this.state == States.Off || this.state == States.Pause;

        public ProfilerScanLineObserver(ScanResult result, IControlScanStore scanStore, ICancellationTokenEx cancellation)
            : base(result, scanStore, 0, 0, BinaryType.VolatilityProfile)
        {
            this.state = States.Off;

            cancellation.SuspendRequested += this.OnSuspend;
            cancellation.ResumeRequested += this.OnResume;
        }

        public override void OnNext(IScanLineContainer line)
        { 
            lock (this) 
            {
                // Both checks run in one call, so a line that arrives in Pause switches to On and
                // is then dropped.
                if (this.state == States.Pause)
                {
                    this.state = States.On;
                    this.OnIsRecordingChanged();
                }

                if (this.state == States.StopApi)
                {
                    this.state = States.Off;
                    // Each resumed recording gets the next session number; for example, session 1
                    // becomes 2.
                    this.BinaryData.Session++;
                    this.OnIsRecordingChanged();
                }

                if (this.state != States.Off)
                {
                    return;
                }

                base.OnNext(line);
            }
        }

        public event EventHandler IsRecordingChanged;

        protected virtual void OnIsRecordingChanged()
        {
            this.IsRecordingChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnSuspend()
        {
            lock (this) 
            {
                if (this.state != States.Off)
                {
                    return;
                }

                this.state = States.Pause;
                this.OnIsRecordingChanged();
            }
        }

        private void OnResume()
        {
            lock (this) 
            {
                // A resume that arrives before any line has moved Pause to On is ignored, leaving
                // the state at Pause.
                if (this.state != States.On)
                {
                    return;
                }

                this.state = States.StopApi;
                this.OnIsRecordingChanged();
            }
        }
    }
}

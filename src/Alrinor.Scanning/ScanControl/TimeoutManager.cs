/*
 * One-shot timer that sets TimedOut once a configured number of seconds passes after Start. Update
 * sets the active flag and the interval. Start arms the timer, Stop disarms it without clearing
 * TimedOut, and Reset clears the flag and arms the timer again. Once TimedOut is set, Start does
 * nothing until Reset.
 */
using System.Diagnostics;

namespace Alrinor.Scanning.ScanControl
{
    public class TimeoutManager
    {
        private static readonly TraceSource Tracer = new TraceSource("SCANCTRL");
        private readonly System.Timers.Timer timer;
        private int timeoutSeconds;
        private bool active;
        private bool timedOut;

        public TimeoutManager()
        {
            this.TimedOut = false;

            this.timer = new System.Timers.Timer();
            // With AutoReset off, the timer fires once per start, so TimedOut is set once until
            // the next Reset.
            this.timer.AutoReset = false;
            this.timer.Elapsed += this.Timer_Elapsed;
        }

        public bool TimedOut
        {
            get => this.timedOut;
            private set => this.timedOut = value;
        }

        public void Reset()
        {
            this.TimedOut = false;
            this.Stop();
            this.Start();
        }

        /// <summary>
        /// Updates the timeout manager. Set active to false to disable the timeout manager.
        /// </summary>
        public void Update(bool active, int timeout)
        {
            this.active = active;
            this.timeoutSeconds = timeout;

            // Seconds become milliseconds, for example 30 gives 30000. Zero or a negative value
            // uses int.MaxValue, and Start skips a zero timeout entirely.
            this.timer.Interval = this.timeoutSeconds > 0 ? this.timeoutSeconds * 1000 : int.MaxValue;

            Tracer.TraceInformation("Timeout Manager Updated: Active = {0}, Timeout = {1} sec.", active, timeout);

            // A running timer is restarted so that the new interval and active flag apply; if the
            // manager is now inactive, Reset's Start leaves it stopped.
            if (this.timer.Enabled)
            {
                this.Reset();
            }
        }

        public void Start()
        {
            if (this.TimedOut)
            {
                return;
            }

            // A negative timeout passes this check and runs with the int.MaxValue interval.
            if (!this.active || this.timeoutSeconds == 0)
            {
                return;
            }

            if (this.timer.Enabled)
            {
                return;
            }

            this.timer.Start();
        }

        public void Stop()
        {
            if (this.timer.Enabled)
            {
                this.timer.Stop();
            }
        }

        private void Timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            Tracer.TraceEvent(TraceEventType.Warning, 0, "Timeout Manager Timed Out");
            this.TimedOut = true;
        }
    }
}

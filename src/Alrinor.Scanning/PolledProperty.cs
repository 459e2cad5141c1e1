using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A property that is refreshed on a configurable polling basis.
    /// </summary>
    /// <typeparam name="T">The corresponding value type.</typeparam>
    public class PolledProperty<T> : ComputedProperty<T>
    {
        #region Private Members

        private TimeSpan m_PollingInterval;
        private Timer m_PolledPropertyTimer;
        private Int32 m_PolledPropertyTimerId;

        #endregion

        /// <summary>
        /// Initializes a new instance of the PolledProperty class.
        /// </summary>
        /// <param name="pollingInterval">The polling interval.</param>
        /// <param name="valueMethod">The method used to determine the new value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PolledProperty(TimeSpan pollingInterval, Func<T, T> valueMethod)
            : base(valueMethod)
        {
            PollingInterval = pollingInterval;
        }

        /// <summary>
        /// Initializes a new instance of the PolledProperty class.
        /// </summary>
        /// <param name="pollingInterval">The polling interval.</param>
        /// <param name="valueMethod">The method used to determine the new value.</param>
        /// <param name="initialValue">The initial value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PolledProperty(TimeSpan pollingInterval, Func<T, T> valueMethod, T initialValue)
            : base(valueMethod, initialValue)
        {
            PollingInterval = pollingInterval;
        }

        /// <summary>
        /// Gets or sets the polling interval.
        /// </summary>
        /// <value>The polling interval.</value>
        public TimeSpan PollingInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { lock (this) return this.m_PollingInterval; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    if (this.m_PollingInterval == value)
                        return;

                    this.m_PollingInterval = value;

                    lock (this)
                    {
                        if (m_Suspended == false)
                            this.StartPolling();
                    }

                    if (Tracer != null && Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
                        Tracer.TraceEvent(TraceEventType.Verbose, 0, "PolledProperty {0} polling refresh rate changed to {1}.",
                            this.Name, this.m_PollingInterval);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void StartPolling()
        {
            Interlocked.Increment(ref this.m_PolledPropertyTimerId);
            if (this.m_PolledPropertyTimer != null)
                this.m_PolledPropertyTimer.Dispose();
            this.m_PolledPropertyTimer = new Timer(this.PolledPropertyTimerCallback, this.m_PolledPropertyTimerId,
                this.m_PollingInterval, this.m_PollingInterval);
        }

        #region Private Methods

        private Boolean m_Suspended;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is polling suspended.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is polling suspended; otherwise, <c>false</c>.
        /// </value>
        public Boolean SuspendPolling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { lock (this) return this.m_Suspended; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    if (this.m_Suspended == value)
                        return;

                    this.m_Suspended = value;

                    if (this.Tracer != null && Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
                        this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "Polling {0} {1}", this.Name, this.m_Suspended ? "disabled" : "enabled");

                    if (this.m_Suspended)
                    {
                        // stop polling
                        Interlocked.Increment(ref this.m_PolledPropertyTimerId);
                        if (this.m_PolledPropertyTimer != null)
                            this.m_PolledPropertyTimer.Dispose();
                        this.m_PolledPropertyTimer = null;
                    }
                    else
                    {
                        this.StartPolling();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PolledPropertyTimerCallback(object state)
        {
            Int32 polledPropertyTimerId = (Int32)state;
            Boolean lockTaken = false;

            try
            {
                Monitor.TryEnter(this, this.m_PollingInterval, ref lockTaken);
                if (!lockTaken)
                {
                    if (this.Tracer != null && Tracer.Switch.ShouldTrace(TraceEventType.Verbose))
                        this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "PolledProperty {0} polling refresh could not start within {1}.",
                        this.Name, this.m_PollingInterval);
                    return;
                }

                if (polledPropertyTimerId != this.m_PolledPropertyTimerId) // check if restarting happened in the meantime
                    return;

                this.Refresh();
            }
            catch (Exception e)
            {
                if (Tracer != null && Tracer.Switch.ShouldTrace(TraceEventType.Error))
                    Tracer.TraceEvent(TraceEventType.Error, 0, "PolledProperty {0} polling refresh had an error: {1}", this.Name, e);
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(this);
            }
        }

        #endregion
    }
}

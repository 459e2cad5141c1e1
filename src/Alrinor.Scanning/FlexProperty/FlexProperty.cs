/*
 * Two getters that cache a value and update it by calling the inherited RefreshImpl, differing
 * only in when that happens. LazyGetter refreshes during a read once the cached value is older
 * than its interval. PolledGetter refreshes from a System.Threading.Timer every interval,
 * regardless of reads. Both lock on the instance itself, so refreshes, reads through GetImpl and
 * changes to the polling settings never run at the same time. Refresh errors are swallowed and
 * only traced, and only when both Tracer and Name are set, so callers keep getting the last value.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Alrinor.Scanning.FlexProperty
{
    public class LazyGetter<T> : DelegateGetter<T>
    {
        readonly TimeSpan valueValidityInterval;
        /// <summary>
        /// Starting at MinValue makes the first read refresh, for any interval shorter than the
        /// time elapsed since year 1.
        /// </summary>
        DateTime lastCallTime = DateTime.MinValue;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LazyGetter(TimeSpan valueValidityInterval, Func<T, T> valueGetterMethod)
            : base (valueGetterMethod)
        {
            this.valueValidityInterval = valueValidityInterval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LazyGetter(TimeSpan valueValidityInterval, Func<T, T> valueGetterMethod, T intialValue)
            : this(valueValidityInterval, valueGetterMethod)
        {
            Value = intialValue;
            // Stamping the time here makes the supplied initial value count as fresh, so the first
            // refresh waits a full interval.
            lastCallTime = DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override T GetImpl ()
        {
            lock (this)
            {
                // Example: with a 2 s interval and the last refresh at 10:00:00, a read at
                // 10:00:01.5 returns the cached value and a read at 10:00:02 refreshes.
                if (DateTime.Now - lastCallTime >= valueValidityInterval)
                {
                    // The timestamp is taken before refreshing, so a failing refresh is not
                    // retried until the interval has passed again; meanwhile the old value is
                    // returned.
                    lastCallTime = DateTime.Now;
                    try
                    {
                        RefreshImpl();
                    }
                    catch (Exception ex)
                    {
                        if (Tracer!=null && Name !=null && Tracer.Switch.ShouldTrace(TraceEventType.Error))  Tracer.TraceEvent(TraceEventType.Error, 0, "Value evaluation error in {0} {1}" , Name, ex);
                    }
                }
                return Value;
            }
        }
    }

    public class PolledGetter<T> : DelegateGetter<T>
    {
        TimeSpan pollingInterval;
        Timer timer;
        /// <summary>
        /// Generation number handed to each timer as its state; every restart or suspension
        /// increments it, so callbacks already queued by a disposed timer see a mismatch and do
        /// nothing.
        /// </summary>
        int pollingRestartCounter;
        bool suspendPolling;

        /// <summary>
        /// Setting the interval through the property starts the timer, because polling is not
        /// suspended yet; passing TimeSpan.Zero hits the equality early-return and no timer is
        /// started.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PolledGetter(TimeSpan valuePollingInterval, Func<T, T> valueGetterMethod)
            : base(valueGetterMethod)
        {
            // ReSharper disable once DoNotCallOverridableMethodsInConstructor
            PollingInterval = valuePollingInterval;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PolledGetter(TimeSpan valuePollingInterval, Func<T, T> valueGetterMethod, T intialValue)
            : this(valuePollingInterval, valueGetterMethod)
        {
            // The timer is already running here, but its first tick comes only after one full
            // interval, so this value stands until then.
            Value = intialValue;
        }

        public TimeSpan PollingInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this)
                {
                    return pollingInterval;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    // An unchanged interval returns early and does not restart the timer.
                    if (pollingInterval == value)
                        return;
                    if (Tracer != null && Name != null && Tracer.Switch.ShouldTrace(TraceEventType.Information))
                        Tracer.TraceEvent(TraceEventType.Information, 0,
                            "Polling interval of {0} changed from {1} to {2}", Name, pollingInterval, value);
                    pollingInterval = value;
                    // While suspended, the new interval is only stored and takes effect when
                    // polling resumes through StartTimer.
                    if (!suspendPolling)
                        StartTimer();
                }
                    
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void StartTimer()
        {
            // Callers hold the instance lock, so incrementing the counter and replacing the timer
            // happen atomically with respect to callbacks.
            pollingRestartCounter++;
            if (timer != null)
                timer.Dispose();
            // Due time and period are both the interval, so the first poll happens one interval
            // after each (re)start.
            timer = new Timer(PollEventHandler, pollingRestartCounter, pollingInterval, pollingInterval);
        }

        public bool SuspendPolling
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this)
                {
                    return suspendPolling;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    if (suspendPolling == value)
                        return;
                    suspendPolling = value;
                    if (Tracer != null && Name != null && Tracer.Switch.ShouldTrace(TraceEventType.Information))
                        Tracer.TraceEvent(TraceEventType.Information, 0, "Polling of {0} is {1}", 
                            Name, suspendPolling ? "suspended" : "active");
                    if (suspendPolling)
                    {
                        // Bumping the generation, not just disposing the timer, makes any callback
                        // already in flight return without refreshing.
                        pollingRestartCounter++;
                        if (timer != null)
                            timer.Dispose();
                        timer = null;
                    }
                    else
                    {
                        StartTimer();
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void RefreshImplInternal()
        {
            RefreshImpl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void PollEventHandler(object parameter)
        {
            int timerCallCounter = (int) parameter;
            bool lockTaken = false;
            try
            {
                // Waits at most one polling interval for the lock; if a refresh or settings change
                // holds it longer, this tick is skipped with a warning rather than piling up.
                Monitor.TryEnter(this, pollingInterval, ref lockTaken);
                if (!lockTaken)
                {
                    if (Tracer != null && Name != null && Tracer.Switch.ShouldTrace(TraceEventType.Warning))
                        Tracer.TraceEvent(TraceEventType.Warning, 0, "Polling callback jam in {0}", Name);
                    return;
                }
                // A stale generation means polling was suspended or restarted after this timer
                // fired.
                if (timerCallCounter != pollingRestartCounter)
                    return; // Stop stopped or restarted polling
                RefreshImplInternal();
            }
            catch (Exception ex)
            {
                // Exceptions are caught so a failing refresh does not escape onto the timer
                // thread; polling continues on the next tick.
                if (Tracer != null && Name != null && Tracer.Switch.ShouldTrace(TraceEventType.Error)) 
                    Tracer.TraceEvent(TraceEventType.Error, 0, "Polling callback error in {0} {1}", Name, ex);
            }
            finally
            {
                // The lock is released only when TryEnter actually acquired it.
                if (lockTaken)
                    Monitor.Exit(this);
            }
        }
    }
}

/*
 * Combines a cancellation token with its source, so code holding either interface shares one set
 * of flags and events. Cancel, Suspend and Resume each test and change the flags under one lock,
 * then raise their event after leaving it. A call that would not change the state raises nothing.
 */
using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Cancellation token and its source in one object: <see cref="Cancel"/>, <see cref="Suspend"/> and
    /// <see cref="Resume"/> raise the matching events. Cancelling is final; suspend and resume alternate
    /// until then.
    /// </summary>
    public class CancellationTokenEx : ICancellationTokenEx, ICancellationTokenSourceEx
    {
        /// <summary>
        /// Guards both flags, so no other thread can slip in between one method's check and its
        /// update.
        /// </summary>
        private readonly object _syncRoot = new object();
        private bool _cancelled;
        private bool _suspended;

        public event Action CancellationRequested;

        public event Action SuspendRequested;

        public event Action ResumeRequested;

        public ICancellationTokenEx Token
        {
            get { return this; }
        }

        public bool IsCancellationRequested
        {
            get
            {
                lock (_syncRoot)
                {
                    return _cancelled;
                }
            }
        }

        public void ThrowIfCancellationRequested()
        {
            if (IsCancellationRequested)
            {
                // Only cancellation throws; a token that is merely suspended passes this check.
                throw new OperationCanceledException();
            }
        }

        public void Cancel()
        {
            lock (_syncRoot)
            {
                if (_cancelled)
                {
                    return;
                }
                _cancelled = true;
            }
            // A second Cancel has already returned above, so the event fires once. Raising it
            // outside the lock keeps handlers from running while other threads wait on the lock.
            Raise(CancellationRequested);
        }

        public void Suspend()
        {
            lock (_syncRoot)
            {
                // A repeated Suspend is dropped, so two calls in a row raise SuspendRequested only
                // once.
                if (_cancelled || _suspended)
                {
                    return;
                }
                _suspended = true;
            }
            Raise(SuspendRequested);
        }

        public void Resume()
        {
            lock (_syncRoot)
            {
                if (_cancelled || !_suspended)
                {
                    return;
                }
                _suspended = false;
            }
            Raise(ResumeRequested);
        }

        private static void Raise(Action handler)
        {
            // The event's delegate is copied into this parameter, so a handler removed on another
            // thread cannot turn it null between the check and the call.
            if (handler != null)
            {
                handler();
            }
        }
    }
}

using System;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Token telling a running task that it shall stop, pause or go on.
    /// </summary>
    public interface ICancellationTokenEx
    {
        bool IsCancellationRequested { get; }

        /// <summary>
        /// Throws an <see cref="OperationCanceledException"/> once cancellation was requested.
        /// </summary>
        void ThrowIfCancellationRequested();

        event Action CancellationRequested;

        event Action SuspendRequested;

        event Action ResumeRequested;
    }
}

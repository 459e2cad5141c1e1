/*
 * Runs a warm-up with progress and cancellation, which callers can then query for running state,
 * success and maximal angular velocity.
 */
using Alrinor.Scanning.Data;
using System;

namespace Alrinor.Scanning.Algorithm
{
    public interface IWarmUpControl
    {
        void StartWarmUp(Progress progress, ICancellationTokenEx cancellationToken);
        bool IsRunning();
        bool GetSuccessState();
        AngularVelocity GetMaximalAngularVelocity();
        TimeSpan Timeout { get; set; }
        TimeSpan HoldTime { get; set; }
    }
}

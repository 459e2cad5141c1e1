/*
 * Runs a fake warm-up on a BackgroundWorker that advances the given progress by one step every 200
 * ms until its TaskEnd, checking the cancellation token before each step. Callers poll IsRunning,
 * GetSuccessState and GetMaximalAngularVelocity while the worker thread writes the shared fields.
 */
using System;
using System.Threading;
using System.ComponentModel;
using Alrinor.Scanning.Algorithm;

namespace WarmUp
{
    class WarmUpControl : IWarmUpControl
    {
        private bool isRunning;
        private bool success;
        private Alrinor.Scanning.AngularVelocity maximalAngularVelocity;
        public TimeSpan Timeout
        {
            get;
            set;
        }
        public TimeSpan HoldTime
        {
            get;
            set;
        }
        public void StartWarmUp(Alrinor.Scanning.Progress progress, Alrinor.Scanning.ICancellationTokenEx cancellationToken)
        {
            isRunning = true;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += (sender, args) =>
            {
                success = true;
                // With no TaskEnd the loop never runs and success stays true; with TaskEnd 5 it
                // takes about one second and ends at 5 Hz.
                for (int step = 1; progress.TaskEnd.HasValue && step <= progress.TaskEnd; step++)
                {
					if (cancellationToken.IsCancellationRequested)
					{
						// A cancel marks the warm-up as failed and keeps the velocity of the last
						// completed step.
						success = false;
						break;
					}
                    Thread.Sleep(200);
                    progress.SetTaskProgress(step);
					maximalAngularVelocity = Alrinor.Scanning.AngularVelocity.FromHz(step);
                }
                isRunning = false;
            };
            worker.RunWorkerAsync();
        }
        public bool IsRunning()
        {
            return isRunning;
        }
        public bool GetSuccessState()
        {
            return success;
        }
        public Alrinor.Scanning.AngularVelocity GetMaximalAngularVelocity()
        {
            return maximalAngularVelocity;
        }
    }
}

/*
 * Runs the scanner warm-up as an activity. After the sensor reaches internal idle, it starts the
 * warm-up control and polls it until it stops. It then records success, error or cancellation,
 * plus the warm-up control's maximal angular velocity in MaxElSpeed.
 */
using System;
using System.Diagnostics;
using System.Runtime.Remoting.Messaging;
using System.Threading;
using Alrinor.Scanning.Algorithm;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal class WarmUpExecutor : ActivityExecutor<WarmUpActivity, WarmUpResult>
    {
        private readonly IWarmUpControl warmUpControl;

        public WarmUpExecutor(
            ScanControl scanControl,
            Activity activity,
            ExecutionContext context,
            IWarmUpControl warmUpControl,
            ISensorControl sensorControl,
            ITiltSensor tiltSensor) : base(activity, context, tiltSensor, sensorControl)
        {
            // The result is built here because Execute throws when CurrentResult is null.
            this.CurrentResult = new WarmUpResult(
                Guid.NewGuid(),
                context.Id,
                context.Setup.ProjectId,
                context.Setup.Id,
                activity.Id,
                DateTime.Now);

            this.ScanControl = scanControl;
            this.warmUpControl = warmUpControl;
        }

        protected override void RunActivityProcedure()
        {
            this.SensorControl.WaitForState(SensorControlState.InternalIdle, 15000, this.Context.CancellationToken);
            using (var trace = new TraceBlock("Warm Up"))
            {
                // Marks the result Cancelled when cancellation is requested. This keeps the later
                // success check from overwriting that state and keeps Execute from turning it into
                // Success.
                Action onCancel = (() => { this.CurrentResult.State = ResultState.Cancelled; });

                // Publish WarmUpState for GUI
                this.Context.ActivityState.Set(ScanControlState.WarmingUp, true);

                this.CurrentProgress.SetControlFlags(Progress.ControlFlags.Exclusive);
                this.CurrentProgress.ResetTaskProgress(this.Activity.Id, 100);

                this.Context.CancellationToken.CancellationRequested += onCancel;

                this.warmUpControl.StartWarmUp(this.CurrentProgress, this.Context.CancellationToken);

                // The do-while sleeps 500 ms before the first IsRunning check, then polls every
                // 500 ms until the control stops.
                do
                {
                    Thread.Sleep(500);
                }
                while (this.warmUpControl.IsRunning());

                this.Context.ActivityState.Clear(ScanControlState.WarmingUp);

                if (this.CurrentResult.State != ResultState.Cancelled)
                {
                    this.CurrentResult.State = this.warmUpControl.GetSuccessState() ? ResultState.Success : ResultState.Error;
                }

                // Read after the loop on every outcome that reaches this line, including
                // cancellation.
                this.CurrentResult.MaxElSpeed = this.warmUpControl.GetMaximalAngularVelocity().Hz;

                this.Context.ActivityState.Set(ScanControlState.Idle, true);

                // Detached so that later cancellation requests no longer change this result.
                this.Context.CancellationToken.CancellationRequested -= onCancel;
            }
        }
    }
}

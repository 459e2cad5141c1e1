/*
 * Shared constructor that stores the activity, context, tilt sensor, sensor control and the
 * context's setup.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl.Executors
{
    internal abstract partial class ActivityExecutor<TActivity, TResult>
    {
        protected ActivityExecutor(Activity activity, ExecutionContext context, ITiltSensor tiltSensor, ISensorControl sensorControl)
        {
            // The as cast gives null rather than throwing when the activity is not a TActivity.
            this.Activity = activity as TActivity;
            this.Context = context;
            this.TiltSensor = tiltSensor;
            this.SensorControl = sensorControl;
            this.CurrentSetup = context.Setup;
        }
    }
}

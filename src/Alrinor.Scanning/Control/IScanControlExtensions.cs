using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// The client-side steps that callers of <see cref="IScanControl"/> (015, 006, 010, 024) compose from its operations.
    /// </summary>
    public static class IScanControlExtensions
    {
        private static readonly TimeSpan StatePollInterval = TimeSpan.FromMilliseconds(200);

        /// <summary>
        /// Starts <paramref name="activityGroup"/>, its results going to <paramref name="scanStoreConnection"/> (the
        /// scanner's own store when null), and records the execution in <see cref="ActivityGroup.LastExecutionContextId"/>.
        /// Returns whether the scanner accepted it; <paramref name="completed"/> is called once the group has finished.
        /// </summary>
        public static bool Run(this IScanControl scanControl, ActivityGroup activityGroup,
            ScanStoreConnection scanStoreConnection = null, Action<ActivityGroup> completed = null)
        {
            Guid executionId = scanControl.ExecuteActivityGroup(activityGroup, scanStoreConnection);
            activityGroup.LastExecutionContextId = executionId;
            if (executionId == Guid.Empty)
            {
                return false;
            }
            if (completed != null)
            {
                Task.Run(() =>
                {
                    long timeStamp;
                    while (scanControl.GetState(out timeStamp).CheckFlag(ScanControlState.ExecutingActivityGroup))
                    {
                        Thread.Sleep(StatePollInterval);
                    }
                    completed(activityGroup);
                });
            }
            return true;
        }

        /// <summary>The result of <paramref name="activity"/> in the last finished group, or null.</summary>
        public static T GetResult<T>(this IScanControl scanControl, Activity activity) where T : Result
        {
            Dictionary<Guid, Result> results = scanControl.GetLastResults();
            Result result;
            if (activity == null || results == null || !results.TryGetValue(activity.Id, out result))
            {
                return null;
            }
            return result as T;
        }

        /// <summary>
        /// Creates (or opens) project <paramref name="projectName"/> in <paramref name="scanStore"/> with a new setup of
        /// this scanner, and makes that setup the scanner's current one.
        /// </summary>
        public static void InitProjectAndSetCurrentSetup(this IScanControl scanControl, IScanStore scanStore, string projectName, string creator)
        {
            Setup setup = scanStore.InitProject(projectName, creator, null, scanControl.GetSystemInfo(), scanControl.GetLastGpsPositionEx());
            scanControl.SetCurrentSetup(setup);
        }

        /// <summary>The last GPS position, or null where the scanner's service does not offer it.</summary>
        public static GpsPosition GetLastGpsPositionEx(this IScanControl scanControl)
        {
            try
            {
                return scanControl.GetLastGpsPosition();
            }
            catch (ActionNotSupportedException)
            {
                return null;
            }
        }

        /// <summary>Removes the external camera's orientation calibration, where the scanner's service offers it.</summary>
        public static void RemoveCamOriCalibrationParametersEx(this IScanControl scanControl)
        {
            try
            {
                scanControl.RemoveCamOriCalibrationParameters();
            }
            catch (ActionNotSupportedException)
            {
            }
        }
    }
}

using System;
using System.Collections.Generic;

using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// <para>This Interface summarizes several ViewModels that are involved with Camera Orientation.
    /// </para>
    /// </summary>
    public interface ICamOriTempName
    {
        void StartPicking(Action action);

        bool VerifyPickConditions();

        void ChoosePick();

        /// <summary>
        /// Indicates, if the target picking procedure should be ended
        /// </summary>
        bool Return { get; }

        /// <summary>
        /// The new defined target scans by the user
        /// </summary>
        IEnumerable<TargetScanEx> DefinedTargetScans { get; }

        /// <summary>
        /// The range scan results, that are used/shown for the target
        /// picking procedure
        /// </summary>
        List<RangeScanResult> RangeScanResults { get; }

        /// <summary>
        /// The current setup
        /// </summary>
        Setup CurrentSetup { get; }

        /// <summary>
        /// The camera orientation view model
        /// </summary>
        ICamOriVM GetICamOriVm { get; }

        /// <summary>
        /// Returns a new temp. name for a new target scan. 
        /// </summary>
        string GetNewTempName();

        /// <summary>
        /// Interface provides a function to ask for a new temporary name 
        /// </summary>
        INewTempName GetINewTempName { get; }
    }
}

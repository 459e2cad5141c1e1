using System.Collections.ObjectModel;

namespace Alrinor.Scanning.View.Model {
    using Alrinor.Scanning.Measurement;
    using TargetModel = Alrinor.Scanning.Data.Target;
    using TargetItemType = Alrinor.Scanning.View.Model.TargetScanListItem;
    using VectorType = Alrinor.Scanning.Vector;

    /// <summary>
    /// This is an internal interface for Scan Target VM. It allows access to data held in Target scan VM.
    /// This interface is inherited by the view model and provides members to collaborating classes.
    /// </summary>
    internal interface ITargetScanData {

        /// <summary>
        /// Exposes the defined target scans.
        /// </summary>
        ObservableCollection<TargetItemType> DefinedTargetScans { get; }

        int NoOfTargets { get; set; }

        TargetModel Target { get; }

        bool OnCanShowList();

        void OnShowList();

        /// <summary>
        /// Produces a target scan list item and adds it to the list.
        /// </summary>
        void GenerateNewTarget();

        /// <summary>
        /// Gets the range scan mode.
        /// </summary>
        /// <returns>the range scan mode.</returns>
        RangeScanMode GetRangeScanMode();

        /// <summary>
        /// Adds a defined target scan to the internal list.
        /// </summary>
        /// <param name="point">a point representing the target scan.</param>
        void AddDefinedTargetScan(VectorType point);
    }
}

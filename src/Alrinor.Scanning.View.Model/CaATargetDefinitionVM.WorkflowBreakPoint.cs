using System.Windows;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Control;
using System.Windows.Controls;

using System.Xml.Serialization;
using AutoSetupMatchingSearcherAPI;




namespace Alrinor.Scanning.View.Model
{
    public sealed partial class CaATargetDefinitionVM : CaAPageableViewModelBase
    {
        /// <summary>
        /// WorkflowBreakPoint points for testing
        /// </summary>
        public enum WorkflowBreakPoint
        {
            /// <summary>
            /// Workflow starts
            /// </summary>
            StartTargetScan = 0,
            /// <summary>
            /// Target scan completed
            /// </summary>
            OnTargetScanCompleted,
            /// <summary>
            /// show target result dialog
            /// </summary>
            DoShowTargetResultDialog,
            /// <summary>
            /// View target results completed
            /// </summary>
            OnViewTargetResultsCompleted,
            /// <summary>
            /// Resection on view setup result
            /// </summary>
            ResectionOnViewSetupResult,
            /// <summary>
            /// Setup result has viewed and want to do next
            /// </summary>
            ResectionOnViewResultCompleted,
            /// <summary>
            /// all the calculation has been done, it's the proper time to finish caa
            /// </summary>
            FinishCaA,
            /// <summary>
            /// after finish Caa
            /// </summary>
            OnCaaCalculationCompleted,
            DoCheckAndAdjustSaveResults,
            OnTargetSaveCompleted,
            IntermediateDataCheck,
            OverallDataCheck
        }


    }
}

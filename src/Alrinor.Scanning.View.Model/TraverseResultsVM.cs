using Alrinor.Scanning.Data;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Model of the 'Traverse Results' page.
    /// </summary>
    public class TraverseResultsVM : TraverseResultsBaseVM
    {
        #region ShowDeltaAzimuth

        /// <summary>
        /// Show delta azimuth?
        /// </summary>
        /// <value><c>true</c> if show delta azimuth; otherwise, <c>false</c>.</value>
        public override bool ShowDeltaAzimuth 
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        #endregion ShowDeltaAzimuth

        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="TraverseResultsVM"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="traverseId">ID of the traverse.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TraverseResultsVM(IViewContext context, Guid traverseId)
            : base(context, traverseId)
        {
            Title = string.Format(StringTable.Translate("{0}: Traverse Results"), Traverse.Name);
        }

        #endregion C'tor
        #region ViewData

        /// <summary>
        /// Called when [can view data].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanViewData()
        {
            return IsInTraverse;
        }

        /// <summary>
        /// Views the traverse observations.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnViewData()
        {
            if (!OnCanViewData())
                return;

            var vm = new TraverseDataVM(Context, TraverseId);
            // Update the traverse points when the data page is popped from the stack
            PanelStack.Push(vm, () => UpdateTraversePoints());
        }
        #endregion ViewData

        #region Adjust

        /// <summary>
        /// Called when [can adjust traverse].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanAdjustTraverse()
        {
            return Traverse.State == TraverseState.Closed;
        }

        /// <summary>
        /// Adjusts the traverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnAdjustTraverse()
        {
            if (!OnCanAdjustTraverse())
                return;

            TraverseCalculator.Adjust();
            NextAction = TraverseResultAction.ShowAdjusted;

            PanelStack.Pop();
        }
        #endregion Adjust

        #region Open

        /// <summary>
        /// Called when [can open traverse].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanOpenTraverse()
        {
            return Traverse.CanOpen();
        }

        /// <summary>
        /// Opens the traverse.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnOpenTraverse()
        {
            if (!OnCanOpenTraverse())
                return;

            // Open traverse.
            Traverse.Open();

            // Update entire traverse.
            ScanStore.Update(Traverse);

            LastSettingsOfTraverse();

            NextAction = TraverseResultAction.OpenTraverse;

            PanelStack.Pop();
        }

        /// <summary>
        /// Saves data of last setup of the traverse for quick select buttons
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void LastSettingsOfTraverse()
        {
            var setup = Traverse.IsMoved ? Traverse.GetPreviousSetup() : Traverse.GetCurrentSetup();
            var lastSetup = ScanStore.GetSetup(CurrentTraverse.ProjectId, setup.SetupId);
            var results = ScanStore.GetResults(CurrentTraverse.ProjectId, setup.SetupId);
            var lastForesightResult = results.OfType<TargetScanResult>().FirstOrDefault(e => e.Id == setup.ForesightResultId);

            double h = lastSetup.HeightOverPoint;
            Configuration.TraverseLastInstrumentHeight = h;
            if (lastForesightResult != null)
            {
                double t = lastForesightResult.Target.Height;
                Configuration.TraverseLastTargetHeight = t;
            }
        }
        #endregion Open
    }
}

/*
 * Shows the results of an adjusted traverse, with delta azimuth hidden, and lets the user undo the
 * adjustment. The unadjust command reverts the traverse calculator, sets NextAction to
 * ShowUnadjusted and pops the panel. When the panel is popped by the return button and the view
 * model was created with unadjustOnQuit, the same unadjust and NextAction change happen before
 * base pop handling.
 */
using System;
using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    /// <summary> ViewModel  for displaying adjustment results </summary>
    public class AdjustmentResultsVM : TraverseResultsBaseVM
    {
        #region fields
        /// <summary>
        /// Fixed at construction; when true, leaving via the return button reverts the adjustment.
        /// </summary>
        private bool unadjustOnQuit;
        #endregion

        #region construction

        /// <summary> Construction </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AdjustmentResultsVM(IViewContext context, Guid traverseId, bool unadjustOnQuit = false)
            : base(context, traverseId)
        {
            this.Title = string.Format(StringTable.Translate("{0}: Adjustment Results"), this.Traverse.Name);
            this.unadjustOnQuit = unadjustOnQuit;
        }
        #endregion

        #region bindings


        /// <summary> Binding to see if delta azimuth should be displayed </summary>
        public override bool ShowDeltaAzimuth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            { 
                return false; 
            }
        }

        #endregion

        #region commands

        /// <summary> Bindig if unjust action is enabled </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanUnadjustTraverse()
        {
            // Only an adjusted traverse can be unadjusted; any other status disables the command.
            return this.TraverseStatus == TraverseState.Adjusted;
        }

        /// <summary> Unadjust </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnUnadjustTraverse()
        {
            if (!this.OnCanUnadjustTraverse())
            {
                return;
            }

            // NextAction is set before the pop, so whatever handles the popped panel already sees
            // ShowUnadjusted.
            this.NextAction = TraverseResultAction.ShowUnadjusted;
            this.TraverseCalculator.Unadjust();
            this.PanelStack.Pop();
        }
        #endregion

        #region OnPopPanel

        /// <summary> Event handler if panel has been popped off </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            // Both conditions are needed: a pop that is not a return-button pop, or a view model
            // created without unadjustOnQuit, keeps the adjustment.
            if (this.ReturnButton && this.unadjustOnQuit)
            {
                this.TraverseCalculator.Unadjust();
                this.NextAction = TraverseResultAction.ShowUnadjusted;
            }

            // Runs after the optional unadjust, so the calculator and NextAction are already
            // updated when base handling starts.
            base.OnPopPanel(ref refusePopping);

        }
        #endregion
    }
}

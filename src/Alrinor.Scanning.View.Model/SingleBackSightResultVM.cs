/*
 * Setup result panel for a single backsight: OnRedo asks for a redo by setting State and popping,
 * and RedoActivity repeats the only defined target scan, optionally aimed at the newly picked
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class SingleBackSightResultVM : SetupResultVM
    {
        private List<RangeScanResult> rangeScanResults;

        public List<RangeScanResult> RangeScanResults
        {
            get { return rangeScanResults; }
            protected set { rangeScanResults = value; }
        }


        public SingleBackSightResultVM(IViewContext context) 
            : base(context)
        {
        }

        public string TargetTypeName
        {
            get { return Configuration.GetTranslatedTargetTypeName(Result.Backsights[0].Target); }
        }


        #region Redo

        public void OnRedo()
        {
            State = SetupResultVMState.RedoActivityGroup;
            PanelStack.Pop();
        }

        protected internal override void RedoActivity(SetupDefinitonVM setupDefinitonVm, SetupResultVM resultViewModel)
        {
            // Single throws unless exactly one target scan is defined.
            var tbackSight = setupDefinitonVm.DefinedTargetScans.Single();

            tbackSight.UnScan(ScanStore);

            if (this.PickedSensorDirection != null)
            {
                var dir = setupDefinitonVm.CurrentSetup.Transform(this.PickedSensorDirection);

                var dist = tbackSight.Value.GuessCenter.Distance;

                // Keeps the old guessed distance and replaces only the direction with the picked
                // one.
                tbackSight.Value.GuessCenter = Vector.FromDirDist(dir, dist);
            }

            setupDefinitonVm.TargetHeight = tbackSight.TargetHeight;

            this.CheckCompensatorAndDoAction(setupDefinitonVm.InternalExecuteSetup);
        }

        #endregion

        /// <summary>
        /// Returns NaN instead of calling calcVal unless a result, a setup and a first backsight
        /// with a measured center exist, so calcVal can dereference them without checks.
        /// </summary>
        protected double TestNoNull(Func<double> calcVal)
        {
            if (!(this.Result != null
                && this.Result.Setup != null
                && this.Result.Backsights != null
                && this.Result.Backsights.Any()
                && this.Result.Backsights[0].Scan.MeasuredCenter != null))
                return double.NaN;

            return calcVal();
        }
    }
}

/*
 * Presents a resection setup result: the easting/northing points and target ids of backsights used
 * in the calculation, toggling whether the selected backsight takes part and recalculating, and
 * commands that leave the panel to redo or add targets. The tab name and the Sigma view choice
 * decide the toolbar number, which is recomputed when TabName changes or the Sigma view is
 * switched. OnRedo and OnPickTarget store RedoBacksight, which RedoActivity later reads from the
 * result view model it is given in order to rescan that target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    public class ResectionResultVM : SetupResultVM
    {
        public ResectionResultVM(IViewContext context)
            : base(context)
        {
            PropertyChanged += new PropertyChangedEventHandler(ResectionResultVM_PropertyChanged);
        }

        public override void TabIdToToolbar(int id, ref int toolBar, ref int toolLevel)
        {
            toolBar = TabNameToToolBarNr();
        }

        /// <summary>
        /// Toolbar used on the Sigma tab for a six-parameter resection; OnChangeResultView sets it
        /// to 1 for the Carthesian view and 2 for the Polar view.
        /// </summary>
        int stdTabToolBarNr = 1;
        /// <summary>
        /// Maps TabName to a toolbar: TargetList uses 3, Sigma uses stdTabToolBarNr only for a
        /// six-parameter resection, and StnCoords, Plot, Sigma otherwise and any unlisted tab give
        /// 0.
        /// </summary>
        int TabNameToToolBarNr()
        {
            int ToolBarNr = 0;
            switch (TabName)
            {
                case "StnCoords": ToolBarNr = 0; break;
                case "Sigma":
                    {
                        if (Result.Setup != null && Result.Setup.Method == SetupMethod.Resection6Parameter)
                            ToolBarNr = stdTabToolBarNr;
                        else
                            ToolBarNr = 0;
                        break;
                    }
                case "TargetList": ToolBarNr = 3; break;
                case "Plot": ToolBarNr = 0; break;
           }
            return ToolBarNr;
        }

        /// <summary>
        /// Applies the same tab-to-toolbar mapping whenever TabName is reported changed, but an
        /// unlisted tab name leaves ToolBarNr as it was instead of setting 0.
        /// </summary>
        void ResectionResultVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "TabName")
            {
                switch (TabName)
                {
                    case "StnCoords": ToolBarNr = 0; break;
                    case "Sigma":
                        {
                            if (Result.Setup != null && Result.Setup.Method == SetupMethod.Resection6Parameter)
                                ToolBarNr = stdTabToolBarNr;
                            else
                                ToolBarNr = 0;
                            break;
                        }
                    case "TargetList": ToolBarNr = 3; break;
                    case "Plot": ToolBarNr = 0; break;
                }
            }
        }

        public IEnumerable<Point> Points
        {
            get
            {
                // Points and PointNames use the same filter over the same sequence, so the nth
                // point belongs to the nth name.
                return Result.Backsights
                    .Where(e => e.UsedForCalculation && e.MeasuredDistance != null)
                    .Select(e => new Point(e.MeasuredDistance.Easting, e.MeasuredDistance.Northing));
            }
        }
                
        public IEnumerable<string> PointNames
        {
            get
            {
                return Result.Backsights
                    .Where(e => e.UsedForCalculation && e.MeasuredDistance != null)
                    .Select(e => e.Target.Id);
            }
        }
        
        public Backsight RedoBacksight { get; protected set; }
        
        public void OnRedo()
        {
            if (!OnCanRedo()) return;
            // Remembered so RedoActivity can find the target to rescan; State is set before the
            // panel is popped.
            RedoBacksight = SelectedBacksight;
            State = SetupResultVMState.RedoActivityGroup;
            this.PanelStack.Pop();
        }

        public bool OnCanRedo()
        {
            return SelectedBacksight != null;
        }

        public override void OnPickTarget()
        {
            // Records the selected backsight before the base pick so RedoActivity can later find
            // its target.
            RedoBacksight = SelectedBacksight;
            base.OnPickTarget();
        }

        public void OnAdd()
        {
            if (!OnCanAdd()) return;
            State = SetupResultVMState.AddTargets;
            this.PanelStack.Pop();
        }

        public bool OnCanAdd()
        {
            return true;
        }

        public void OnChangeUse()
        {
            if (!OnCanChangeUse()) return;
                        
            try
            {
                // The flag is toggled first; in the error state the method returns without
                // recalculating or raising notifications, and the toggle stays in place.
                SelectedBacksight.UsedForCalculation = !SelectedBacksight.UsedForCalculation;

                if (Result.CalculateSetupResultState == CalculateSetupResultState.ErrorDuringCalculation)
                {
                    return;

                }
                else
                {
                    // Recalculates from every backsight's scan and original coordinates, not only
                    // the used ones, then raises notifications so the point, name and result
                    // bindings refresh.
                    Result.Recalculate(
                        0,
                        Result.Backsights.Select(e => e.Scan).ToArray(),
                        Result.Backsights.Select(e => e.OrgCoordinates).ToArray());

                    // Update the view.  
                    OnPropertyChanged("Points");
                    OnPropertyChanged("PointNames");
                    OnPropertyChanged("Result");
                }
            }
            catch (Exception er)
            {
                // Any exception from toggling or recalculating is shown in a message box rather
                // than passed on.
                MessageBoxOk("Error", "Setup recalculation failed ({0})", MessageBoxImage.Error, null, er.Message);
            }
        }

        public bool OnCanChangeUse()
        {
            if (SelectedBacksight == null) return false;
            if (Result.Setup == null) return false;
            // Including a backsight requires a measured center; including is otherwise always
            // allowed.
            if (!SelectedBacksight.UsedForCalculation && SelectedBacksight.MeasuredCenter == null) return false;
            if (!SelectedBacksight.UsedForCalculation) return true;

            // Excluding must leave enough backsights in use: for Resection, 3 in use gives 3 > 2
            // and allows it, leaving 2, while 2 in use is refused. A six-parameter resection needs
            // more than 3 in use, and other methods never allow exclusion.
            switch (Result.Setup.Method)
            {
                case SetupMethod.Resection6Parameter:
                    return Result.Backsights.Count(e => e.UsedForCalculation) > 3;
                case SetupMethod.Resection:
                    return Result.Backsights.Count(e => e.UsedForCalculation) > 2;
                default:
                    return false;
            }
        }

        SigmaResultView sigmaResultView;

        public SigmaResultView SigmaResultView
        {
            get
            {
                return sigmaResultView;
            }
            set
            {
                if (sigmaResultView != value)
                {
                    sigmaResultView = value;
                    OnPropertyChanged("SigmaResultView");
                }
            }
        }

        public void OnChangeResultView(string parameter)
        {
            switch (parameter)
            {
                case "Sigma":
                    // Only the "Sigma" parameter is handled. It flips between Polar and Carthesian
                    // and records the matching toolbar, then recomputes ToolBarNr so the tab shows
                    // it at once; any other view value changes nothing but the recomputation.
                    switch (this.SigmaResultView)
                    {
                        case SigmaResultView.Polar:
                            this.SigmaResultView = SigmaResultView.Carthesian;
                            stdTabToolBarNr = 1;
                            break;
                        case SigmaResultView.Carthesian:
                            this.SigmaResultView = SigmaResultView.Polar;
                            stdTabToolBarNr = 2;
                            break;
                        default:
                            break;
                    }
                    ToolBarNr = TabNameToToolBarNr();
                    break;
            }
        }

        protected internal override void RedoActivity(SetupDefinitonVM setupDefinitonVm,  SetupResultVM resultViewModel)
        {
            // resultViewModel is cast to ResectionResultVM, and Single throws unless exactly one
            // defined target scan has the backsight's target id.
            var backSight = ((ResectionResultVM)resultViewModel).RedoBacksight;
            var target = setupDefinitonVm.DefinedTargetScans.Single(e => e.Name == backSight.Target.Id);

            // When a sensor direction was picked, the guess center is moved onto that direction,
            // transformed through the current setup, and keeps its previous distance.
            if (PickedSensorDirection != null)
            {
                Direction dir = setupDefinitonVm.CurrentSetup.Transform(PickedSensorDirection);
                double dist = target.Value.GuessCenter.Distance;
                target.Value.GuessCenter = Vector.FromDirDist(dir, dist);
            }

            setupDefinitonVm.ScanTargetAndExecuteSetup(target);
        }
    }
}

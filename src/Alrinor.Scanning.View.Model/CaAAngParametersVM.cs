/*
 * View model for the angular Check & Adjust results panel. It joins the calculated angular
 * parameters with the instrument's current values into a list of differences with standard
 * deviations, and it controls how the panel is left. When the panel is popped, a confirmation is
 * shown unless the user has already agreed to save through OnSet or already accepted discarding.
 * Both yes-callbacks set their flag before popping, so the second pass through OnPopPanel goes
 * through without asking again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Model;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    public class CaAAngParametersVM : CaAViewModelBase
    {
        /// <summary>
        /// Assigned only after the parameter list has been built, so it stays unset if building the
        /// list throws.
        /// </summary>
        private readonly CaACalculationResult caaCalculationResult;
        /// <summary>
        /// Set by HandleYesResponse once the user accepts discarding, so the pop that follows is
        /// not questioned a second time.
        /// </summary>
        private bool userMovesBack;
        private ObservableCollection<CaAKinematicParameterWithQuality> parameters;
        private bool userWantsToSaveTheParameters = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CaAAngParametersVM(IViewContext context, CaACalculationResult caaCalculationResult, IEnumerable<CaAKinematicParameter> currentValues)
            : base(context)
        {
            try
            {
                // Inner join on parameter type: a calculated parameter with no matching current
                // value is left out, and a type that appears twice among the current values yields
                // two rows. Each row holds calculated minus current, e.g. calculated 0.0123 and
                // current 0.0100 give 0.0023, and it carries over the calculated standard
                // deviation unchanged.
                this.Parameters = new ObservableCollection<CaAKinematicParameterWithQuality>
                    (from currentParam in
                         caaCalculationResult.CalculatedAngularParameters
                     join currentValue in currentValues
                     on currentParam.Key equals currentValue.Type
                     select new CaAKinematicParameterWithQuality(currentParam.Key,
                         ((CaAKinematicParameter)currentParam.Value).Value - currentValue.Value,
                         currentParam.Value.StandardDeviation));

                base.Title = StringTable.Translate("Angular Check & Adjust Results@TitleBar");
                this.caaCalculationResult = caaCalculationResult;
                this.UserWantsToSaveTheParameters = false;
            }

            catch (Exception excep)
            {
                // Exceptions are only traced, so if the query failed Parameters stays null, which
                // OnCanSet treats as nothing to set.
                TraceException(excep);
            }
        }

        public ObservableCollection<CaAKinematicParameterWithQuality> Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return parameters;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An unchanged reference raises no PropertyChanged.
                if (parameters == value)
                {
                    return;
                }

                parameters = value;
                OnPropertyChanged("Parameters");
            }
        }

        /// <summary>
        /// Whether the user committed to applying the values or did he canceled somewhere in the result panels
        /// </summary>
        public bool UserWantsToSaveTheParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return userWantsToSaveTheParameters; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { userWantsToSaveTheParameters = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            try
            {
                refusePopping = false;

                // when canceling, everything is already discarded, so no confirmation is needed
                if (IsCanceling)
                {
                    base.OnPopPanel(ref refusePopping);
                    return;
                }

                // With neither flag set, the user is leaving without saving: the dialog is shown
                // and popping is refused. A yes reply pops again through HandleYesResponse with
                // userMovesBack already true.
                if (!UserWantsToSaveTheParameters && !userMovesBack)
                {
                    MessageBoxYesNo("Confirmation", "The results will be discarded. The angular parameters of your system will not be updated.\nDo you really want to continue?", HandleYesResponse);
                    refusePopping = true;
                }

                // The base handler still runs, possibly with refusePopping set to true.
                base.OnPopPanel(ref refusePopping);
            }
            catch (Exception excep)
            {
                TraceException(excep);
                return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanContinue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnContinue()
        {
            try
            {
                // OnCanContinue always returns true, so continuing just pops, and that pop still
                // passes through the confirmation in OnPopPanel.
                if (OnCanContinue() == false)
                {
                    return;
                }

                PanelStack.Pop();
            }
            catch (Exception excep)
            {
                TraceException(excep);
            }
        }
        #region Handling Set

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSet()
        {
            // Set is offered only when the join produced at least one parameter.
            return Parameters != null && Parameters.Count > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSet()
        {
            try
            {
                if (OnCanSet() == false)
                {
                    return;
                }

                // Nothing changes until the user answers yes, which runs HandleSetYesResponse.
                MessageBoxYesNo("Confirmation", "The angular system parameters of your instrument will be changed according to your Check & Adjust results." + "\n\nDo you really want to continue?", HandleSetYesResponse);
            }
            catch (Exception excep)
            {
                TraceException(excep);
                return;
            }
        }
        #endregion

        #region Handling Quit

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool OnCanQuit()
        {
            return true;
        }

        /// <summary>
        /// Replaces the base quit, which returns to the main menu, with a plain pop of this panel,
        /// so the discard confirmation in OnPopPanel applies.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnQuit()
        {
            try
            {
                if (!OnCanQuit())
                {
                    return;
                }

                PanelStack.Pop();
            }
            catch (Exception excep)
            {
                TraceException(excep);
                return;
            }
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleYesResponse()
        {
            // The flag must be set before Pop, otherwise OnPopPanel would show the discard dialog
            // again.
            userMovesBack = true;
            PanelStack.Pop();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HandleSetYesResponse()
        {
            // Marks the results as accepted before popping, so OnPopPanel lets the panel go
            // without asking.
            this.UserWantsToSaveTheParameters = true;
            PanelStack.Pop();
        }
    }
}

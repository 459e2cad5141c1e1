/*
 * Shows the instrument's current Check & Adjust kinematic parameters and lets the user reset the
 * angle, range or compensator groups to zero after a yes/no confirmation. The constructor loads
 * the parameter list from ScanControl once, filtered by whichever feature check passes, and sets
 * the three CanReset flags that the OnCanReset methods report. AngleParameters, RangeParameters
 * and CompensatorParameters are filtered from Parameters on every read, so replacing Parameters
 * also announces all three as changed. Each reset builds a list, writes it through
 * ScanControl.SetCheckAndAdjustParameters and then pops the panel. Continue and quit both return
 * to the main menu.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    // ViewModel class for Check & Adjust current parameters view

    public sealed class CaACurrParametersVM : CaAViewModelBase
    {
        #region private data

        #region servable properties containers

        /// <summary>
        /// Source list for the three grouped properties; it stays null if neither feature check in
        /// InitProperties passes.
        /// </summary>
        private ObservableCollection<CaAKinematicParameter> _parameters;

        /// <summary>
        /// These three flags are fixed once by InitProperties and are returned unchanged by the
        /// matching OnCanReset methods.
        /// </summary>
        private bool _canResetAngle;
        private bool _canResetRange;
        private bool _canResetCompensator;

        #endregion

        #endregion


        #region constructor
        public CaACurrParametersVM(IViewContext context)
            : base(context)
        {
        #region code
            // initialize sevant properties
            this.Title = StringTable.Translate("Current Check & Adjust Parameters@TitleBar");

            // An exception while loading is traced and swallowed, so construction still completes,
            // but the PropertyChanged hookup below is then skipped.
            try
            {
                InitProperties();

                // Prepare refisting on tab change
                PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(ivm_PropertyChanged);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }

        #endregion
        }
        #endregion


        #region servable properties
        public bool CanResetAngle
        {
            get { return _canResetAngle; }
            private set { _canResetAngle = value; }
        }

        public bool CanResetRange
        {
            get { return _canResetRange; }
            private set { _canResetRange = value; }
        }

        public bool CanResetCompensator
        {
            get { return _canResetCompensator; }
            private set { _canResetCompensator = value; }
        }

        public ObservableCollection<CaAKinematicParameter> Parameters
        {
            get
            {
                return _parameters;
            }
            set
            {
                if (_parameters != value)
                {
                    _parameters = value;
                    // The grouped lists are derived from this collection, so they are announced
                    // together with it.
                    OnPropertyChanged("Parameters");

                    OnPropertyChanged("AngleParameters");
                    OnPropertyChanged("RangeParameters");
                    OnPropertyChanged("CompensatorParameters");
                }
            }
        }

        #endregion

        #region private servable ropertioes
        private void InitProperties()
        {
        #region code

            // Full Check & Adjust support makes all three groups resettable and shows every
            // parameter except ReadOnlyRange. Tilt-compensator support alone shows only C1 and C2
            // and allows only the compensator reset. If neither check passes, the flags keep their
            // default false and Parameters is not set.
            if (Features.IsCheckAndAdjustSupported)
            {
                CanResetAngle = true;
                CanResetRange = true;
                CanResetCompensator = true;

                // ToList reads the controller's parameters once, before filtering them for
                // display.
                var checkAndAdjustParameters = ScanControl.GetCheckAndAdjustParameters().ToList();
                Parameters = new ObservableCollection<CaAKinematicParameter>(
                    checkAndAdjustParameters.Where(e => e.Type != CaAKinematicParameter.ParameterType.ReadOnlyRange));
            }
            else if (Environment.FeatureTable.IsCheckTiltCompensatorSupported)
            {
                CanResetAngle = false;
                CanResetRange = false;
                CanResetCompensator = true;

                var checkAndAdjustParameters = ScanControl.GetCheckAndAdjustParameters().ToList();
                Parameters = new ObservableCollection<CaAKinematicParameter>(
                    checkAndAdjustParameters.Where(e => e.Type == CaAKinematicParameter.ParameterType.C2 ||
                                                        e.Type == CaAKinematicParameter.ParameterType.C1));
            }

        #endregion
        }

        /// <summary>
        /// The angle group is HZero, VZero, Th, Tv and Tt, the same five types that ResetGuiParams
        /// writes back as zero.
        /// </summary>
        private bool IsAngle(CaAKinematicParameter.ParameterType e)
        {
        #region code
            return new[] { CaAKinematicParameter.ParameterType.HZero, CaAKinematicParameter.ParameterType.VZero,
                       CaAKinematicParameter.ParameterType.Th, CaAKinematicParameter.ParameterType.Tv, CaAKinematicParameter.ParameterType.Tt }.
                Any(x => x.Equals(e));
        #endregion
        }

        private bool IsRange(CaAKinematicParameter.ParameterType e)
        {
        #region code
            // The range group holds only GeoOffset, so ReadOnlyRange never appears in
            // RangeParameters even when it is present in Parameters.
            return new[] { CaAKinematicParameter.ParameterType.GeoOffset }.Any(x => x.Equals(e));
        #endregion
        }

        private bool IsCompensator(CaAKinematicParameter.ParameterType e)
        {
        #region code
            return new[] { CaAKinematicParameter.ParameterType.C1, CaAKinematicParameter.ParameterType.C2 }.Any(x => x.Equals(e));
        #endregion
        }

        /// <summary>
        /// This is a lazy query over Parameters, so it reflects the collection at the time it is
        /// enumerated, not at the time it is read.
        /// </summary>
        public IEnumerable<CaAKinematicParameter> AngleParameters
        {
            get { return Parameters.Where(e => IsAngle(e.Type)); }
        }

        public IEnumerable<CaAKinematicParameter> RangeParameters
        {
            get { return Parameters.Where(e => IsRange(e.Type)); }
        }

        public IEnumerable<CaAKinematicParameter> CompensatorParameters
        {
            get 
            { 
                return Parameters.Where(e => IsCompensator(e.Type)); 
            }
        }

        #endregion


        #region commands
        /// <summary>
        /// Handles this object's own PropertyChanged. When TabName changes, CompensatorParameters
        /// is announced again whichever tab is named, so the view re-reads the compensator list.
        /// </summary>
        private void ivm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        #region code
            if (e.PropertyName == "TabName")
            {
                string tabName = TabName;
                switch (tabName)
                {
                    case "Angle":
                        break;

                    case "Range":
                        break;

                    case "Compensator":
                        break;
                }
                OnPropertyChanged("CompensatorParameters");
            }
        #endregion
        }

        #region continue
        /// <summary>
        /// Always allows continuing. OnContinue checks it before leaving.
        /// </summary>
        public bool OnCanContinue()
        {
        #region code
            return true;
        #endregion
        }

        public void OnContinue()
        {
        #region code
            try
            {
                if (false == OnCanContinue())
                {
                    return;
                }
                BackToMainMenu();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        #endregion
        }
        #endregion

        #region quit
        /// <summary>
        /// Always allows quitting. OnQuit checks it before returning to the main menu.
        /// </summary>
        public override bool OnCanQuit()
        {
        #region code
            return true;
        #endregion
        }

        public override void OnQuit()
        {
        #region code
            try
            {
                if (false == OnCanQuit())
                {
                    return;
                }
                BackToMainMenu();
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        #endregion
        }
        #endregion

        #region reset
        /// <summary>
        /// Sends exactly the five angle types, each with value zero, to the controller; the list
        /// contains no other types. The displayed Parameters collection is not reloaded here.
        /// </summary>
        private void ResetGuiParams()
        {
        #region code
            List<CaAKinematicParameter> caaKinematicParameters = new List<CaAKinematicParameter>
                {
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.HZero, 0),
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.VZero, 0),
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Th, 0),
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Tv, 0),
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Tt, 0)
                };

            // store the default paramater pairs into controler
            ScanControl.SetCheckAndAdjustParameters(caaKinematicParameters);
        #endregion
        }

        /// <summary>
        /// Zeroes GeoOffset and ReadOnlyRange. ReadOnlyRange is included here even though the
        /// display list filters it out.
        /// </summary>
        private void ResetGuiParams2()
        {
        #region code
            List<CaAKinematicParameter> caaKinematicParameters = new List<CaAKinematicParameter>
                {
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.GeoOffset, 0),
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.ReadOnlyRange, 0)
                };

            // store the default paramater pairs into controler
            ScanControl.SetCheckAndAdjustParameters(caaKinematicParameters);
        #endregion
        }

        /// <summary>
        /// Reads the controller's full current list, replaces C1 and C2 with zero-valued copies and
        /// keeps every other entry, then writes the whole list back. Example: {HZero=x, C1=y, C2=z}
        /// becomes {HZero=x, C1=0, C2=0}.
        /// </summary>
        private void ResetGuiParams3()
        {
        #region code
            var existingParameters = ScanControl.GetCheckAndAdjustParameters().ToList();
            var updatedParameters = new List<CaAKinematicParameter>();

            foreach (var param in existingParameters)
            {
                switch (param.Type)
                {
                    case CaAKinematicParameter.ParameterType.C1:
                    case CaAKinematicParameter.ParameterType.C2:
                        {
                            // reset compensator offset
                            updatedParameters.Add(new CaAKinematicParameter(param.Type, 0));
                        }
                        break;

                    default:
                        {
                            // Non-compensator entries are passed back as the same objects that
                            // were read, so their values stay as they were.
                            updatedParameters.Add(param);
                        }
                        break;
                }
            }

            // store the default paramater pairs into controler
            ScanControl.SetCheckAndAdjustParameters(updatedParameters);
        #endregion
        }

        public bool OnCanResetAngleUserParameters()
        {
            return CanResetAngle;
        }

        public bool OnCanResetRangeUserParameters()
        {
            return CanResetRange;
        }

        public bool OnCanResetCompensatorUserParameters()
        {
            return CanResetCompensator;
        }

        /// <summary>
        /// Nothing is reset until the user answers yes. The yes action stores the zeroed angle
        /// values and then pops this panel; no action is given for the other answer.
        /// </summary>
        public void OnResetAngleUserParameters()
        {
            try
            {
                Action yes = () =>
                {
                    ResetGuiParams();
                    // The panel closes only after the new values have been handed to the
                    // controller.
                    PanelStack.Pop();
                };

                MessageBoxYesNo("Confirmation", "The angle parameters will be reset to the in-factory calibration.\nAll angle corrections determined and set in Check & Adjust will be lost. \nDo you want to continue?",
                    yes, null);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Same confirmation flow as the angle reset, but it calls ResetGuiParams2 to zero the
        /// range entries.
        /// </summary>
        public void OnResetRangeUserParameters()
        {
            try
            {
                Action yes = () =>
                {
                    ResetGuiParams2();
                    PanelStack.Pop();
                };

                MessageBoxYesNo("Confirmation", "The range parameters will be reset to the in-factory calibration.\nThe range parameters determined and set in Check & Adjust will be lost. \nDo you want to continue?",
                    yes, null);
            }
            catch (Exception ex)
            {
                TraceException(ex);
            }
        }

        /// <summary>
        /// Same confirmation flow, but it calls ResetGuiParams3, which zeroes only C1 and C2 and
        /// keeps every other value.
        /// </summary>
        public void OnResetCompensatorUserParameters()
        {
            try
            {
                Action yes = () =>
                {
                    ResetGuiParams3();
                    PanelStack.Pop();
                };

                MessageBoxYesNo("Confirmation", "The compensator parameters will be reset to the in-factory calibration.\nAll compensator corrections determined and set in Check & Adjust will be lost. \nDo you want to continue?",
                    yes, null);
            }

            catch (Exception ex)
            {
                TraceException(ex);
            }
        }
        #endregion

        #endregion

    }
}

/*
 * Lets the user edit the instrument's range correction offset and write it back only after
 * validation and confirmation. The constructor reads the current CorrectionQuantityRange parameter
 * from ScanControl and keeps it as both initialOffset and the editable Offset. OnSet checks the
 * magnitude limit through OnCanSet, then SetParameters has ScanControl check a one-element
 * parameter list before StoreCalibration opens a yes/no dialog. Yes runs DoubleConfirmed, which
 * writes the parameter and returns to the main menu. No runs NotConfirmed, which asks a second
 * question only when Offset differs from initialOffset, and whose own No reopens the first dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class CaARangeParametersVM : CaAViewModelBase
    {
        /// <summary>
        /// Value read at construction; ValueChanged compares Offset against it to decide whether
        /// declining the dialog would discard an edit.
        /// </summary>
        private readonly double initialOffset;

        private double offset;
        private string content;

        public CaARangeParametersVM(IViewContext context)
            : base(context)
        {
            // If reading the parameters throws, the exception is only traced and both offsets keep
            // their default of 0.0.
            try
            {
                this.Title = StringTable.Translate("Set Range Offset@TitleBar");
                this.Content =
                    StringTable.Translate("Update the system range offset of your instrument after reliable results on a reference baseline according to:\ncorrect dist. = offset + measured dist.\nConsider the sign of your setting!");
                List<CaAKinematicParameter> caAKinematicParameters = this.ScanControl.GetCheckAndAdjustParameters();
                // When no parameter of this type is returned, the editor starts at 0.0.
                var timeOffsetCaAParameter = caAKinematicParameters.FirstOrDefault(e => e.Type == CaAKinematicParameter.ParameterType.CorrectionQuantityRange);
                this.initialOffset = timeOffsetCaAParameter == null ? 0.0 : timeOffsetCaAParameter.Value;
                // Assigned through the property so the change notification shows the starting
                // value in a bound view.
                this.Offset = this.initialOffset;
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        public double Offset
        {
            get
            {
                return this.offset;
            }

            set
            {
                // Unlike Content, this setter raises the notification on every assignment, even
                // when the value is unchanged.
                this.offset = value;
                this.OnPropertyChanged("Offset");
            }
        }

        public string Content
        {
            get
            {
                return this.content;
            }

            set
            {
                if (this.content == value)
                {
                    return;
                }

                this.content = value;
                this.OnPropertyChanged("Content");
            }
        }

        public bool OnCanContinue()
        {
            return true;
        }

        public void OnContinue()
        {
            try
            {
                if (!this.OnCanContinue())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        public bool OnCanSet()
        {
            // Either sign is limited to a magnitude of 0.005: -0.005 and 0.004 pass, while 0.0051
            // fails. This check also sets or clears StatusText as a side effect.
            if (Math.Abs(this.Offset) > 0.005)
            {
                this.StatusText = StringTable.Translate("Range offset out of range");
                return false;
            }

            this.StatusText = null;
            return true;
        }

        public void OnSet()
        {
            try
            {
                if (!this.OnCanSet())
                {
                    return;
                }

                this.SetParameters();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        private bool ValueChanged()
        {
            // Exact double comparison, so editing the value and then restoring the exact initial
            // value counts as unchanged.
            return this.initialOffset != this.Offset;
        }

        private void SetParameters()
        {
            try
            {
                // One-element list holding the edited offset, used here only for the validity
                // check; DoubleConfirmed builds its own list when writing.
                var caAKinematicParameters = new List<CaAKinematicParameter>(new[]
                {
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.CorrectionQuantityRange, this.offset)
                });

                // A rejected value stops the flow in this view. With the fiber-laser feature the
                // user gets an error asking for an instrument restart; otherwise a warning is
                // shown.
                if (!this.ScanControl.CheckCheckAndAdjustParameters(caAKinematicParameters))
                {
                    if (Environment.FeatureTable.HasFiberLaser)
                    {
                        this.MessageBoxOk("Error", "Specified range offset not accepted - restart instrument!", MessageBoxImage.Error);
                    }
                    else
                    {
                        this.MessageBoxOk("Warning", "Specified range offset not accepted!", MessageBoxImage.Warning);
                    }

                    return;
                }

                // Only offsets accepted by ScanControl reach the confirmation dialog.
                this.StoreCalibration();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        private void StoreCalibration()
        {
            try
            {
                this.MessageBoxYesNo(
                    "Confirmation",
                    "The range system parameters of your instrument will be changed according to your settings.\n\nDo you really want to continue?",
                    this.DoubleConfirmed,
                    this.NotConfirmed);
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        private void NotConfirmed()
        {
            try
            {
                // With an unchanged value, cancelling goes straight back to the main menu. With an
                // edited value, a second question follows, and its No reopens StoreCalibration, so
                // the two dialogs can alternate until the user decides.
                if (this.ValueChanged())
                {
                    this.MessageBoxYesNo(
                        "Confirmation",
                        "The range parameters of your system will not be updated.\nDo you really want to continue?",
                        this.CancelConfirmed,
                        this.StoreCalibration);
                }
                else
                {
                    this.CancelConfirmed();
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        private void CancelConfirmed()
        {
            try
            {
                this.BackToMainMenu();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        private void DoubleConfirmed()
        {
            try
            {
                // The list is rebuilt from the current field when the user confirms.
                var caAKinematicParameters = new List<CaAKinematicParameter>(new[]
                {
                    new CaAKinematicParameter(CaAKinematicParameter.ParameterType.CorrectionQuantityRange, this.offset)
                });

                this.ScanControl.SetCheckAndAdjustParameters(caAKinematicParameters);
            }
            catch (Exception e)
            {
                TraceException(e);
                this.MessageBoxOk("Error", "The range parameters cannot be set due to an exception.", MessageBoxImage.Error);
            }

            // Runs after both a successful write and a caught exception, so confirming always
            // leaves this view.
            this.BackToMainMenu();
        }
    }
}

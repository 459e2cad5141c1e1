/*
 * Edits pin-code activation, the pin and its timeout by reading and writing the controller taken
 * from Environment, with no local copies. Each setter ignores a write of the current value;
 * otherwise it stores the value on the controller, marks the view model changed and raises a
 * property change. The continue command needs a six-character pin while activation is on.
 * Continuing calls SaveConfiguration only if a setter changed something, records that in Saved,
 * and pops the panel either way.
 */
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.View.Model
{
    /// <summary> View Model for the PinCode </summary>
    public class PinCodeSettingViewModel : ViewModelBase
    {
        #region fields
        /// <summary>
        /// Shared controller; all three bindings read and write it directly.
        /// </summary>
        private readonly PinCodeController controller;
        /// <summary>
        /// Set by any setter that really changes a value and never cleared, so one edit is enough
        /// for OnCont to save.
        /// </summary>
        private bool changed;
        /// <summary>
        /// Becomes true only when OnCont saved; continuing with no changes leaves it false.
        /// </summary>
        private bool saved;
        #endregion

        #region construction

        /// <summary> Constructor </summary>
        /// <param name="context"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PinCodeSettingViewModel(IViewContext context)
            : base(context)
        {
            this.controller = Environment.PinCodeController;

            Saved = false;
        }
        #endregion

        #region bindings

        /// <summary> Binding to true if the pin is successfully set </summary>
        public bool Saved
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return saved;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                saved = value;
            }
        }

        /// <summary> Binding to activate or deactivate the pin code. </summary>
        public bool IsPinCodeActivated
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.controller.Active;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Writing back the same value exits here, so it neither marks a change nor
                // notifies.
                if (this.controller.Active == value)
                {
                    return;
                }

                this.controller.Active = value;
                changed = true;
                OnPropertyChanged("IsPinCodeActivated");
            }
        }

        /// <summary> PinCode eingabe </summary>
        public string PinCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.controller.PinCode;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Strings compare by value, so rebinding the same pin text is treated as no
                // change.
                if (this.controller.PinCode == value)
                {
                    return;
                }
                
                this.controller.PinCode = value;
                    changed = true;
                OnPropertyChanged("PinCode");
            }
        }

        /// <summary> Binding for the timeout </summary>
        public int PinCodeTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.controller.Timeout;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.controller.Timeout == value)
                {
                    return;
                }

                this.controller.Timeout = value;
                    changed = true;
                OnPropertyChanged("PinCodeTimeout");
            }
        }

        #endregion

        /// <summary> Binding for command OK </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
      
                // With activation off the pin is not checked; with it on, "12345" gives false and
                // "123456" gives true.
                return !this.IsPinCodeActivated || this.PinCode.Length == 6;
        }
        /// <summary> Continues with to bypass menu panel </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            // SaveConfiguration is called only after a real edit.
            if (changed)
            {
                this.controller.SaveConfiguration();
                Saved = true;
            }

            // The panel is popped whether or not anything was saved.
            PanelStack.Pop();
        }
    }
}

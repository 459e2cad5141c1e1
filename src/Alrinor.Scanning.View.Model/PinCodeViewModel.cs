/*
 * Gates a panel behind a six-character PIN checked by the environment's PinCodeController. The
 * view binds PinCode, OnCanCont enables continuing, and OnCont validates the PIN, saves the
 * controller configuration on either outcome, and then pops the panel or updates the attempts
 * shown. PinCodeAccepted is shared with OnPopPanel, which refuses every pop until a PIN has been
 * accepted.
 */
using System;
using System.Windows;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class PinCodeViewModel : ViewModelBase
    {
        private readonly PinCodeController _pinCodeController;
        private bool _pinCodeAccepted;
        private string _pinCode;

        public PinCodeViewModel(IViewContext context)
            : base(context)
        {
            PinCodeAccepted = false;
            _pinCodeController = Environment.PinCodeController;
            StatusText = String.Format(StringTable.Translate("{0} attempts left@StatusBar"), _pinCodeController.RemainingAttempts);
        }

        public bool PinCodeAccepted
        {
            get { return _pinCodeAccepted; }
            private set { _pinCodeAccepted = value; }
        }

        public string PinCode
        {
            get { return _pinCode; }
            set
            {
                if (_pinCode == value) return;
                _pinCode = value;
                OnPropertyChanged("PinCode");
                OnPropertyChanged("PinCodeLengthValid");
            }
        }

        public bool OnCanCont()
        {
            return (PinCode != null && PinCode.Length == 6);
        }

        public void OnCont()
        {
            if (!OnCanCont()) return;

            if (_pinCodeController.Validate(PinCode))
            {
                // Must be set before Pop, because OnPopPanel refuses popping while this flag is
                // false.
                PinCodeAccepted = true;
                _pinCodeController.SaveConfiguration();
                PanelStack.Pop();
            }

            else
            {
                // Read after Validate, so the status shows the count left after this try.
                StatusText = String.Format(StringTable.Translate("{0} attempts left@StatusBar"), _pinCodeController.RemainingAttempts);
                _pinCodeController.SaveConfiguration();
                // At zero or fewer, the dialog's callback clears the whole stack before pushing
                // the unlocking-key panel, so no earlier panel stays reachable.
                if (_pinCodeController.RemainingAttempts <= 0) {
                    MessageBoxOk("Device Locked!", "A wrong pin code was entered consecutively five times. Contact suport for the unlocking key.", MessageBoxImage.Error,
                             () =>
                             {
                                 var unloadingKeyViewModel = new LoadUnlockingKeyViewModel(Context);
                                 PanelStack.Clear();
                                 PanelStack.Push(unloadingKeyViewModel);
                             }); 
                 }
                // Clearing the entry makes OnCanCont false until six characters are typed again.
                PinCode = string.Empty;                
            }
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            if (!PinCodeAccepted) refusePopping = true;
            StatusText = null;
        }
    }
}

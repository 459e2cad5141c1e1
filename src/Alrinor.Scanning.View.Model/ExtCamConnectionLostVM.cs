/*
 * Dialog offering two paths: OK pops back to the main menu or task parameter screen, and file
 * transfer runs in a pushed TransferLogVM.
 */
using System.Windows;

namespace Alrinor.Scanning.View.Model
{
    public class ExtCamConnectionLostVM : TransferLogVM
    {
        #region Constructor
        public ExtCamConnectionLostVM(IViewContext context)
            : base(context)
        { }
        #endregion

        #region Function
        public void OnOk()
        {
            PopToMainMenuOrTaskParameterVm();
        }

        public void OnTransferFiles()
        {
            var panel = new TransferLogVM(Context);
            // The panel is pushed before the transfer starts; when it closes, its Finished flag is
            // copied to this dialog.
            PanelStack.Push(panel, () =>
            {
                Finished = panel.Finished;
            });
            panel.OnTransferFiles();
        }
        #endregion
    }
}

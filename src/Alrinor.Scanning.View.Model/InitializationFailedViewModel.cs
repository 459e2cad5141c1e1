/*
 * Lets the user restart scan control or transfer files, with the transfer running in its own
 * pushed transfer-log panel.
 */
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
  public class InitializationFailedViewModel : TransferLogVM
  {
    public InitializationFailedViewModel(IViewContext context)
      : base(context)
    {
    }

    public void OnOk()
    {
      ScanControl.Restart();
    }

    public override void OnTransferFiles()
    {
      var transferLogVm = new TransferLogVM(Context);
      // The lambda copies the pushed panel's Finished value back onto this panel.
      PanelStack.Push(transferLogVm, () => Finished = transferLogVm.Finished);
      transferLogVm.OnTransferFiles();
    }
  }
}

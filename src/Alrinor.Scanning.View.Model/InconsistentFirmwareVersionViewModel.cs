/*
 * On OK, pushes the system-file transfer panel, and clears the whole panel stack if that push
 * throws. A file transfer is delegated to a nested log-transfer panel pushed on the stack; its
 * Finished flag is copied back through the callback given to Push.
 */
using System;

namespace Alrinor.Scanning.View.Model
{
    public class InconsistentFirmwareVersionViewModel : TransferLogVM
    {
        public InconsistentFirmwareVersionViewModel(IViewContext context)
            : base (context)
        { }

        public void OnOk()
        {
            try
            {
                PanelStack.Push(new TransferSystemFilesVM(Context), null);
            }
            catch (Exception e)
            {
                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Critical, 0, "Could not push TransferSystemFiles panel: {0}", e);
                PanelStack.Clear();
            }
        }

        public override void OnTransferFiles()
        {
            var innerVm = new TransferLogVM(Context);
            PanelStack.Push(innerVm, () => { Finished = innerVm.Finished; });
            innerVm.OnTransferFiles();
        }
    }


}

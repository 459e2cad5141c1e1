/*
 * A message panel: OK returns to the main menu or task parameters, and transfer runs in a child
 * log panel.
 */
namespace Alrinor.Scanning.View.Model
{
    public class WarmUpScreenMessageVM : TransferLogVM
    {
        public WarmUpScreenMessageVM(IViewContext context)
            : base(context)
        {
        }

        public void OnOk()
        {
            PopToMainMenuOrTaskParameterVm();
        }

        public override void OnTransferFiles()
        {
            var child = new TransferLogVM(Context);
           

            // Closing the child copies its Finished value here.
            PanelStack.Push(
                child,
                () => Finished = child.Finished);
            child.OnTransferFiles();
        }
    }
}

/*
 * Delegate receiving the IPanelStack sender and an IViewModelBase view model.
 */
namespace Alrinor.Scanning.View.Model {
    public delegate void PanelPushedHandler(IPanelStack sender, IViewModelBase viewModel);
}

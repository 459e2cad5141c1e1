namespace Alrinor.Scanning.View.Model.Free_Station
{
    /// <summary>
    /// A free-station setup panel; the main window hands it the scale-factor command while it is on top.
    /// </summary>
    public class FreeStationVM : ViewModelBase
    {
        public FreeStationVM(IViewContext context)
            : base(context)
        {
        }

        public void OnDefineScaleFactor()
        {
            PanelStack.Push(new ScaleFactorVM(Context), null);
        }
    }
}

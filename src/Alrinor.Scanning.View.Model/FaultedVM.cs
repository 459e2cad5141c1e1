namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The screen shown when the scanner reports a fault that has no screen of its own: log export and restart, as after a failed initialisation.
    /// </summary>
    public class FaultedVM : InitializationFailedViewModel
    {
        public FaultedVM(IViewContext context)
            : base(context)
        {
        }
    }
}

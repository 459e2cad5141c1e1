namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// The screen kept on the stack while the scanner shuts down after it was switched off; it offers no command.
    /// </summary>
    public class ShutDownVM : ViewModelBase
    {
        public ShutDownVM(IViewContext context)
            : base(context)
        {
            Title = StringTable.Translate("Shut down@TitleBar");
        }
    }
}

namespace Alrinor.Scanning.View.Model
{
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.CommonGUI.Model;

    public class ToolsMenuVM : ToolsMenuBaseVM
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ToolsMenuVM(IViewContext context)
            : base(context)
        {
        }
    }
}

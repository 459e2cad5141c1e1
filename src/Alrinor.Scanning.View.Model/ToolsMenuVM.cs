/*
 * Tools menu view model whose constructor only passes the view context to ToolsMenuBaseVM.
 */
namespace Alrinor.Scanning.View.Model
{
    using System.Runtime.CompilerServices;

    public class ToolsMenuVM : ToolsMenuBaseVM
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ToolsMenuVM(IViewContext context)
            : base(context)
        {
        }
    }
}

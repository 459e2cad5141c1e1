/*
 * Simple-mode tools menu that adds no behavior of its own to ToolsMenuBaseVM.
 */
namespace Alrinor.Scanning.View.Model
{
    public class ToolsMenuSimpleModeVM : ToolsMenuBaseVM
    {
        public ToolsMenuSimpleModeVM(IViewContext context)
            : base(context)
        {
        }
    }
}

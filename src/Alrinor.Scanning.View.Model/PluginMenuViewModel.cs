/*
 * Builds a menu of plugins from the plugin catalog, keeping each part whose first export has the
 * given contract name. Opening an item creates its view model and pushes it onto the panel stack.
 * Any failure while doing so is shown in an error message box.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class PluginMenuViewModel : ViewModelBase
    {
        [DebuggerStepThrough]
        public PluginMenuViewModel(IViewContext context, string contractName): base(context)
        {
            PluginMenuItems = new List<PluginMenuItem>();
            foreach (var part in Environment.PluginCatalog.Parts)
            {
                // Only the first export of each part is checked; parts with no exports are
                // skipped.
                var firstExport = part.ExportDefinitions.FirstOrDefault();
                if (firstExport == null || firstExport.ContractName != contractName)
                {
                    continue;
                }
                PluginMenuItems.Add(new PluginMenuItem(part));
            }
        }

        public List<PluginMenuItem> PluginMenuItems
        {
            get;
            private set;
        }

        [DebuggerStepThrough]
        public virtual void OnOpen(PluginMenuItem menuItem)
        {
            if (!OnCanOpen(menuItem))
                return;

            // An exception while creating or pushing the plugin's view model is turned into an
            // error message box that shows the exception text, rather than being passed on.
            try
            {
                ViewModelBase viewModel = menuItem.CreateViewModel();
                PanelStack.Push(viewModel);
            }
            catch (System.Exception e)
            {
                MessageBoxOk("Error", "Open plugin failed ({0})", MessageBoxImage.Error, null, e.Message);
            }
        }

        [DebuggerStepThrough]
        public virtual bool OnCanOpen(PluginMenuItem menuItem)
        {
            // Any non-null item can be opened.
            return menuItem != null;
        }
    }
}

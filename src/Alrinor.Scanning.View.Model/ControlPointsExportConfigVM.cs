/*
 * Holds one setting for control-point export, whether targets are included, starting from the
 * stored configuration value. OnContinue writes the value back and saves the configuration only
 * when it differs from the stored one, then pops the panel stack.
 */
using System.Xml.Serialization;

namespace Alrinor.Scanning.View.Model
{
    public class ControlPointsExportConfigVM : ViewModelBase
    {
        private bool _includeTargets;

        public ControlPointsExportConfigVM(IViewContext context)
            : base(context)
        {
            _includeTargets = Configuration.IncludeTargetsInCtrlPointExport;
        }

        public bool IncludeTargets
        {
            get
            {
                return _includeTargets;
            }
            set
            {
                // Setting an equal value returns early, so PropertyChanged is raised only on a
                // real change.
                if (_includeTargets == value)
                {
                    return;
                }
                _includeTargets = value;
                OnPropertyChanged("IncludeTargets");
            }
        }

        public void OnContinue()
        {
            if (IncludeTargets != Configuration.IncludeTargetsInCtrlPointExport)
            {
                Configuration.IncludeTargetsInCtrlPointExport = IncludeTargets;
                Context.SaveConfiguration();
            }
            PanelStack.Pop();
        }
    }
}

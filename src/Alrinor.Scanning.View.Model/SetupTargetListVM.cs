/*
 * Lists the defined backsight targets with the first one selected, and lets the user delete, edit
 * or view the selected target, or continue by popping the panel. Editing and whether it is allowed
 * are left to the IOnWork supplied by the owner. Viewing opens a target viewer over every scanned
 * target.
 */
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
  public class SetupTargetListVM : ViewModelBase
  {
    public SetupTargetListVM(IViewContext context, BacksightTargetItems definedTargetScans, IOnWork doEdit) : base(context)
    {
      onWork = doEdit;
      DefinedTargetScans = definedTargetScans;
      // FirstOrDefault leaves the selection null for an empty list, which disables delete and
      // view.
      this.SelectedTarget = System.Linq.Enumerable.FirstOrDefault(DefinedTargetScans);
    }

    public BacksightTargetItems DefinedTargetScans
    {
      get { return definedTargetScans; }
      private set { definedTargetScans = value; }
    }
    public BacksightTargetItem SelectedTarget
    {
      get { return selectedTarget; }
      set
      {
        if (selectedTarget == value)
        {
          return;
        }
        selectedTarget = value;
        OnPropertyChanged("SelectedTarget");
      }
    }
    public string PanelInfo
    {
      get { return "Target Definition"; }
    }
        public string CommandScanButtonText
        {
            get { return "Meas"; }
        }
    #region Command

    #region Delete

    public bool OnCanDelete()
    {
      return selectedTarget != null;
    }
    public void OnDelete()
    {
      if (!OnCanDelete())
      {
        return;
      }
      // The target id fills the {0} placeholder; only Yes runs DeleteSelectedTarget, and No does
      // nothing.
      MessageBoxYesNo(
          "Confirmation",
          "Do you really want to delete the target {0}?",
          DeleteSelectedTarget,
          null,
          selectedTarget.Target.Id);
    }

    #endregion

    #region Continue

    public void OnCont()
    {
      Environment.PanelStack.Pop();
    }

    #endregion
        #region Edit
        public bool OnCanEdit()
        {
            return onWork.CanStaticEdit(selectedTarget);
        }
        public void OnEdit()
        {
            if (!OnCanEdit())
            {
                return;
            }
            onWork.StaticEdit(DefinedTargetScans, SelectedTarget);
        }
        #endregion
        #region View
        public bool OnCanView()
    {
      // Viewing needs a scan result, so targets still in the NotScanned state are excluded.
      return selectedTarget != null && selectedTarget.MeasuredCenter != TargetScanResultState.NotScanned;
    }
    public void OnView()
    {
      if (!OnCanView())
      {
        return;
      }
      // The viewer receives every scanned target together with the selected target's result.
      var details = new TargetViewerVM(Context, DefinedTargetScans.AllScanned().ToArray(), SelectedTarget.GetTargetScanResult);
      PanelStack.Push(details, null);
    }
    #endregion     
    #endregion

    private void DeleteSelectedTarget()
    {
      var selected = selectedTarget;
      // The scan is withdrawn from the scan store before the item leaves the list. The selection
      // is then cleared, so delete stays disabled until the user picks another target.
      selected.UnScan(Environment.ScanStore);
      DefinedTargetScans.Remove(selected);
      SelectedTarget = null;
    }
    /// <summary>
    /// Implemented by the panel's owner; SetupTargetPickingVM also uses SetLastCamereaPosition to
    /// pass on the camera direction before leaving for a scan.
    /// </summary>
    public interface IOnWork
    {
      void StaticEdit(IEnumerable<BacksightTargetItem> editedTargetScanDefinitions, BacksightTargetItem selectedTarget);
      bool CanStaticEdit(BacksightTargetItem selected);
        void SetLastCamereaPosition(Direction camDir);
    }
    readonly IOnWork onWork;
    BacksightTargetItem selectedTarget;
    BacksightTargetItems definedTargetScans;
  }
}

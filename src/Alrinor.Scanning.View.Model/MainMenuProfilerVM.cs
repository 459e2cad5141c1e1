/*
 * Main menu used in profiler mode, as chosen by MainMenuBaseVM.Create. Each command pushes a fixed
 * submenu panel onto the panel stack. When the panel becomes visible, it publishes a tooltip list
 * that shows the current project name.
 */
using System.Collections.Generic;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
  public class MainMenuProfilerVM : MainMenuBaseVM
  {
    public MainMenuProfilerVM(IViewContext context) : base(context)
    {
    }

    /// <summary>
    /// As an iterator, its checks run each time the list is enumerated, not at assignment. It
    /// yields the project entry only when an environment and a current setup exist; otherwise the
    /// sequence is empty.
    /// </summary>
    private IEnumerable<KeyValuePair<object, object>> ToolTip
    {
      get
      {
        if (Environment != null)
        {
          var setup = Environment.ScanControl.GetCurrentSetup();

          if (setup != null)
          {
            yield return
              new KeyValuePair<object, object>(StringTable.Translate("Project@ToolTip"), Environment.CurrentProject.Name);
          }
        }
        yield break;
      }
    }

    public override void OnPanelTurnedVisible()
    {
      base.OnPanelTurnedVisible();
      Environment.ToolTipList = ToolTip;
    }

    public void OnManage()
    {
        PanelStack.Push(new ManageVM(Context));
    }

    public void OnStatus()
    {
        PanelStack.Push(new StatusMenuVM(Context));
    }

    public void OnConfig()
    {
        PanelStack.Push(new ConfigMenuSimpleModeVM(Context));
    }

    public void OnTools()
    {
        PanelStack.Push(new ToolsMenuSimpleModeVM(Context));
    }

  }
}

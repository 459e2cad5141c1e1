using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model {
  /// <summary>
  /// The main menu of the software.
  /// </summary>
  public class MainMenuVM : MainMenuBaseVM
  {
    #region constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="MainMenuVM"/> class. This is the start screen of the application, if no schema file for an error message was found. 
    /// All submenus and other functions can be called with this class.
    /// </summary>
    /// <param name="context">The context.</param>
    public MainMenuVM(IViewContext context)
      : base(context)
    {
    }

    #endregion

    // provide tool-tipps for the main status display
    IEnumerable<KeyValuePair<Object, Object>> ToolTip
    {
      get
      {
        ViewEnvironment mEnvironment = Environment;
        if (mEnvironment != null)
        {
          // try to retrieve current scan world
          Setup lSetup = null;
          // then use the latest project setup
          try
          {
            lSetup = mEnvironment.ScanControl.GetCurrentSetup();
            // check if the project has been loaded
            if (mEnvironment.ScanControl != null && (lSetup == null || lSetup.ProjectId != mEnvironment.CurrentProject.Id))
            {
              lSetup = mEnvironment.CurrentProject.Setups.OrderByDescending(e => e.TimeStamp).FirstOrDefault();
            }
          }
          catch {}

          if (lSetup != null)
          {
            yield return new KeyValuePair<Object, Object>(StringTable.Translate("Project@ToolTip"), mEnvironment.CurrentProject.Name);
            yield return new KeyValuePair<Object, Object>(StringTable.Translate("Station@ToolTip"), lSetup.StationPoint.Name);
            yield return new KeyValuePair<Object, Object>(StringTable.Translate("ScanWorld@ToolTip"), lSetup.Name);
          }
        }
      }
    }

    /// <summary>
    /// Calls the panel (MainMenuVM) that is displayed all the time.
    /// </summary>
    public override void OnPanelTurnedVisible()
    {
      base.OnPanelTurnedVisible();

      // set tooltipps
      Environment.ToolTipList = ToolTip;
    }

    #region call functions of submenus

    /// <summary>
    /// Calls the panel ScanMenuVM.
    /// </summary>
    public void OnScan()
    {
      PanelStack.Push(new ScanMenuVM(Context));
    }

    /// <summary>
    /// Calls the panel for managing projects.
    /// </summary>
    public void OnManage()
    {
      PanelStack.Push(new ManageMenuVM(Context));
    }

    /// <summary>
    /// Calls the panel for status displays.
    /// </summary>
    public void OnStatus()
    {
      PanelStack.Push(new StatusMenuVM(Context));
    }

    /// <summary>
    /// Calls the panel for configurating the instrument.
    /// </summary>
    public void OnConfig()
    {
      PanelStack.Push(new ConfigMenuVM(Context));
    }

    /// <summary>
    /// Calls the panel with the tools. 
    /// </summary>
    public void OnTools()
    {
      PanelStack.Push(new ToolsMenuVM(Context));
    }

    /// <summary>
    /// Calls the screen for starting a traverse.
    /// </summary>
    public void OnTraverse()
    {
      PanelStack.Push(new TraverseBeginVM(Context));
    }

    #endregion
  }
}

using System;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// represents a target id config view model.
  /// </summary>
  public sealed class TargetIdConfigVM : ViewModelBase
  {
    private string targetIdPrefix = string.Empty;
    private bool popPanelReleased;

    /// <summary>
    /// Creates a new instance of the TargetIdConfigVM class.
    /// </summary>
    public TargetIdConfigVM(IViewContext context) : base(context)
    {
      targetIdPrefix = Configuration.TargetIdPrefix;
    }

    /// <summary>
    /// Gets or sets the target id prefix.
    /// </summary>
    public string TargetIdPrefix
    {
      get { return this.targetIdPrefix; }
      set
      {
        // remove whitespaces at the start and the end of the target id
        var trimmedTargetId = value.Trim();
        if (this.targetIdPrefix == trimmedTargetId)
        {
          return;
        }

        // set new trimmed target id
        this.targetIdPrefix = trimmedTargetId;
        this.OnPropertyChanged("TargetIdPrefix");
      }
    }

    /// <summary>
    /// Checks if the values of the config view model has changed.
    /// </summary>
    private bool HasChanges
    {
      get { return Configuration.TargetIdPrefix != this.TargetIdPrefix; }
    }

    #region Over-ridable Methods
    /// <summary>
    /// Called when the panel will be poped from stack.
    /// </summary>
    /// <param name="refusePopping"> Set to false to stop popping.</param>
    public override void OnPopPanel(ref bool refusePopping)
    {
      // check if configuration has been changed
      if (this.popPanelReleased)
      {
        return;
      }
      if (!this.HasChanges)
      {
        return;
      }

      // are you sure? 
      Action okAction = new Action(
        () =>
      {
        this.popPanelReleased = true;
        this.PanelStack.Pop();
      });
      this.MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", okAction);
      refusePopping = true;
    }
    #endregion

    #region Commands
    /// <summary>
    /// Checks if the continue operation is possible.
    /// </summary>
    public bool OnCanCont()
    {
      return ViewModelBase.IsValidPrefix(this.TargetIdPrefix);
    }

    /// <summary>
    /// Called if a configuration is saved.
    /// </summary>
    public void OnCont()
    {
      // done?
      if (!this.OnCanCont())
      {
        return;
      }

      // write new configuration peremently
      if (this.HasChanges)
      {
        Configuration.TargetIdPrefix = this.TargetIdPrefix;
        this.Context.SaveConfiguration();
      }

      // pop panel
      this.PanelStack.Pop();
    }

    /// <summary>
    /// Called when the update of the view content is necessary.
    /// </summary>
    public override void UpdateView()
    {
      // do pre conditions fail
      this.StatusText = ViewModelBase.IsValidPrefix(this.TargetIdPrefix) ? null : StringTable.Translate("Invalid characters in Target Id prefix!@StatusBar");
    }
    #endregion
  }
}

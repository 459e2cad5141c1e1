/*
 * Lists target types from a working copy of the configuration and lets the user add, edit, hide or
 * restore them, then either save or discard that copy. The constructor clones Configuration into
 * _guiConfig and builds TargetTypesHlp by wrapping each type from GetTargetTypes in a TargetTypeH.
 * CreateTypeList is also passed to PanelStack.Push as the callback for the new/edit panel, so the
 * list is rebuilt and the earlier selection is restored by name. OnCont makes the copy the
 * context's configuration and saves it, while _valid decides whether popping the panel saves.
 */
using Alrinor.Scanning.Data;
using System;
using System.Linq;
//-----------------------------------------------------------------------------

namespace Alrinor.Scanning.View.Model
{
  //=============================================================================

  public class TargetsVM : ViewModelBase
  {
    #region private data

    /// <summary>
    /// Working copy that delete and default change; it becomes Context.Configuration only in
    /// OnCont.
    /// </summary>
    private readonly ViewConfiguration _guiConfig;
    /// <summary>
    /// Becomes true on every list rebuild and false after cancel or continue. OnPopPanel saves only
    /// while it is true.
    /// </summary>
    private bool _valid;

    #region servable properties containers

    private TargetTypeH _selectedTarget;
    private bool _isTypeDisplayed;
    private TargetTypeH[] _targetTypesHlp;

    #endregion

    #endregion

    #region servable properties

    public TargetTypeH[] TargetTypesHlp
    {
      get { return _targetTypesHlp; }
      private set {_targetTypesHlp = value; }
    }

    #endregion

    #region constructor

    //***************************************************************************
    public TargetsVM( IViewContext context )
      : base( context )
    {
    //-------------------------------------------------------------------------
      _guiConfig = Configuration.Clone( true );
      CreateTypeList();
    }

    //***************************************************************************
    private void CreateTypeList()
    {
    //-------------------------------------------------------------------------
      string oldType = _selectedTarget != null ? _selectedTarget.Name : null;
      // The selection is cleared because the old wrapper is discarded; the name captured above is
      // used to pick the matching new wrapper.
      _selectedTarget = null;

      // Copies the user types from Configuration into the working copy, so user types changed
      // there since the clone appear in the list.
      _guiConfig.UserTypes = Configuration.UserTypes;
      var types = _guiConfig.GetTargetTypes().ToList();
      var allTypes = (from t in types select new TargetTypeH(t)).ToList();
      TargetTypesHlp = allTypes.ToArray();
      _valid = true;
      OnPropertyChanged( "TargetTypesHlp" );

      if( null != oldType )
      {
        // Example: if "A" was selected and still exists, the new wrapper named "A" is selected. If
        // "A" is gone, FirstOrDefault returns null and nothing is selected.
        SelectedTarget = TargetTypesHlp.FirstOrDefault(e => e.Name == oldType);
      }
    }

    public TargetTypeH SelectedTarget
    {
      get { return _selectedTarget; }
      set
      {
        if( value != _selectedTarget )
        {
          _selectedTarget = value;
          OnPropertyChanged( "SelectedTarget" );
        }
      }
    }

    public bool IsTypeDisplayed
    {
      get { return _isTypeDisplayed; }
      set
      {
        if( _isTypeDisplayed != value )
        {
          _isTypeDisplayed = value;
          OnPropertyChanged( "IsTypeDisplayed" );
        }
      }
    }

    #endregion

    #region commands

    //***************************************************************************
    public void OnNew()
    {
    //-------------------------------------------------------------------------
      PanelStack.Push( new NewOrEditTargetVM( Context, null ), CreateTypeList );
    }

    //***************************************************************************
    public void OnEdit()
    {
    //-------------------------------------------------------------------------
      PanelStack.Push( new NewOrEditTargetVM( Context, SelectedTarget ), CreateTypeList );
    }

    //***************************************************************************
    public bool OnCanEdit()
    {
    //-------------------------------------------------------------------------
      return (null != SelectedTarget && TargetClass.User ==
        SelectedTarget.Class);
    }

    //***************************************************************************
    public void OnDelete()
    {
    //-------------------------------------------------------------------------
      if(! OnCanDelete())
      {
        return;
      }

      // Runs only on yes. The selection is cleared before CreateTypeList so that the hidden type
      // is not looked up again by name.
      Action yes = delegate() {
        _guiConfig.HideTargetType( SelectedTarget );
        SelectedTarget = null;
        CreateTypeList();
      };

      MessageBoxYesNo( "Confirmation",
        "Do you really want to delete the target {0}?", yes,
        null, SelectedTarget != null ? SelectedTarget.Name : null );
    }

    //***************************************************************************
    public bool OnCanDelete()
    {
    //-------------------------------------------------------------------------
      return null != SelectedTarget;
    }

    //***************************************************************************
    public void OnMore()
    {
    //-------------------------------------------------------------------------
      IsTypeDisplayed = !IsTypeDisplayed;
    }

    //***************************************************************************
    public void OnDefault()
    {
    //-------------------------------------------------------------------------
      bool yes = _guiConfig.ShowEnabledSystemTargetTypes();
      // The list is rebuilt only when ShowEnabledSystemTargetTypes reports true.
      if( yes )
      {
        CreateTypeList();
      }
    }

    //***************************************************************************
    public void OnCancel()
    {
    //-------------------------------------------------------------------------
      _valid = false;
      // _valid is cleared first, so OnPopPanel does not save if it runs during the return.
      BackToMainMenu();
    }

    //***************************************************************************
    public void OnCont()
    {
    //-------------------------------------------------------------------------
      Context.Configuration = _guiConfig;
      // The working copy was just assigned above, so this save writes the user's edits.
      Context.SaveConfiguration();
      // _valid is cleared so that the pop that follows does not save a second time.
      _valid = false;
      BackToMainMenu();
    }

    //***************************************************************************
    public override void OnPopPanel( ref bool refusePopping )
    {
    //-------------------------------------------------------------------------
      if( _valid )
      {
        // Saves Context's current configuration, not _guiConfig; the working copy becomes that
        // configuration only through OnCont.
        Context.SaveConfiguration();
      }

      base.OnPopPanel( ref refusePopping );
    }
  }
    #endregion
  //=============================================================================
}

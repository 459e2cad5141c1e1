/*
 * Edits working copies of the station id prefix and the standard setup config type. Both copies
 * are loaded from Configuration when the view model is built and stay local until OnCont. OnCont
 * writes them back, saves through the context and pops the panel, but only when the prefix passes
 * IsValidPrefix. Leaving the panel any other way while a value differs from Configuration asks for
 * confirmation first.
 */
using System;

using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
  public class StationIdConfigVM : ViewModelBase
  {
    private string stationIdPrefix = "Station-";
    private StdSetupConfigType stdSetupConfig;
    private bool showStdSetupConfigType;
    private bool canceled;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public StationIdConfigVM(IViewContext context, bool showStdSetupConfigType = true)
      : base(context)
    {
      this.StdSetupConfig = Configuration.StdSetupConfig;
      this.StationIdPrefix = Configuration.StationIdPrefix;
      this.ShowStdSetupConfigType = showStdSetupConfigType;
    }

    
    public string StationIdPrefix
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.stationIdPrefix;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The comparison uses the trimmed text, so " A " counts as equal to "A". A blank or
        // whitespace-only entry falls back to the default "Station-".
        string str = value.Trim();
        if (this.stationIdPrefix == str)
          return;
        this.stationIdPrefix = string.IsNullOrEmpty(str) ? "Station-" : str;
        this.OnPropertyChanged("StationIdPrefix");
      }
    }

    
    public bool ShowStdSetupConfigType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.showStdSetupConfigType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      private set
      {
        this.showStdSetupConfigType = value;
      }
    }

    
    public StdSetupConfigType StdSetupConfig
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.stdSetupConfig;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (this.stdSetupConfig == value)
          return;
        this.stdSetupConfig = value;
        this.OnPropertyChanged("StdSetupConfig");
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void OnPopPanel(ref bool refusePopping)
    {
      // Popping proceeds without asking when the user already confirmed discarding (canceled) or
      // when neither value differs from Configuration.
      if (this.canceled || !(Configuration.StationIdPrefix != this.StationIdPrefix || Configuration.StdSetupConfig != this.StdSetupConfig))
        return;
      this.MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", (Action) (() =>
      {
        // canceled is set before Pop so that OnPopPanel, if run again for this pop, returns early
        // instead of asking a second time.
        this.canceled = true;
        this.PanelStack.Pop();
      }), (Action) null);
      // The current pop is refused while the question is open. The No answer is null, so choosing
      // it keeps the panel and its edits.
      refusePopping = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool OnCanCont()
    {
      return ViewModelBase.IsValidPrefix(this.StationIdPrefix);
    }

    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnCont()
    {
      // OnCont rechecks the prefix itself, so an invalid prefix is never written to Configuration
      // or saved.
      if (!this.OnCanCont())
        return;
      Configuration.StdSetupConfig = this.StdSetupConfig;
      Configuration.StationIdPrefix = this.StationIdPrefix;
      this.Context.SaveConfiguration();
      this.PanelStack.Pop();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void UpdateView()
    {
      this.StatusText = !ViewModelBase.IsValidPrefix(this.StationIdPrefix) ? StringTable.Translate("Invalid characters in Station Id prefix!@StatusBar") : null;
    }
  }
}

/*
 * Holds an editable copy of the traverse settings from the shared view configuration, so a panel
 * can change them without touching that configuration until the user continues. The constructor
 * copies each value in through its property setter. Each setter raises a property-changed
 * notification only when the value really changes. OnCont writes every value back, saves the
 * configuration and pops the panel, but only once both Id prefixes pass IsValidPrefix. UpdateView
 * reports the first invalid prefix in the status bar.
 */
using System;

namespace Alrinor.Scanning.View.Model
{
  public class TraverseConfigurationVM : ViewModelBase
  {
    public TraverseConfigurationVM(IViewContext context)
      : base(context)
    {
      // Field initializers have already set the defaults. These setters overwrite them and raise a
      // change notification only for values that differ from those defaults.
      ViewConfiguration conf = Configuration;

      this.TraverseTwoFaces = conf.TraverseTwoFaces;
      this.TraversePosCheck = conf.TraversePosCheck;
      this.TraversePosLimit = conf.TraversePosLimit;
      this.TraverseHtCheck = conf.TraverseHtCheck;
      this.TraverseHtLimit = conf.TraverseHtLimit;
      this.TraverseIdPrefix = conf.TraverseIdPrefix;
      this.ForesightIdPrefix = conf.ForesightIdPrefix;
      this.TraversePlotShowStationId = conf.TraversePlotShowStationId;
      this.TraversePlotShowSideShot = conf.TraversePlotShowSideShot;
      this.TraverseMeasSequence = conf.TraverseMeasSequence;

      TabName = "KnownBS";
    }

    /// <summary>
    /// True only when both prefixes pass IsValidPrefix. OnCont repeats this test, so a continue
    /// command gated here and the save path agree.
    /// </summary>
    public bool OnCanCont()
    {
      return IsValidPrefix(TraverseIdPrefix) && IsValidPrefix(ForesightIdPrefix);
    }

    public void OnCont()
    {
      // Returning early leaves Configuration untouched and the panel open, so an invalid prefix is
      // never written or saved.
      if (!OnCanCont())
        return;

      Configuration.TraverseTwoFaces = this.TraverseTwoFaces;
      Configuration.TraversePosCheck = this.TraversePosCheck;
      Configuration.TraversePosLimit = this.TraversePosLimit;
      Configuration.TraverseHtCheck = this.TraverseHtCheck;
      Configuration.TraverseHtLimit = this.TraverseHtLimit;
      Configuration.TraverseIdPrefix = this.TraverseIdPrefix;
      Configuration.ForesightIdPrefix = this.ForesightIdPrefix;
      Configuration.TraversePlotShowStationId = this.TraversePlotShowStationId;
      Configuration.TraversePlotShowSideShot = this.TraversePlotShowSideShot;
      Configuration.TraverseMeasSequence = this.TraverseMeasSequence;

      // Saving comes after all ten assignments so the saved configuration holds the edited values.
      // Popping comes last, so the panel closes only once they are stored.
      Context.SaveConfiguration();
      PanelStack.Pop();
    }

    public bool TraverseTwoFaces
    {
      get
      {
        return mTraverseTwoFaces;
      }
      set
      {
        if (mTraverseTwoFaces == value)
          return;

        mTraverseTwoFaces = value;

        OnPropertyChanged("TraverseTwoFaces");
      }
    }

    public bool TraversePosCheck
    {
      get
      {
        return mTraversePosCheck;
      }
      set
      {
        if (mTraversePosCheck == value)
          return;

        mTraversePosCheck = value;

        OnPropertyChanged("TraversePosCheck");
      }
    }

    public double TraversePosLimit
    {
      get
      {
        return mTraversePosLimit;
      }
      set
      {
        // Differences below 0.000001 count as no change. Setting 0.0150000005 over 0.015 keeps the
        // old value and raises no notification.
        if (Math.Abs(mTraversePosLimit - value) < 0.000001)
          return;

        mTraversePosLimit = value;

        OnPropertyChanged("TraversePosLimit");
      }
    }

    public bool TraverseHtCheck
    {
      get
      {
        return mTraverseHtCheck;
      }
      set
      {
        if (mTraverseHtCheck == value)
          return;

        mTraverseHtCheck = value;

        OnPropertyChanged("TraverseHtCheck");
      }
    }

    public double TraverseHtLimit
    {
      get
      {
        return mTraverseHtLimit;
      }
      set
      {
        // Uses the same tolerance as TraversePosLimit.
        if (Math.Abs(mTraverseHtLimit - value) < 0.000001)
          return;

        mTraverseHtLimit = value;

        OnPropertyChanged("TraverseHtLimit");
      }
    }

    public string TraverseIdPrefix
    {
      get
      {
        return mTraverseIdPrefix;
      }
      set
      {
        // The value is trimmed before it is compared and stored, so " Trav- " is stored as "Trav-"
        // and setting it again raises nothing. The value must not be null, since Trim is called on
        // it.
        string nvalue = value.Trim();
        if (mTraverseIdPrefix == nvalue)
          return;
        mTraverseIdPrefix = nvalue;

        OnPropertyChanged("TraverseIdPrefix");
      }
    }

    public string ForesightIdPrefix
    {
      get
      {
        return mForesightIdPrefix;
      }
      set
      {
        // Trimmed and compared the same way as TraverseIdPrefix.
        string nvalue = value.Trim();
        if (mForesightIdPrefix == nvalue)
          return;
        mForesightIdPrefix = nvalue;

        OnPropertyChanged("ForesightIdPrefix");
      }
    }

    public bool TraversePlotShowStationId
    {
      get
      {
        return mTraversePlotShowStationId;
      }
      set
      {
        if (mTraversePlotShowStationId == value)
          return;

        mTraversePlotShowStationId = value;

        OnPropertyChanged("TraversePlotShowStationId");
      }
    }

    public bool TraversePlotShowSideShot
    {
      get
      {
        return mTraversePlotShowSideShot;
      }
      set
      {
        if (mTraversePlotShowSideShot == value)
          return;

        mTraversePlotShowSideShot = value;

        OnPropertyChanged("TraversePlotShowSideShot");
      }
    }

    public TraverseMeasSequence TraverseMeasSequence
    {
      get { return mTraverseMeasSequence; }
      set
      {
        if (mTraverseMeasSequence == value) return;
        mTraverseMeasSequence = value;
        OnPropertyChanged("TraverseMeasSequence");
      }
    }

    public override void UpdateView()
    {
      // Only the first invalid prefix is reported, checking Traverse before Foresight. When both
      // are valid, StatusText is cleared to null before the base update runs.
      if (!IsValidPrefix(TraverseIdPrefix))
      {
        StatusText = StringTable.Translate("Invalid characters in Traverse Id prefix!@StatusBar");
      }
      else if (!IsValidPrefix(ForesightIdPrefix))
      {
        StatusText = StringTable.Translate("Invalid characters in Foresight Id prefix!@StatusBar");
      }
      else
        StatusText = null;

      base.UpdateView();
    }

    /// <summary>
    /// With no initializer this holds the enum's default value until the constructor assigns the
    /// configured one.
    /// </summary>
    TraverseMeasSequence mTraverseMeasSequence;
    bool mTraverseTwoFaces = true;
    bool mTraversePosCheck = true;
    double mTraversePosLimit = 0.015;
    bool mTraverseHtCheck = true;
    double mTraverseHtLimit = 0.015;
    string mTraverseIdPrefix = "Traverse-";
    string mForesightIdPrefix = string.Empty;
    bool mTraversePlotShowStationId = true;
    bool mTraversePlotShowSideShot = true;
  }
}

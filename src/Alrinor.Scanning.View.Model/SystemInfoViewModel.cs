using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.View.Model
{
  using System.Runtime.CompilerServices;

  /// <summary>
  /// View model for the system informations (technical data of the scanner).
  /// </summary>
  public class SystemInfoViewModel : ViewModelBase
  {
    private LegalInfo selectedLegalInfo;

    private bool viewDetails;

    /// <summary>
    /// Initializes a new instance of the <see cref="SystemInfoViewModel"/> class.
    /// </summary>
    /// <param name="context"> The context of this view model. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SystemInfoViewModel(IViewContext context)
      : base(context)
    {
      this.SystemInfo = this.ScanControl.GetSystemInfo();
      this.SystemLanguage = StringTable.CurrentCulture;
      this.LegalInfos = LegalInfoHelper.GetLegalInfos();
      this.SelectedLegalInfo = this.LegalInfos.FirstOrDefault();
      this.PropertyChanged += this.OnPropertyChanged;
    }

    /// <summary>
    /// Gets the technical data of the scanner.
    /// </summary>
    public SystemInfo SystemInfo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets the instrument type name.
    /// </summary>
    public string InstrumentTypeName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        string instrumentType = this.SystemInfo.InstrumentType;
        if (instrumentType.StartsWith("ScanStation"))
        {
          return instrumentType.Insert(11, " ");
        }

        if (instrumentType.StartsWith("Profiler"))
        {
          return instrumentType.Insert(8, " ");
        }

        return instrumentType;
      }
    }

    /// <summary>
    /// Gets the MaxRange enabled status.
    /// </summary>
    public string IsMaxRangeSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsMaxRangeSupported);
      }
    }

    /// <summary>
    /// Gets the External Camera enabled status.
    /// </summary>
    public string IsExtCameraSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsExtCameraSupported);
      }
    }

    /// <summary>
    /// Gets the Full Speed enabled status.
    /// </summary>
    public string IsFullSpeedSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsFullSpeedSupported);
      }
    }

    /// <summary>
    /// Gets the PT Compensation enabled status.
    /// </summary>
    public string IsCompensationSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsCompensationSupported);
      }
    }

    /// <summary>
    /// Gets the Camera enabled status.
    /// </summary>
    public string IsCameraSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsCameraSupported);
      }
    }

    /// <summary>
    /// Gets the Check and Adjust enabled status.
    /// </summary>
    public string IsCheckAndAdjustSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsCheckAndAdjustSupported);
      }
    }

    /// <summary>
    /// Gets the API enabled status.
    /// </summary>
    public string IsApiEnabledSupported
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return BooleanToActivation(Features.IsApiEnabledSupported);
      }
    }

    /// <summary>
    /// Gets the system language.
    /// </summary>
    public string SystemLanguage { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Gets a value indicating whether the SystemInfo.InstrumentType is C5.
    /// </summary>
    public bool IsC5
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.SystemInfo.InstrumentType.Contains("C5");
      }
    }

    /// <summary>
    /// Gets a value indicating whether the SystemInfo.InstrumentType is P20.
    /// </summary>
    public bool IsP20
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.SystemInfo.InstrumentType.Contains("P20");
      }
    }

    /// <summary>
    /// Called on delete option.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDeleteOptions()
    {
      this.ScanControl.DeleteOptions();
      Environment.UpdateFeatures();

      // process changes on application level
      this.OnPropertyChanged("IsApiEnabledSupported");
      this.OnPropertyChanged("IsExtCameraSupported");
    }

    /// <summary>
    /// Gets or sets the selected legal info.
    /// </summary>
    public LegalInfo SelectedLegalInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.selectedLegalInfo;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if ((object)this.selectedLegalInfo == (object)value)
        {
          return;
        }

        this.selectedLegalInfo = value;
        this.OnPropertyChanged("SelectedLegalInfo");
      }
    }

    /// <summary>
    /// Gets the legal info.
    /// </summary>
    public IEnumerable<LegalInfo> LegalInfos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

    /// <summary>
    /// Gets or sets a value indicating whether to show details.
    /// </summary>
    public bool ViewDetails
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.viewDetails;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.viewDetails = value;
        this.OnPropertyChanged("ViewDetails");
      }
    }

    /// <summary>
    /// Called when [details].
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnDetails()
    {
      if (!this.ViewDetails)
      {
        this.ViewDetails = true;
      }
      else
      {
        var libName = this.selectedLegalInfo.LibraryName;
        this.MessageBoxOk(libName, null, this.selectedLegalInfo, MessageBoxImage.Information, null);
      }
    }

    /// <summary>
    /// Called when [property changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="args">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      if (args.PropertyName == "TabName" && this.TabName == "LegalInformation")
      {
        this.ViewDetails = false;
      }
    }
  }
}

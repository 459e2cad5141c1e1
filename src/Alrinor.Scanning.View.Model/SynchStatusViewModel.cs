using System;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.ScanControl;
using System.Diagnostics;

namespace Alrinor.Scanning.View.Model
{
  public class SynchStatusViewModel : ViewModelBase
  {
		private bool _synchPortBaudRateChanged;

    private readonly AsyncAction _updateStatusAction;

    private bool _isZdaMessageValid;
    /// <summary>
    /// Gets or sets IsZdaMessageValid.
    /// </summary>
    public bool IsZdaMessageValid
    {
      get
      {
        return _isZdaMessageValid;
      }

      set
      {
        if (_isZdaMessageValid == value)
        {
          return;
        }

        _isZdaMessageValid = value;
        OnPropertyChanged("IsZdaMessageValid");
        OnPropertyChanged("IsZdaMessageValidText");
      }
    }

    private SynchInfo _synchInfo;
    /// <summary>
    /// Gets or sets SynchInfo.
    /// </summary>
    public SynchInfo SynchInfo
    {
      get
      {
        return _synchInfo;
      }

      set
      {
        if (_synchInfo == value)
        {
          return;
        }

        _synchInfo = value;
        OnPropertyChanged("SynchInfo");
        OnPropertyChanged("IsZdaMessageValidText");
        OnPropertyChanged("DriftInPpmText");
      }
    }

    /// <summary>
    /// Gets DriftInPpmText based on SynchInfo.
    /// </summary>
		public string DriftInPpmText
    {
      get
      {
			return string.Format("{0:0.000}", _synchInfo.DriftInPpm);
      }
    }

    /// <summary>
    /// Gets IsZdaMessageValidText based on IsZdaMessageValid.
    /// </summary>
    public string IsZdaMessageValidText
    {
      get
      {
        if (IsZdaMessageValid)
        {
          return StringTable.Translate("Valid");
        }

        return StringTable.Translate("Not Valid");
      }
    }

    private bool _isSynchronized;
		/// <summary>
		/// Gets or sets IsSynchronized.
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return _isSynchronized;
			}

			set 
			{
				if (_isSynchronized == value)
				{
					return;
				}

				_isSynchronized = value;
				OnPropertyChanged("IsSynchronized");
				OnPropertyChanged("IsSynchronizedText");
			}
		}

		/// <summary>
    /// Gets IsSynchronizedText based on IsSynchronized.
    /// </summary>
		public string IsSynchronizedText
		{
			get
			{
				if (IsSynchronized == false)
				{
          return StringTable.Translate("Not Synchronized");
				}

        return StringTable.Translate("Synchronized");
			}
		}

		private Baudrate _synchPortBaudRate;
		/// <summary>
		/// Gets or sets SynchPortBaudRate.
		/// </summary>
    public Baudrate SynchPortBaudRate
		{
			get
			{
				return _synchPortBaudRate;
			}

			set
			{
				if (_synchPortBaudRate.Equals(value))
				{
					return;
				}

				_synchPortBaudRateChanged = true;
				_synchPortBaudRate = value;
				OnPropertyChanged("SynchPortBaudRate");
			}
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="SynchStatusViewModel"/> class.
    /// </summary>
    /// <param name="context">
    /// The context.
    /// </param>
    public SynchStatusViewModel(IViewContext context) : base(context)
    {
      var viewConfig = ScanControl.GetConfiguration();
      var baudRate = viewConfig.PpsBaudrate;
      if (baudRate != null)
      {
        _synchPortBaudRate = viewConfig.PpsBaudrate.Value;
      }
      _synchInfo = new SynchInfo();
      _updateStatusAction = AsyncAction.Create(OnUpdateTimer);
    }

    /// <summary>
    /// The on can cont.
    /// </summary>
    /// <returns>
    /// The on can cont.
    /// </returns>
    public bool OnCanCont()
    {
      return true;
    }

    /// <summary>
    /// The on cont.
    /// </summary>
    public virtual void OnCont()
    {
      if (OnCanCont() == false)
      {
        return;
      }

      // Write back the configuration if the baudrate has been changed
      if (_synchPortBaudRateChanged)
      {
        var viewConfig = ScanControl.GetConfiguration();
        viewConfig.PpsBaudrate = SynchPortBaudRate;
        ScanControl.SetConfiguration(viewConfig);
      }

      PanelStack.Pop();
    }

    /// <summary>
    /// The update view.
    /// </summary>
    public override void UpdateView()
    {
      if (_updateStatusAction.IsRunning() == false)
      {
        _updateStatusAction.Call();
      }

      base.UpdateView();
    }

    /// <summary>
    /// The on update timer.
    /// </summary>
    private void OnUpdateTimer()
    {
			IsSynchronized = ScanControl.GetSynchState();
      SynchInfo = ScanControl.GetSynchInfo();

      // Get the last Zda message data from the nmea messages
      if (SynchInfo.LastReceivedNmeaMessage.Length > 0)
      {
        StatusText = SynchInfo.LastReceivedNmeaMessage;
        var decodedNmeaZDA = NmeaDecoder.Decode(SynchInfo.LastReceivedNmeaMessage);
        IsZdaMessageValid = ((decodedNmeaZDA.NmeaType == NmeaType.Zda) && (decodedNmeaZDA.ValidChecksum));
      }
      else
      {
        IsZdaMessageValid = false;
      }

      Thread.Sleep(500);
    }

    /// <summary>
    /// The on pop panel.
    /// </summary>
    /// <param name="refusePopping">
    /// The refuse popping.
    /// </param>
    public override void OnPopPanel(ref bool refusePopping)
    {
      if (SynchInfo != null)
      {
        Tracer.TraceInformation("Synch Counter {0} Last Nmea '{1}' Drift {2:F3}ppm", SynchInfo.SynchronisationCounter,
                                  SynchInfo.LastReceivedNmeaMessage, SynchInfo.DriftInPpm);

        Tracer.TraceEvent(TraceEventType.Verbose, 0, "Checksum Failures {0} Without PPS Pulse {1}  Total Drift {2:F3}ms",
                          SynchInfo.NmeaChecksumFailureCounter, SynchInfo.NmeaWithoutPpsCounter, SynchInfo.TotalDriftInMs);
      }

      StatusText = null;
      base.OnPopPanel(ref refusePopping);
    }
  }
}

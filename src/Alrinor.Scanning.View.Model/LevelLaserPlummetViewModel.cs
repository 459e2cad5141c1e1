/*
 * Backs a levelling and laser plummet panel: the constructor reads the scanner's current
 * configuration, and the plummet, intensity, compensation and out-of-range setters each write a
 * new configuration back through ApplySettings. Every such write starts from the configuration
 * captured at construction and overlays this view's current values. UpdateView starts an
 * asynchronous tilt read whose result arrives in OnGetTilt, which derives the out-of-range flags
 * and the scaled offsets used for display. Leaving the panel switches the plummet off and applies
 * the settings. The derived class uses a much tighter tilt limit and refuses to continue while the
 * tilt is out of range.
 */
using System;
using System.Collections.Generic;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.View.Model {

	public class LevelLaserPlummetViewModel : ViewModelBase
	{

		#region Fields (10)

		/// <summary>
		/// Set up in the constructor to call ScanControl.GetTilt and to pass each result to
		/// OnGetTilt.
		/// </summary>
		AsyncFunc<Tilt> tiltGetter;

		LaserPlummet laserPlummetOn;
		bool tiltOutOfRange;
		bool tiltOutOfMeasRange;
		bool bubbleOutOfRange;
		int laserPlummetIntensity;
		TiltCompensation tiltCompensation;
		OutOfRangeHandling outOfRangeHandling;
		/// <summary>
		/// ApplySettings builds each new configuration from this snapshot, so settings this view
		/// does not edit keep their construction-time values.
		/// </summary>
		ScannerConfiguration origConf;

		#endregion Fields

		/// <summary>
		/// Starts from the scanner's configuration; the tilt is read on every view update.
		/// </summary>
		public LevelLaserPlummetViewModel(IViewContext context)
			: base(context)
		{
			this.origConf = ScanControl.GetConfiguration();
			this.tiltCompensation = ScanControl.GetTiltCompensation();
			this.outOfRangeHandling = ScanControl.GetTiltOutOfRangeHandling();
			this.laserPlummetOn = this.origConf.LaserPlummetOn ? LaserPlummet.On : LaserPlummet.Off;
			this.laserPlummetIntensity = this.origConf.LaserPlummetIntensity;
			// Created last, so all fields are already set before any tilt result can reach
			// OnGetTilt.
			this.tiltGetter = new AsyncFunc<Tilt>(ScanControl.GetTilt, OnGetTilt) { Policy = PendingCallPolicy.OnePendingCallWithOverwrite };
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void OnPopPanel(ref bool refusePopping)
		{
			// Writes the field directly rather than through the setter, so no property change is
			// raised. ApplySettings then sends the plummet-off state to the scanner. refusePopping
			// is left unchanged, so leaving the panel is not refused.
			this.laserPlummetOn = LaserPlummet.Off;
			ApplySettings();
		}

		#region Properties (18)

		/// <summary>
		/// Set to true only by OnContinue, just before the panel is popped.
		/// </summary>
		private bool contPressed = false;

		public bool ContPressed
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return contPressed; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set { contPressed = value; }
		}

		private Tilt tilt;

		public Tilt Tilt
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tilt; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set { tilt = value; }
		}

		/// <summary>
		/// Raw tilt component, taken from Tilt.Length in OnGetTilt; TiltT1 holds its clamped and
		/// scaled display value.
		/// </summary>
		private double tiltT;

		public double TiltT
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltT; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set { tiltT = value; }
		}

		private double tiltT1;

		public double TiltT1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltT1; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { tiltT1 = value; }
		}

		/// <summary>
		/// Raw tilt component, taken from Tilt.Cross in OnGetTilt; TiltL1 holds its clamped, scaled
		/// and negated display value.
		/// </summary>
		private double tiltL;

		public double TiltL
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltL; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set { tiltL = value; }
		}

		private double tiltL1;

		public double TiltL1
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltL1; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set { tiltL1 = value; }
		}

		/// <summary>
		/// Gets or sets the laser plummet.
		/// </summary>
		/// <value>The laser plummet.</value>
		public LaserPlummet LaserPlummetOn
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return laserPlummetOn; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (laserPlummetOn == value) return;
				laserPlummetOn = value;
				// Switching on with intensity 0 picks 100, the highest entry in
				// LaserPlummetIntensities. For this reason the intensity change is raised even
				// when only the on/off state was set.
				if(laserPlummetOn == LaserPlummet.On && this.laserPlummetIntensity==0)
				{
					this.laserPlummetIntensity=100;
				}
				OnPropertyChanged("LaserPlummetOn");
				OnPropertyChanged("LaserPlummetIntensity");
				ApplySettings();
			}
		}

		public bool TiltOutOfRange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltOutOfRange; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (tiltOutOfRange == value) return;
				tiltOutOfRange = value;
				OnPropertyChanged("TiltOutOfRange");
			}
		}

		public bool TiltOutOfMeasRange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltOutOfMeasRange; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (tiltOutOfMeasRange == value) return;
				tiltOutOfMeasRange = value;
				OnPropertyChanged("TiltOutOfMeasRange");
			}
		}

		public bool BubbleOutOfRange
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return bubbleOutOfRange; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (bubbleOutOfRange == value) return;
				bubbleOutOfRange = value;
				OnPropertyChanged("BubbleOutOfRange");
			}
		}

		/// <summary>
		/// Gets or sets the laser plummet intensity.
		/// </summary>
		/// <value>The laser plummet intensity.</value>
		public int LaserPlummetIntensity
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return laserPlummetIntensity; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (laserPlummetIntensity == value)
					return;
				laserPlummetIntensity = value;
                OnPropertyChanged("LaserPlummetIntensity");
				ApplySettings();
			}
		}

		/// <summary>
		/// Gets the laser plummet intensitys.
		/// </summary>
		/// <value>The laser plummet intensitys.</value>
		public IEnumerable<int> LaserPlummetIntensities
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get 
			{
                // Yields 100, 80, 60, 40 and 20 in that order; 0 is not offered.
                for (int i = 100; i >= 20; i -= 20)	yield return i;
			}
		}

		public bool IsCompensationSupported
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return Features.IsCompensationSupported; }
		}

		/// <summary>
		/// Calls when compensator setting was changed
		/// </summary>
		public TiltCompensation TiltCompensation
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return tiltCompensation; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (tiltCompensation == value)
					return;
				tiltCompensation = value;
				OnPropertyChanged("TiltCompensation");
				ApplySettings();
			}
		}

		public OutOfRangeHandling OutOfRangeHandling
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return outOfRangeHandling; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				if (outOfRangeHandling == value)
					return;
				outOfRangeHandling = value;
				OnPropertyChanged("OutOfRangeHandling");

				ApplySettings();
			}
		}

		#endregion Properties

		#region Methods (15)

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool OnCanContinue()
		{
			// The base panel always allows continuing; the derived class checks the tilt first.
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void OnContinue()
		{
			// Writes the final values before the panel is popped.
			ApplySettings();

			// Set before the pop, so the flag is already true while the panel is being removed.
			ContPressed = true;
			PanelStack.Pop();
		}

		/// <summary>
		/// Applies the settings.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplySettings()
		{
			ScannerConfiguration conf;
			conf = new ScannerConfiguration(origConf);
			conf.TiltCompensation = tiltCompensation;
			// Only CancelScan maps to true; any other handling value writes false.
			conf.CancelScanWhenTiltOutOfRange = (outOfRangeHandling == OutOfRangeHandling.CancelScan);
			conf.LaserPlummetOn = this.laserPlummetOn == LaserPlummet.On;
			conf.LaserPlummetIntensity = this.laserPlummetIntensity;
			ScanControl.SetConfiguration(conf);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void UpdateView()
		{
			// The tilt arrives later through OnGetTilt, so this update draws the values from the
			// previous result.
			this.tiltGetter.Call();
			base.UpdateView();
		}

		/// <summary>
		/// As Infrastructure changed now define tilt and bubble limits here
		/// </summary>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual Angle GetTiltOutOfRangeLimit()
		{
			// Five arc minutes in the base panel.
			return Angle.FromDegreeMinSec(0, 5, 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual Angle GetBubbleOutOfRangeLimit()
		{
			// Seven arc minutes. Larger tilts are clamped to this length in OnGetTilt before
			// scaling.
			return Angle.FromDegreeMinSec(0, 7, 0);
		}

		/// <summary>
		/// Called when [get tilt].
		/// </summary>
		/// <param name="tilt">The tilt.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void OnGetTilt(Tilt tilt)
		{
			// A result equal to the current tilt under == is ignored, so no notifications are
			// raised for it.
			if (this.Tilt == tilt) return;
			this.Tilt = tilt;
			if (tilt != null)
			{
				this.TiltT = tilt.Length;
				this.TiltL = tilt.Cross;

				// Tilt.Norm is read as radians. Its size is compared against both limits.
				Angle tiltAngle = Angle.FromRadian(tilt.Norm);
				double l = this.TiltL;
				double t = this.TiltT;

                Angle tiltOurOfRangeLimit = GetTiltOutOfRangeLimit();
				Angle bubbleOutOfRangeLimit = GetBubbleOutOfRangeLimit();

				TiltOutOfRange = tiltAngle > tiltOurOfRangeLimit;
				// Scales both components by the same factor, which keeps the direction and caps
				// the length at the limit. Example: a 14' tilt with the 7' limit gives f = 0.5,
				// which halves l and t. TiltT and TiltL stay unscaled.
				if (tiltAngle > bubbleOutOfRangeLimit)
				{
					double f = bubbleOutOfRangeLimit.Radian / tiltAngle.Radian;
					l *= f;
					t *= f;
				}

				TiltOutOfMeasRange = tilt.OutOfMeasRange;
				// Exceeding the measurement range always marks the tilt as out of range, whatever
				// the angle compare gave.
				if (TiltOutOfMeasRange) TiltOutOfRange = true; // just to be sure

				// True only when the measurement range is exceeded and both raw components are
				// exactly zero angles.
				BubbleOutOfRange = TiltOutOfMeasRange && Angle.FromRadian(TiltT) == Angle.Zero && Angle.FromRadian(TiltL) == Angle.Zero;
                
                var maxAngle = Angle.FromDegreeMinSec(0, 6, 0);
                // A 6' tilt maps to 500 units. A 3' component gives 250, and a component clamped
                // at 7' gives about 583, which is past the 500 mark.
                double pix  = 500 / maxAngle.Radian;
				TiltT1 = t * pix;
				// The L offset is negated, while the T offset keeps its sign.
				TiltL1 = -l * pix;
				
			}
			else
			{
				// A null tilt zeroes all components but leaves the three range flags as they were.
				this.TiltL = 0;
				this.TiltT = 0;
				this.TiltL1 = 0;
				this.TiltT1 = 0;
			}

			// The range flags are not raised here because their setters raise their own change
			// notices.
			OnPropertyChanged("Tilt");
			OnPropertyChanged("TiltT");
			OnPropertyChanged("TiltL");
			OnPropertyChanged("TiltT1");
			OnPropertyChanged("TiltL1");
		}

		#endregion Methods
	}

	//  class end

	public class CaALevelLaserPlummetViewModel : LevelLaserPlummetViewModel
	{
	    #region Constructors (1) 

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public CaALevelLaserPlummetViewModel(IViewContext context)
			: base(context)
		{
		}

	    #endregion 

		#region Properties (1)

        /// <summary>
        /// Twenty arc seconds, a much tighter limit than the base panel's five arc minutes. Being
        /// static, it can be read without an instance.
        /// </summary>
        public static Angle TiltOutOfRangeLimit
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return Angle.FromArcSec(20); }
		}

		#endregion Properties

		#region Methods (4)

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Angle GetTiltOutOfRangeLimit()
		{
			return TiltOutOfRangeLimit;
		}
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override Angle GetBubbleOutOfRangeLimit()
		{
			// Same seven arc minute limit as the base panel.
			return Angle.FromDegreeMinSec(0, 7, 0);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override bool OnCanContinue()
		{
			// TiltOutOfRange is updated from each polled tilt, so whether continuing is allowed
			// follows the latest reading.
			return !TiltOutOfRange;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void OnContinue()
		{
			try
			{
				// Checked again here, so calling OnContinue directly does nothing while the tilt
				// is out of range.
				if (!OnCanContinue())
					return;
				base.OnContinue();
			}
			catch (Exception ex)
			{
				// Exceptions from applying settings or popping the panel are traced and not passed
				// on to the caller.
				TraceException(ex);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool OnCanQuit()
		{
			// Quitting is always allowed unless a subclass overrides this.
			return true;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void OnQuit()
		{
			try
			{
				if (!OnCanQuit())
					return;
				// Unlike OnPopPanel and OnContinue, this path calls neither ApplySettings nor a
				// direct switch-off of the plummet.
				BackToMainMenu();
			}
			catch (Exception ex)
			{
				TraceException(ex);
			}
		}

		#endregion Methods
	}
}

/*
 * Holds two view models for instrument setup panels. The first polls the scanner every 200 ms
 * until a given state flag is set with no error, or until the user cancels, and then pops itself
 * off the panel stack once. The second creates an azimuth setup in the current project and fills
 * target height and type from earlier scans. It then hands the backsight scans and the entered
 * azimuth to a setup calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
	public class WaitForScannerVM : ViewModelBase
	{
		private readonly ScanControlState stateFlag;

		/// <summary>
		/// Created on each push and disposed on pop, so OnPushPanel must run before OnPopPanel.
		/// </summary>
		private System.Timers.Timer timer;

		/// <summary>
		/// Guarded by closeLock. Whichever of the timer callback and OnCancel sets it first is the
		/// only one that pops the panel.
		/// </summary>
		private bool isClosing;

		private readonly object closeLock = new object();

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WaitForScannerVM(IViewContext context, ScanControlState state)
			: base(context)
		{
			this.stateFlag = state;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnPushPanel()
		{
			base.OnPushPanel();
			this.isClosing = false;
			this.timer = new System.Timers.Timer(200.0);
			this.timer.Elapsed += this.OnElapsed;
			this.timer.Start();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnElapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Runs on a timer thread, so the check and set of isClosing happen under the lock,
			// while the pop itself happens outside it.
			lock (this.closeLock)
			{
				if (this.isClosing)
				{
					return;
				}
				if (!base.ScannerState.CheckFlagAndNoError(this.stateFlag))
				{
					return;
				}
				this.isClosing = true;
			}
			base.PanelStack.Pop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCancel()
		{
			lock (this.closeLock)
			{
				if (this.isClosing)
				{
					return;
				}
				this.isClosing = true;
			}
			base.PanelStack.Pop();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnPopPanel(ref bool refusePopping)
		{
			this.timer.Dispose();
			base.OnPopPanel(ref refusePopping);
		}
	}

	public class SetAzimuthDefinitionVM : SetupDefinitonVM
	{
		private double azimutAngle;

		private string text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override SetupResultVM GetResultVM(IViewContext context)
		{
			return new SetAzimuthResultVM(context);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SetAzimuthDefinitionVM(IViewContext context, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
			: base(context)
		{
			this.Init(HlpSet.Trans(SetupMethod.SetAzimuth), projects, stationPoint, instrumentHeight);
			// Registers a new setup for the station point and instrument data and makes it the
			// scan control's current setup. The target name is assigned last, so its setter's
			// lookups run once this state exists.
			this.CurrentSetup = this.CurrentProject.AddSetup(SetupMethod.SetAzimuth, this.StationPoint, base.Environment.SystemInfo.SerialNr, base.Environment.SystemInfo.InstrumentType, base.Environment.SystemInfo.FirmwareNr, null, this.InstrumentHeightValue, 0.0, 0.0, 0.0);
			this.ScanControl.SetCurrentSetup(this.CurrentSetup);
			this.TargetName = this.PointNames.FirstOrDefault<string>();
		}

		public double TargetAzimuth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.azimutAngle;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Each loop shifts by a full turn until the value lies between minus pi and pi:
				// 4.0 becomes 4.0 − 6.2832 = −2.2832, and −7.0 becomes −0.7168. The unchanged
				// check compares the value before wrapping.
				if (this.azimutAngle == value)
				{
					return;
				}
				while (value > 3.1415926535897931)
				{
					value -= 6.2831853071795862;
				}
				while (value < -3.1415926535897931)
				{
					value += 6.2831853071795862;
				}
				this.azimutAngle = value;
				base.OnPropertyChanged("TargetAzimuth");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Init(PreSelectedSetup method, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
		{
			base.Init(method, projects, stationPoint, instrumentHeight);
			// Prefers the project whose Id matches the current project. It falls back to the first
			// project, and is null if there are none.
			this.BackSightProject = (Enumerable.FirstOrDefault<ProjectInfo>(this.Projects, e => e.Id == this.CurrentProject.Id) ?? this.Projects.FirstOrDefault<ProjectInfo>());
		}

		public override ProjectInfo BackSightProject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.BackSightProject;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.BackSightProject = value;
				// The offered point names depend on the backsight project, so bindings to
				// PointNames must refresh.
				base.OnPropertyChanged("PointNames");
			}
		}

		public override string TargetName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.text;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.text == value)
				{
					return;
				}
				this.text = value;
				base.OnPropertyChanged("TargetName");
				base.SelectedPoint = this.BacksightPoints.FirstOrDefault(e => e.Name == this.text);
				Target lastTarget = null;
				// A defined target scan with this Id takes precedence, and the point's last target
				// is used only when no such scan exists.
				BacksightTargetItem backsightTargetItem = Enumerable.FirstOrDefault<BacksightTargetItem>(this.DefinedTargetScans, e => e.Target.Id == this.text);
				if (backsightTargetItem != null)
				{
					lastTarget = backsightTargetItem.Value.Target;
				}
				if (lastTarget == null && base.SelectedPoint != null && base.SelectedPoint.LastTarget != null)
				{
					lastTarget = base.SelectedPoint.LastTarget;
				}
				if (lastTarget != null)
				{
					base.TargetHeight = lastTarget.Height;
					// Height is always copied from the found target, but the type only when the
					// list holds a type of the same name.
					if (this.TargetTypeList != null)
					{
						TargetTypeH targetTypeH = this.TargetTypeList.FirstOrDefault(e => e.Name == lastTarget.TypeName);
						if (targetTypeH != null)
						{
							this.TargetTypeH = targetTypeH;
						}
					}
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool OnCanExecuteSetup()
		{
			// Setup needs a valid name, at least one defined target scan, and the scanner
			// reporting CheckBoth without error.
			return this.IsValidName(this.TargetName) && this.DefinedTargetScans.Count > 0 && base.ScannerState.CheckFlagAndNoError(ScanControlState.CheckBoth);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void UpdateView()
		{
			// Empty is tested first, so it gets its own message instead of the invalid-characters
			// one.
			if (string.IsNullOrEmpty(this.TargetName))
			{
				this.StatusText = StringTable.Translate("Please specify a target ID!@StatusBar");
			}
			else if (!this.IsValidName(this.TargetName))
			{
				this.StatusText = StringTable.Translate("Invalid characters in target ID!@StatusBar");
			}
			else
			{
				this.StatusText = null;
			}
			base.UpdateView();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool OnCanPickTarget()
		{
			return !string.IsNullOrEmpty(this.TargetName) && base.ScannerState.CheckFlagAndNoError(ScanControlState.CheckCMA);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void GetTabNameAddTarget()
		{
			this.TabName = "TargetDef";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnTargetPickedCompleted(Point pt, ISelVector selVector)
		{
			if (selVector.SelectedVector == null)
			{
				return;
			}
			// Looks up the point of that name within the backsight project, which is null if the
			// point is absent there.
			Point pt2 = Enumerable.FirstOrDefault<Point>(this.BacksightPoints, p => p.ProjectId == base.BackSightProject.Id && p.Name == this.TargetName);
			this.OnTargetPickedCompleted(this.TargetName, pt2, selVector.SelectedVector, selVector.FromScanButton);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnEditTargetScanCompleted(EditTargetDefinitionVM vm)
		{
			base.SelectedTarget = this.DefinedTargetScans.GetSingelScan(vm.SelectedTargetScan());
			// Copies type and height only when the edited scan belongs to the current target name.
			// The type becomes null if no type of that name is listed.
			if (base.SelectedTarget != null && base.SelectedTarget.Target.Id == this.TargetName)
			{
				base.TargetTypeH = this.TargetTypeList.FirstOrDefault(e => e.Name == base.SelectedTarget.Target.TypeName);
				base.TargetHeight = base.SelectedTarget.Target.Height;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override CalculateSetup GetSetupCalculationActivity()
		{
			CalculateSetup calculateSetup = new CalculateSetup(SetupMethod.SetAzimuth, this.DefinedTargetScans.BacksightDefinitions, this.TargetAzimuth);
			// Attaches all already scanned results to the calculation, alongside the backsight
			// definitions and the entered azimuth.
			calculateSetup.PreTargetScan = this.DefinedTargetScans.AllScanned().ToArray<TargetScanResult>();
			return calculateSetup;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSetAzToZero()
		{
			this.TargetAzimuth = 0.0;
		}
	}
}

/*
 * Serves as the common base for the scanner's panel view models. Scanner control, state, scan
 * store, features and panel stack are all read through the IViewContext's environment, so every
 * panel sees the same shared state. Title, status and toolbar properties raise PropertyChanged
 * only when their value actually changes. OnPushPanel subscribes to the PIN code controller and
 * OnPopPanel unsubscribes, so an override must call the base in both. Dialogs are panels pushed
 * onto the same stack, so a flow continues in the callbacks given to the message box helpers, not
 * after the call returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
	using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
	using Traverse = Alrinor.Scanning.Data.Traverse;
	#region ViewModelBase

	public abstract class ViewModelBase : IViewModelBaseAll
	{
		public const string DateTimeProjectNameFormat = "yy-MM-dd_HH-mm-ss";

		/// <summary>
		/// The flag is static, so switching it on traces property changes of every view model
		/// instance.
		/// </summary>
		public static bool TracePropertyChanged;

		/// <summary>
		/// One shared trace source serves all view models for command, exception and property
		/// traces.
		/// </summary>
		public static TraceSource Tracer = new TraceSource("VIEW");

		#region Constructor

		#region Env

		public ViewEnvironment Environment
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return context.Environment; }
		}

		protected ClientEventManager EventManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.EventManager; }
		}

		public ViewConfiguration Configuration
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return context.Configuration; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { context.Configuration = value; }
        }

		public ScanParameter DefaultScanParameters
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return context.DefaultScanParameters; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { context.DefaultScanParameters = value; }
		}

		public IViewContext Context
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return context; }
		}

		public bool CheckExposureActivated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return false; }
		}

		public bool HasFiberLaser
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.Features.HasFiberLaser; }
		}

		protected bool CanStartMeasurement
		{
			// A measurement may start unless the scanner reports a fault or that it is in use;
			// other error flags do not block it here.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return !ScannerState.CheckFlag(ScanControlState.Faulted) && !ScannerState.CheckFlag(ScanControlState.SdErrorScannerInUse); }
		}

		protected readonly IViewContext context;

		bool isCanceling;

		public bool IsCanceling
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isCanceling; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set { isCanceling = value; }
		}

		#endregion

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected ViewModelBase(IViewContext context)
		{
			this.context = context;

			// Every panel starts with periodic command-condition updates switched on; subclasses
			// can switch them off through the protected setter.
			PeriodicUpdateCommandConditions = true;
		}

		#endregion

		public Features Features
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.Features; }
		}

		public IPanelStack PanelStack
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.PanelStack; }
		}

		public bool PeriodicUpdateCommandConditions
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _periodicUpdateCommandConditions; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set { _periodicUpdateCommandConditions = value; }
		}

		public IScanControl ScanControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.ScanControl; }
		}

		public ScanControlState ScannerState
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.ScannerState; }
		}

		public IScanStore ScanStore
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.ScanStore; }
		}

        public virtual double RotDeg
        {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 0.0; }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		protected void TraceBegin()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		protected void TraceEnd()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TraceCommandD(string text, params object[] args)
		{
		}

		/// <summary>
		/// Conditional on DEBUG, so release builds drop the calls, including evaluation of their
		/// arguments.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		public void TraceCommand(string text, params object[] args)
		{
			try
			{
				// The message is prefixed with the runtime type name, so a trace from a subclass
				// names that subclass rather than ViewModelBase.
				text = GetType().Name + "." + text;
				Tracer.TraceEvent(TraceEventType.Verbose, 0, text, args);
			}
			catch (System.Exception ex)
			{
				// A format string that does not match its arguments is traced here instead of
				// escaping from a debug trace call.
				TraceException(ex);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected static void TraceException(System.Exception ex)
		{
			Tracer.TraceException(ex);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPushPanel()
		{
			// The controller may be absent; in that case this panel gets no PIN time-out handling.
			if (null != Environment.PinCodeController)
			{
				Environment.PinCodeController.PropertyChanged += OnPinCodePropertyChanged;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPopPanel(ref bool refusePopping)
		{
			if (null != Environment.PinCodeController)
			{
				// This must match the subscription in OnPushPanel. Otherwise a popped panel stays
				// subscribed and keeps reacting to time-outs.
				Environment.PinCodeController.PropertyChanged -= OnPinCodePropertyChanged;
			}
		}

		/// <summary>
		/// Pops any number of Panels from the Stack until the current Panel is a TaskParameterBaseVM or MainMenuBaseVM
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void PopToMainMenuOrTaskParameterVm()
		{
			try
			{
				// The loop stops at the first panel of either base type, on an empty stack, or
				// when the stack refuses a pop, so it cannot spin forever.
				while (((PanelStack.CurrentPanel is TaskParameterBaseVM) == false)
					&& ((PanelStack.CurrentPanel is MainMenuBaseVM) == false)
					&& (PanelStack.CurrentPanel != null))
				{
					if (!PanelStack.Pop())
						break;
				}
			}
			catch (System.Exception ex)
			{
				Tracer.TraceEvent(TraceEventType.Critical, 0, "Could not return to the MainMenuBaseVM or TaskParameterBaseVM: {0}", ex);
				// After a failure the whole stack is cleared, leaving no panel at all.
				PanelStack.Clear();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPanelTurnedVisible()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPanelTurnedInvisible()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void UpdateView()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CheckCompensatorAndDoAction(Action onStart)
		{
			// With no action to guard, no dialog is shown.
			if (onStart == null)
				return;

			// Either compensator flag triggers the question. Yes re-levels first. No switches tilt
			// compensation off in the scanner configuration, shows a warning, and starts the
			// action once that warning is acknowledged.
			if (ScannerState.CheckFlag(ScanControlState.CompensatorErrorRange | ScanControlState.CompensatorWarnRange))
				MessageBoxYesNo("Compensator is out of range!", "Do you wish to re-level?", () => LevelDeviceAndStartAction(onStart), () =>
								{
								    var config = ScanControl.GetConfiguration();
								    config.TiltCompensation = TiltCompensation.Off;
								    ScanControl.SetConfiguration(config);
								    MessageBoxOk("Warning", "Compensator has been de-activated!", MessageBoxImage.Warning, onStart);
								});
			else
				onStart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void CaACheckCompensatorAndDoAction(Action onStart)
		{
			if (onStart == null)
				return;

			// Same check as CheckCompensatorAndDoAction, except that No starts the action with
			// tilt compensation left as configured.
			if (ScannerState.CheckFlag(ScanControlState.CompensatorErrorRange | ScanControlState.CompensatorWarnRange))
				MessageBoxYesNo("Compensator is out of range!", "Do you wish to re-level?", () => LevelDeviceAndStartAction(onStart), () => onStart());
			else
				onStart();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual bool CheckResults(IEnumerable<Result> results, Action onContinue)
		{
			// The results are materialised once so they are not enumerated repeatedly; an array is
			// used as it is.
			Result[] allResults = results as Result[] ?? (results ?? Enumerable.Empty<Result>()).ToArray();

			// Null or empty input counts as an error. The method returns false, and onContinue is
			// handed to the dialog.
			if (results == null || !allResults.Any())
			{
				MessageBoxOk("Error", "No target scans are available.", MessageBoxImage.Error, onContinue);
				return false;
			}

			// Tilt, prism and elevation-cutoff warnings are collected together with real errors
			// for the messages below.
			Result[] onlyErrorItems = allResults.Where(e => e.State == ResultState.Error ||
																e.State == ResultState.WarningTiltOutOfRange ||
																e.State == ResultState.WarningPrismDetectionTriggered ||
																e.State == ResultState.WarningTargetAtElevationCutoff).ToArray();


			// A prism warning outweighs every other message: only it is shown, and the method
			// returns true.
			if (onlyErrorItems.Any(e => e.State == ResultState.WarningPrismDetectionTriggered))
			{
				MessageBoxOk("Warning", "Prism detected in scan window!\n Remove / exclude prism from scan window and restart scan.", MessageBoxImage.Warning, onContinue);
				return true;
			}

			// Each error-like result gives one line. An Error result gives its own Error text, an
			// elevation-cutoff result a fixed text, and the remaining tilt warning the compensator
			// text.
			string[] errors = onlyErrorItems.Select(e => new
			{
				result = e,
				message =
					e.State == ResultState.Error ? e.Error :
					e.State == ResultState.WarningTargetAtElevationCutoff ? StringTable.Translate("Picked Target too close to elevation cutoff angle. TargetScan cancelled") :
					StringTable.Translate("Compensator is out of range! Scan canceled.")
			}).Select(e => e.message).ToArray();

			// Scan results with compensation on and at least one out-of-range tilt line give a
			// warning line, such as 3 of 120 lines. These warnings do not make the check fail.
			string[] warnings = allResults.OfType<ScanResult>().Where(e => e.CompensatorState == true && e.NumInvalidTiltLines > 0).Select(e =>
				new
				{
					result = e,
					message = string.Format(StringTable.Translate("Scan {0} contains scan lines with tilt value(s) out of range!\n{1} lines of {2} lines have tilt value(s) out of range!"),
						((Result)e).Name, e.NumInvalidTiltLines, e.NumScannedLines),
				}).Select(e => e.message).ToArray();

			// Every elevation-cutoff result also produced an error line above, so this list never
			// appears without errors.
			Result[] outOfElevationOrView = allResults.OfType<TargetScanResult>().Where(e => e.State == ResultState.WarningTargetAtElevationCutoff).ToArray();
			string[] outOfElevationOrViewTargets = outOfElevationOrView.Select(e => string.Format(StringTable.Translate("Picked Target {0} too close to elevation cutoff angle."), ((TargetScanResult)e).Target.Id)).ToArray();

			string strErrors = errors.Length > 0 ? String.Join("\n", errors) : null;
			string strWarnings = warnings.Length > 0 ? String.Join("\n", warnings) : null;
			string strOutOfElevation = outOfElevationOrViewTargets.Length > 0 ? String.Join("\n", outOfElevationOrViewTargets) : null;

			// Errors always return false and warnings alone return true. With both errors and
			// tilt-line warnings, the elevation list is not shown. Example: one Error result plus
			// one tilt warning gives an error box, then a warning box, then onContinue, and the
			// method returns false.
			if (strErrors != null && strWarnings != null)
			{
				MessageBoxOk("Errors", strErrors, MessageBoxImage.Error, () => MessageBoxOk("Warning", strWarnings, MessageBoxImage.Warning, onContinue));
				return false;
			}

			if (strErrors != null && strOutOfElevation != null)
			{
				MessageBoxOk("Errors", strErrors, MessageBoxImage.Error, () => MessageBoxOk("Warning", strOutOfElevation, MessageBoxImage.Warning, onContinue));
				return false;
			}

			if (strErrors != null)
			{
				MessageBoxOk("Errors", strErrors, MessageBoxImage.Error, onContinue);
				return false;
			}

			if (strWarnings != null)
			{
				MessageBoxOk("Warning", strWarnings, MessageBoxImage.Warning, onContinue);
				return true;
			}

            // With nothing to report, onContinue runs directly, without a dialog.
            if(onContinue != null)
                onContinue();

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool IsValidName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;

			// The length of 1 to 20 characters is counted before trimming, so surrounding spaces
			// count too.
			if (name.Length > 20)
				return false;

			return IsValidPrefix(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected static bool IsValidPrefix(string name)
		{
			// Surrounding spaces are ignored, so a name of spaces only passes this check. Every
			// other character must be an ASCII letter, an umlaut or ß, a digit, a hyphen, an
			// underscore or a space. Example: "Scan_01" passes and "Scan/01" fails.
			string trimed = name.Trim();

			return trimed.All(e => "abcdefghijklmnopqrstuvwxyzöäüßABCDEFGHIJKLMNOPQRSTUVWXYZÖÄÜ-_0123456789 ".Contains(e));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void MessageBoxOk(string invariantTitle, string invariantMessage, MessageBoxImage image, Action onOk = null, params object[] args)
		{
			Action ok = onOk;
			object[] arguments = args;

			// Title and message are passed on as invariant text together with the format
			// arguments; no box image other than the given one is set.
			MessageBoxVM.ShowOk(invariantTitle, invariantMessage, Context, PanelStack, null, image, ok, arguments);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void MessageBoxOk(string invariantTitle, string invariantMessage, Object content, MessageBoxImage image, Action onOk = null, params object[] args)
		{
			Action ok = onOk;

			MessageBoxVM.ShowOk(invariantTitle, invariantMessage, Context, PanelStack, content, image, ok, args);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void MessageBoxYesNo(string invariantTitle, string invariantMessage, Action onYes, Action onNo = null)
		{
			Action no = onNo;

			MessageBoxVM.ShowYesNo(invariantTitle, invariantMessage, Context, PanelStack, null, MessageBoxImage.Confirmation, onYes, no);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void MessageBoxYesNo(string invariantTitle, Object content, Action onYes, Action onNo = null)
		{
			Action no = onNo;

			MessageBoxVM.ShowYesNo(invariantTitle, null, Context, PanelStack, content, MessageBoxImage.Confirmation, onYes, no);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void MessageBoxYesNo(string invariantTitle, string invariantMessage, Action onYes, Action onNo, params object[] args)
		{
			// This overload translates and formats the text itself. A null translation becomes an
			// empty string, so the title and message are never null.
			string title = StringTable.Translate(invariantTitle) ?? "";
			string message = string.Format(StringTable.Translate(invariantMessage) ?? "", args);
			Action no = onNo;

			MessageBoxVM.ShowYesNo(title, message, Context, PanelStack, null, MessageBoxImage.Confirmation, onYes, no);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool WaitForScanner(ScanControlState state)
		{
			// The scanner is already in the requested state without error, so no wait panel is
			// needed.
			if (ScannerState.CheckFlagAndNoError(state))
				return true;

			// Any error flag ends the wait at once with false instead of showing the wait panel.
			if ((ScannerState & ScanControlState.Error) != 0)
				return false;

			PanelStack.PushModal(new WaitForScannerVM(Context, state));

			// The state is read again after the modal wait panel, so the result reflects the
			// scanner at that moment.
			return ScannerState.CheckFlagAndNoError(state);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void LevelDeviceAndStartAction(Action onStart)
		{
			LevelLaserPlummetViewModel levelVm = new LevelLaserPlummetViewModel(Context);

			PanelStack.Push(levelVm, () =>
											{
												// The original action runs only if the leveling
												// panel reports ContPressed; otherwise the flow ends
												// with no further dialog.
												if (levelVm.ContPressed)
													onStart();
											});
		}

		#region INotifyPropertyChanged

		#region Notify

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnTraverseResultsPopped(TraverseResultsBaseVM vm)
		{
			// Each result panel is pushed with this method as its pop callback, so the user can
			// switch between adjusted and unadjusted results until opening a traverse or
			// continuing. Any other action does nothing.
			switch (vm.NextAction)
			{
				case TraverseResultAction.ShowAdjusted:
					AdjustmentResultsVM adjustmentResultsVm = new AdjustmentResultsVM(Context, vm.TraverseId, true);
					PanelStack.Push(adjustmentResultsVm, () => OnTraverseResultsPopped(adjustmentResultsVm));
					break;

				case TraverseResultAction.ShowUnadjusted:
					TraverseResultsVM traverseResultsVm = new TraverseResultsVM(Context, vm.TraverseId);
					PanelStack.Push(traverseResultsVm, () => OnTraverseResultsPopped(traverseResultsVm));
					break;

				case TraverseResultAction.OpenTraverse:
					// The stack is reduced to the top-level panel first, so the begin panel sits
					// directly above it.
					BackToMainMenu();
					PanelStack.Push(new TraverseBeginVM(Context), null);

					// The panel is read back from the stack, so OnOpen is skipped if the push did
					// not make the begin panel current.
					TraverseBeginVM beginVM = PanelStack.CurrentPanel as TraverseBeginVM;
					if (beginVM != null)
						beginVM.OnOpen();
					break;

				case TraverseResultAction.Continue:
					BackToMainMenu();
					break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void OnPropertyChanged(string propName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
			// The trace runs whether or not anyone is subscribed, and is controlled only by the
			// static TracePropertyChanged switch.
			if (TracePropertyChanged)
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "Property {0}.{1} changed", GetType().Name, propName);
		}

		/// <summary>
		/// Raises PropertyChanged for the property that the expression reads, e.g. OnPropertyChanged(() => Title).
		/// </summary>
		protected void OnPropertyChanged<T>(System.Linq.Expressions.Expression<Func<T>> property)
		{
			// Only member-access bodies work. For example, () => Title raises "Title", while any
			// other lambda body makes the cast throw InvalidCastException.
			OnPropertyChanged(((System.Linq.Expressions.MemberExpression)property.Body).Member.Name);
		}

		/// <summary>
		/// The set is created on the first unknown name only, and remembers names already reported.
		/// </summary>
		private HashSet<string> _invalidPropertyNames;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		[DebuggerStepThrough]
		private void VerifyPropertyName(string propertyName)
		{
			// This runs in DEBUG builds only. Each unknown name is traced once per instance
			// because the set rejects repeats.
			if (TypeDescriptor.GetProperties(this)[propertyName] == null)
			{
				if (_invalidPropertyNames == null)
					_invalidPropertyNames = new HashSet<string>();

				if (_invalidPropertyNames.Add(propertyName))
					Tracer.TraceEvent(TraceEventType.Information, 1, "Invalid property name: " + propertyName);
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		private string tabName;

		public string TabName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return tabName; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (tabName != value)
				{
					tabName = value;
					OnPropertyChanged("TabName");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void TabIdToToolbar(int id, ref int toolBar, ref int toolLevel)
		{
			// The base maps every tab to the toolbar passed in and leaves toolBar and toolLevel
			// unchanged.
			ToolBarNr = toolBar;
		}

		public virtual bool ShowBackButton
		{
			get { return true; }
		}

		public virtual void OnEndKeyboardEdit()
		{
			// Do nothing by default
		}

		#region Extensions

		public string PanelName
		{
			// Every occurrence of "VM" is removed, not just a suffix; for example,
			// SetupTargetPickingVM gives SetupTargetPicking.
			get { return GetType().Name.Replace("VM", "").Replace("viewModelBase", ""); }
		}

		public bool ReturnButton { get; set; }

		public bool QuitButton { get; set; }

		#endregion

		#endregion

		#region BackToMainMenu

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void BackToMainMenu()
        {
            try
            {
                // Panels are popped until only one panel and no overlay remain. Each panel is
                // marked with QuitButton just before its pop. A refused pop stops the loop,
                // leaving the remaining panels in place.
                while (! EmITopLevelDialog)
                {
                    IReturnButton vm = PanelStack.CurrentPanelWithAction.VM;
                    if (vm != null)
                        vm.QuitButton = true;
                    if (! PanelStack.Pop())
                        break;
                }
            }
            catch (System.Exception ex)
            {
                // Failures are only traced, so the stack may be left partly unwound.
                TraceException(ex);
            }
        }
	    
        protected bool EmITopLevelDialog
        {
            // True when the stack holds only the bottom panel and no overlay is shown.
            get { return (PanelStack.Count == 1) && (PanelStack.OverlayPanel == null); }
        }
		#endregion

		#region Handle

		bool isCheckingHandle;

		public bool IsCheckingHandle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return isCheckingHandle; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			internal set
			{
				if (isCheckingHandle == value)
					return;

				isCheckingHandle = value;

				OnPropertyChanged("IsCheckingHandle");
			}
		}

		#endregion

		#region Traverse

		public bool IsInTraverse
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Simple and Profiler modes never report a traverse, even when one is set.
				if (MmiMode.Simple == Environment.CurrentMmiMode
					|| MmiMode.Profiler == Environment.CurrentMmiMode)
					return false;

				return null != CurrentTraverse;
			}
		}

		#endregion

		public bool HasRangeMode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.FeatureTable.HasRangeMode; }
		}

		#region StatusText

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected bool CheckDriveSpace(int totalBytes)
		{
			var path = Path.GetPathRoot(Environment.UsbTransfereFolder);
			var drives = DriveInfo.GetDrives();

			// Drives are matched only by the first letter of the USB transfer folder's root, and
			// only ready drives count.
			var dest = drives.Where(e => e.IsReady && e.Name[0] == path[0]).ToArray();

			if (dest.Length == 0)
			{
				MessageBoxOk("Warning", "Destination drive is not available!", MessageBoxImage.Warning);
				return false;
			}

			if (dest[0].TotalFreeSpace < totalBytes)
			{
                // Sizes are shown in kB rounded to three decimals; for example, 1536 bytes shows
                // as 1.5.
                MessageBoxOk("Warning", "Not enough space on destination drive!\nRequired = {0} kB\nFound = {1} kB", MessageBoxImage.Warning, null, Math.Round(totalBytes / 1024.0, 3), Math.Round(dest[0].TotalFreeSpace / 1024.0, 3));
                return false;
			}

			return true;
		}

		#endregion

		#region Current State access

		/// <summary>
		/// The value is -55° brought onto the signed circle, shared by all view models.
		/// </summary>
		protected static Angle ElevationCutoff = Angle.FromDegree(-55.0).SignedCircle;

		#region Fields

		public string Title
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return title; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (title == value)
					return;

				title = value;

				OnPropertyChanged("Title");
			}
		}

		public string Category
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return category; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (category == value)
					return;

				category = value;

				OnPropertyChanged("Category");
			}
		}

		public string StatusText
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return statusText; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (statusText == value)
					return;

				statusText = value;

				OnPropertyChanged("StatusText");
			}
		}

		public virtual int ToolBarNr
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return toolBarNr; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (toolBarNr == value)
					return;

				toolBarNr = value;

				OnPropertyChanged("ToolBarNr");
			}
		}

		public virtual int ToolBarLevel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return toolBarLevel; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (toolBarLevel == value)
					return;

				toolBarLevel = value;

				OnPropertyChanged("ToolBarLevel");
			}
		}

		public bool Show2ndToolbarRow
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _show2ndToolbarRow; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (_show2ndToolbarRow == value)
					return;

				_show2ndToolbarRow = value;

				OnPropertyChanged("Show2ndToolbarRow");
			}
		}

		#endregion

		private string title;
		private string category;
		private string statusText;
		private int toolBarNr;
		private int toolBarLevel;
		bool _show2ndToolbarRow;
        private bool _periodicUpdateCommandConditions;

		#region Root Entities

		public Project CurrentProject
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.CurrentProject; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The comparison is by reference, so setting the same project again neither
				// reloads its environmental correction nor notifies.
				if (ReferenceEquals(Environment.CurrentProject, value))
					return;

				Environment.SetCurrentProject(value);

				// The new correction is stored in a static field, so it changes for every view
				// model, not just this one.
				if (value != null)
					CurrentEnvironmentalCorrection = ScanStore.GetCurrentEnvironmentalCorrection(value.Id);

				OnPropertyChanged("CurrentProject");
			}
		}

		public Traverse CurrentTraverse
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Environment.CurrentTraverse; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// When no traverse is set, any value, null included, is passed on; otherwise
				// Equals decides whether anything changes.
				if (Environment.CurrentTraverse != null && Environment.CurrentTraverse.Equals(value))
					return;

				Environment.SetCurrentTraverse(value);

				OnPropertyChanged("CurrentTraverse");
				// IsInTraverse depends on the traverse, so it is notified too.
				OnPropertyChanged("IsInTraverse");
			}
		}

		public bool AdvMmiModeSupported
		{
			// Only the Full and SimpleOnP20 modes count as advanced.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return MmiMode.Full == Environment.CurrentMmiMode || MmiMode.SimpleOnP20 == Environment.CurrentMmiMode; }
		}

		#region Config

		public virtual Guid CurrentTargetFitTypeId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Configuration.GetCurrentTargetFitTypeId(); }
		}

		public virtual Guid CurrentTargetTypeId
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Configuration.CurrentTargetTypeId; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (Configuration.CurrentTargetTypeId == value)
					return;

				Configuration.CurrentTargetTypeId = value;

				OnPropertyChanged("CurrentTargetTypeId");
				OnPropertyChanged("CurrentTargetFitTypeId");
			}
		}

		public virtual bool TiltOutOfRange
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ScannerState.CheckFlag(ScanControlState.CompensatorErrorRange); }
		}

		public virtual bool ApplyFilter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				var scanParameter = DefaultScanParameters;
				return scanParameter.MinMaxFilter.ApplyRangeFilter;
			}
		}

		#endregion

		/// <summary>
		/// The field is static and filled on first read, so all view models share one value. It is
		/// loaded for the configured project id, or set to LsaCorrection when there is no scan
		/// store.
		/// </summary>
		private static EnvironmentalCorrection currentEnvironmentalCorrection;

		public EnvironmentalCorrection CurrentEnvironmentalCorrection
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (null != currentEnvironmentalCorrection)
					return currentEnvironmentalCorrection;

				currentEnvironmentalCorrection = ScanStore != null ? ScanStore.GetCurrentEnvironmentalCorrection(Configuration.CurrentProjectId) : EnvironmentalCorrection.LsaCorrection;
				return currentEnvironmentalCorrection;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected set
			{
				// Only the instance making the change raises the notification, even though every
				// view model shares the value.
				if (object.Equals(currentEnvironmentalCorrection, value))
					return;

				currentEnvironmentalCorrection = value;

				OnPropertyChanged("CurrentEnvironmentalCorrection");
				// ApplyScaleFactor derives from the correction, so it is announced together with
				// it.
				OnPropertyChanged("ApplyScaleFactor");
			}
		}

		public virtual bool ApplyScaleFactor
		{
			// Any correction other than LsaCorrection means a scale factor is applied.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return !CurrentEnvironmentalCorrection.Equals(EnvironmentalCorrection.LsaCorrection); }
		}

		public virtual int RangeModeIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return (int)DefaultScanParameters.OverviewRangeScanMode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		#endregion

		#endregion
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnConfigurationCurrentProjectIdChanged(object sender, ProjectIdChangedEventArgs args)
        {
            // Without a scan store, the shared correction keeps its old value for the new project
            // id.
            if (ScanStore != null)
            {
                CurrentEnvironmentalCorrection =
                    ScanStore.GetCurrentEnvironmentalCorrection(args.NewValue);
            }
        }

        #region MmiMode
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static string BooleanToActivation(bool isActivated)
        {
            return StringTable.Translate(isActivated ? "Activated" : "Deactivated");
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        void OnPinCodePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the TimedOut property matters. After a time-out a PIN panel is pushed, unless a
            // PIN or unlocking-key panel is already current, so repeated events do not stack
            // duplicates.
            if (e.PropertyName != "TimedOut")
                return;
            if (Environment.PinCodeController.TimedOut)
            {
                if (PanelStack.CurrentPanel is PinCodeViewModel ||
                    PanelStack.CurrentPanel is LoadUnlockingKeyViewModel)
                    return;
                PanelStack.Push(new PinCodeViewModel(Context), null);
            }
        }
	}
	#endregion
}

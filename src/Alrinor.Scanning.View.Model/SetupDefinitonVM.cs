
/*
 * Abstract view model for defining an instrument setup. The user picks a backsight project and
 * point, sets the target type and the heights, picks targets from the video image or the red
 * laser, scans them, then runs a setup calculation and decides on its result. Picking runs
 * OnPickTarget, TakeOrInsertPoint, a pick method, AddTargetItem and optionally PreScanTarget.
 * Execution runs OnExecuteSetup, DeleteOldResultsAndExecuteSetup, InternalExecuteSetup,
 * GetActivityResult and OnViewResultCompleted, and ends in OnPopPanel saving or discarding.
 * DefinedTargetScans, CurrentSetup, State and SetupResult are shared along both paths. Init must
 * run before the panel is used, and derived classes supply the result panel, the add-target
 * handling and the execute guard.
 */
namespace Alrinor.Scanning.View.Model
{
	using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Windows;
	using System.Windows.Data;
	using Data;
	using Alrinor.Scanning.Control;
	using Measurement;
	using Point = Alrinor.Scanning.Data.Point;
	using Vector = Alrinor.Scanning.Vector;


	public abstract class SetupDefinitonVM : ViewModelBase, ISetupDefinitonVM, IReturnButton
	{
		/// <summary>
		/// Captured from DefaultScanParameters at construction and handed to the live-image pick
		/// panel in PickTargetFromPoint.
		/// </summary>
		private readonly ScanParameter _scanParameter;
		/// <summary>
		/// Only read by OnDelete, where it selects the confirmation text that omits the target
		/// name; derived classes set it.
		/// </summary>
		protected bool LateBacksightDefinition;
		/// <summary>
		/// Set by every TargetHeight change and cleared whenever a target item is added; if still
		/// set after the calculation run in traverse mode, the height is stored as
		/// TraverseLastTargetHeight.
		/// </summary>
		protected bool TargetHeightChanged;

		private bool _isExecutingCommand;
		private double? _instrumentHeight;
		private Point _selectedPoint;
		private double _targetHeight;
		private TargetType _targetType;
		private TargetTypeH _targetTypeH;
		private ProjectInfo _backSightProject;
		private BacksightTargetItem _selectedTarget;
		private IEnumerable<Point> _backSightPoints;
		private TargetPickSource _targetPickSource;
		private BacksightTargetItems _definedTargetScans;
		private bool _setupSaved;
		private bool _setupExecuted;
		private Setup _oldSetup;
		private Setup _currentSetup;
		private Point _stationPoint;
		private IEnumerable<ProjectInfo> _projects;
		private PreSelectedSetup _method;
		private SetupDefinitonVmState _state;
		private CalculateSetupResult _setupResult;
		/// <summary>
		/// Set by any InstrumentHeight change and never cleared here; decides whether
		/// TraverseLastInstrumentHeight is written after the calculation.
		/// </summary>
		private bool _instrumentHeightChanged;
		/// <summary>
		/// Derived classes provide the result panel shown after a successful calculation, the
		/// reaction to the AddTargets choice and the guard used by OnExecuteSetup.
		/// </summary>
		protected abstract SetupResultVM GetResultVM(IViewContext context);
		protected abstract void GetTabNameAddTarget();
		public abstract bool OnCanExecuteSetup();
		private List<TargetTypeH> _targetTypeList;

		/// <summary>
		/// Only creates the target list bound to ScanStore and restores the last pick source; Init
		/// still has to supply method, projects, station point and heights.
		/// </summary>
		protected SetupDefinitonVM(IViewContext context)
			: base(context)
		{
			DefinedTargetScans = new BacksightTargetItems(ScanStore);
			_targetPickSource = Configuration.SetupTargetPickSource;
			_scanParameter = DefaultScanParameters;
		}

		/// <summary>
		/// Order matters: OldSetup is read from ScanControl before any setup is changed, so the
		/// discard path in OnPopPanel can restore it.
		/// </summary>
		protected virtual void Init(PreSelectedSetup method, IEnumerable<ProjectInfo> projects, Point stationPoint, double instrumentHeight)
		{
			Method = method;
			// A list is kept as is; any other sequence is copied to an array, so later lookups
			// such as Projects.Single enumerate fixed data.
			Projects = projects as IList<ProjectInfo> ?? projects.ToArray();

			InstrumentHeight = instrumentHeight;

			var all = Configuration.GetTargetTypes();

			TargetTypeList = all.Select(e => new TargetTypeH(e)).ToList();
			State = SetupDefinitonVmState.Unknown;
			OldSetup = ScanControl.GetCurrentSetup();

			StationPoint = stationPoint;

			// Prefers the configured current type id, else the first type; assigning TargetTypeH
			// cascades into TargetType and, for a nonzero default height, into TargetHeight.
			if (TargetTypeList != null)
				TargetTypeH = TargetTypeList.FirstOrDefault(e => e.Id == Configuration.CurrentTargetTypeId) ?? TargetTypeList.FirstOrDefault();
		}

		public BacksightTargetItems DefinedTargetScans
		{
			get { return _definedTargetScans; }
			protected set
			{
				_definedTargetScans = value;
			}
		}

		/// <summary>
		/// A new ListCollectionView is built on every read, so sorting or filtering set on one
		/// instance is not carried into the next read.
		/// </summary>
		public ListCollectionView SortableTargetScans
		{
			get { return new ListCollectionView(DefinedTargetScans); }
		}

		public bool SetupSaved
		{
			get { return _setupSaved; }
			private set { _setupSaved = value; }
		}

		public bool SetupExecuted
		{
			get { return _setupExecuted; }
			private set { _setupExecuted = value; }
		}

		public Setup OldSetup
		{
			get { return _oldSetup; }
			private set { _oldSetup = value; }
		}

		public Setup CurrentSetup
		{
			get { return _currentSetup; }
			set { _currentSetup = value; }
		}
		public Point StationPoint
		{
			get { return _stationPoint; }
			protected set { _stationPoint = value; }
		}

		public IEnumerable<ProjectInfo> Projects
		{
			get { return _projects; }
			private set { _projects = value; }
		}

		public PreSelectedSetup Method
		{
			get { return _method; }
			private set { _method = value; }
		}

		public SetupDefinitonVmState State
		{
			get { return _state; }
			private set { _state = value; }
		}

		public CalculateSetupResult SetupResult
		{
			get { return _setupResult; }
			private set { _setupResult = value; }
		}
		public List<TargetTypeH> TargetTypeList
		{
			get { return _targetTypeList; }
			private set
			{
				_targetTypeList = value;
			}
		}

		protected bool IsExecutingCommand
		{
			get { return _isExecutingCommand; }
			set
			{
				if (_isExecutingCommand == value)
					return;
				_isExecutingCommand = value;
				OnPropertyChanged("IsExecutingCommand");
			}
		}
		/// <summary>
		/// Mirrors the value into CurrentSetup.HeightOverPoint, with null written as 0; while null
		/// a prompt is shown and OnCanPickTarget refuses.
		/// </summary>
		public double? InstrumentHeight
		{
			get { return _instrumentHeight; }
			set
			{
				if (_instrumentHeight == value)
					return;


				_instrumentHeight = value;
				if (CurrentSetup != null)
					CurrentSetup.HeightOverPoint = _instrumentHeight ?? 0;
				StatusText = (InstrumentHeight.HasValue) ? "" : StringTable.Translate("Please enter instrument height!");

				_instrumentHeightChanged = true;

				OnPropertyChanged("InstrumentHeight");
			}

		}

		/// <summary>
		/// Setting a point first resolves its target: a defined target scan whose id equals the
		/// point name wins, otherwise the point's LastTarget is used.
		/// </summary>
		public virtual Point SelectedPoint
		{
			get { return _selectedPoint; }
			set
			{

				if (Equals(_selectedPoint, value))
					return;

				_selectedPoint = value;
				OnPropertyChanged("SelectedPoint");

				if (_selectedPoint == null)
					return;

				Target backsightTarget = null;

				if (DefinedTargetScans != null)
				{
					var targetScan = DefinedTargetScans.FirstOrDefault(e => e.Value.Target.Id == SelectedPoint.Name);
					if (targetScan != null)
					{
						backsightTarget = targetScan.Value.Target;
					}
				}

				if (backsightTarget == null)
					backsightTarget = _selectedPoint.LastTarget;

				// With a known target the type is matched by type name and left unchanged if no
				// name matches; with no target the configured type is used, else the first
				// Spherical100 target.
				if (TargetTypeList != null)
				{
					if (backsightTarget != null)
					{
						var targetType = TargetTypeList.FirstOrDefault(e => e.Name == backsightTarget.TypeName);
						if (targetType != null)
							TargetTypeH = targetType;
					}
					else
					{
						TargetTypeH = TargetTypeList.FirstOrDefault(e => e.Id == Configuration.CurrentTargetTypeId)
							?? TargetTypeList.FirstOrDefault(e => e.FitType == TargetFitType.Spherical100 && e.Class == TargetClass.Target);
					}
				}
				// TargetHeight is written after TargetTypeH because the TargetType setter
				// overwrites the height with a nonzero default. Example: default 0.2 and stored
				// target height 0.15 give 0.2 first, then 0.15.
				if (backsightTarget != null)
					TargetHeight = backsightTarget.Height;
				else
					TargetHeight = IsInTraverse ? Configuration.TraverseLastTargetHeight : 0;
			}
		}

		/// <summary>
		/// Uses exact double equality; any different value marks TargetHeightChanged for the
		/// traverse persistence after calculation.
		/// </summary>
		public double TargetHeight
		{
			get { return _targetHeight; }
			set
			{
				if (_targetHeight == value)
					return;


				_targetHeight = value;
				TargetHeightChanged = true;

				OnPropertyChanged("TargetHeight");
			}
		}

		/// <summary>
		/// Height is editable only for types with a default height of 0 or of class
		/// BridgePointSpheric; the TargetType setter raises the change for this property.
		/// </summary>
		public bool CanChangeTargetHeight
		{
			get
			{
				return _targetType != null && (_targetType.DefaultHeight == 0 || _targetType.Class == TargetClass.BridgePointSpheric);
			}
		}

		/// <summary>
		/// Stores the type id on the current panel and forces a nonzero DefaultHeight into
		/// TargetHeight; null only clears the field.
		/// </summary>
		public TargetType TargetType
		{
			get { return _targetType; }
			set
			{

				if (Equals(_targetType, value))
					return;

				_targetType = value;
				OnPropertyChanged("TargetType");
				OnPropertyChanged("CanChangeTargetHeight");
				if (_targetType != null)
					PanelStack.CurrentPanel.CurrentTargetTypeId = _targetType.Id;
				OnPropertyChanged("CurrentTargetTypeId");

				if (_targetType != null && _targetType.DefaultHeight != 0)
					TargetHeight = _targetType.DefaultHeight;
			}
		}

		/// <summary>
		/// Wrapper over a TargetType; a non-null value pushes its Tt into TargetType, while null
		/// leaves TargetType unchanged.
		/// </summary>
		public TargetTypeH TargetTypeH
		{
			get { return _targetTypeH; }
			set
			{

				if (Equals(_targetTypeH, value))
					return;

				_targetTypeH = value;
				OnPropertyChanged("TargetTypeH");
				if (_targetTypeH != null)
					TargetType = _targetTypeH.Tt;
			}
		}
		/// <summary>
		/// HideAllNames runs before the equality check, so it happens even when the same project is
		/// assigned again.
		/// </summary>
		public virtual ProjectInfo BackSightProject
		{
			get { return _backSightProject; }
			set
			{
				DefinedTargetScans.HideAllNames(true);
				if (_backSightProject == value) return;
				_backSightProject = value;

				if (value != null)
					Configuration.ResectionLastUsedReferenceProject = value.Id;

				// Clearing the cache makes BacksightPoints reload from ScanStore for the new
				// project on the next read.
				_backSightPoints = null;
				OnPropertyChanged("BackSightProject");
				OnPropertyChanged("BacksightPoints");
				OnPropertyChanged("PointNames");

				// Picks the newest point that has a LastTarget, else the newest point; for example
				// A (older, with target) beats B (newer, without). An empty project yields null.
				var point = BacksightPoints.OrderByDescending(e => e.TimeStamp).FirstOrDefault(e => e.LastTarget != null) ?? BacksightPoints.OrderByDescending(e => e.TimeStamp).FirstOrDefault();

				SelectedPoint = point;
			}
		}

		public BacksightTargetItem SelectedTarget
		{
			get { return _selectedTarget; }
			set
			{
				_selectedTarget = value;
				OnPropertyChanged("SelectedTarget");
			}
		}
		/// <summary>
		/// Points are loaded once per project and cached; the result excludes the station point and
		/// is ordered by timestamp, then name. StationPoint must be set when a project is selected.
		/// </summary>
		public IEnumerable<Point> BacksightPoints
		{
			get
			{
				if (_backSightPoints == null && BackSightProject != null)
				{
					_backSightPoints = ScanStore.GetPoints(BackSightProject.Id);
				}

				if (BackSightProject == null)
					return Enumerable.Empty<Point>();

				return from point in _backSightPoints where
							point.ProjectId == BackSightProject.Id && point.Id != StationPoint.Id

							orderby point.TimeStamp ascending, point.Name ascending
							select point;
			}
		}
		/// <summary>
		/// Names of the backsight points joined with the ids of the defined targets, duplicates
		/// removed, so targets typed without a stored point are offered too.
		/// </summary>
		public IEnumerable<string> PointNames
		{
			get
			{

				return BacksightPoints.Where(e => e.ProjectId == BackSightProject.Id && e.Id != StationPoint.Id
					).Select(e => e.Name).Union(DefinedTargetScans.Select(e => e.Value.Target.Id)).Distinct();
			}
		}

		/// <summary>
		/// The setter stores the item returned by the view's GetTargetSelected, not the view
		/// itself.
		/// </summary>
		public ITargetScanView SelectedTargetScanView
		{
			get { return SelectedTarget; }
			set { SelectedTarget = value.GetTargetSelected; }
		}
		/// <summary>
		/// Returns 0 when no instrument height has been entered.
		/// </summary>
		public double InstrumentHeightValue
		{
			get
			{
				var ic = InstrumentHeight;

				if (ic == null)
					return 0d;

				return InstrumentHeight.Value;
			}
		}
		/// <summary>
		/// ToggleVisibility runs before the change notification, so configuration and laser state
		/// are updated first.
		/// </summary>
		public TargetPickSource TargetPickSource
		{
			get { return _targetPickSource; }
			set
			{
				if (_targetPickSource == value)
					return;

				_targetPickSource = value;
				ToggleVisibility();
				OnPropertyChanged("TargetPickSource");
			}
		}
		public virtual string TargetName
		{
			get { return SelectedPoint == null ? string.Empty : SelectedPoint.Name; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Status is cleared and the compensator checked before any stored result is deleted or any
		/// scan starts.
		/// </summary>
		public virtual void OnExecuteSetup()
		{
			if (!OnCanExecuteSetup()) return;
			StatusText = null;
			CheckCompensatorAndDoAction(DeleteOldResultsAndExecuteSetup);
		}

		/// <summary>
		/// For every defined target without a result, a stored TargetScanResult of the same target
		/// id in the current setup is deleted. Targets still to be scanned then run before the
		/// calculation.
		/// </summary>
		private void DeleteOldResultsAndExecuteSetup()
		{
			SetupExecuted = true;

			var storedResults = ScanStore.GetResults(CurrentSetup.ProjectId, CurrentSetup.Id).OfType<TargetScanResult>().ToList();

			foreach (var targetScan in DefinedTargetScans.Where(e => e.Result == null).Select(e => e.Value))
			{
				var storedResult = storedResults.FirstOrDefault(e => e.Target.Id == targetScan.Target.Id);
				if (storedResult != null)
					ScanStore.DeleteResult(storedResult.ProjectId, storedResult.Id);
			}

			PreScanTarget(DefinedTargetScans.LeftTargetSelectedScan(), InternalExecuteSetup);
		}

		/// <summary>
		/// Scans already finished are passed as PreTargetScan; a derived override returning null
		/// makes InternalExecuteSetup only trace an error.
		/// </summary>
		protected virtual CalculateSetup GetSetupCalculationActivity()
		{
			var result = new CalculateSetup(HlpSet.Trans(Method), DefinedTargetScans.BacksightDefinitions, 0) {PreTargetScan = DefinedTargetScans.AllScanned().ToArray()};
			return result;
		}

		/// <summary>
		/// Makes CurrentSetup current, scans any targets still pending, then runs the calculation
		/// group behind a wait panel whose completion evaluates the results.
		/// </summary>
		public void InternalExecuteSetup()
		{
			ScanControl.SetCurrentSetup(CurrentSetup);
			PreScanTarget(DefinedTargetScans.LeftTargetSelectedScan(),
				() =>
				{
					var calcActivity = GetSetupCalculationActivity();
					if (calcActivity != null)
					{

						var group = new ActivityGroup(string.Format("{0} Setup", Method), new Activity[] { calcActivity });

						ScanControl.Run(group, Environment.ScanStoreConnection);

						PanelStack.Push(new WaitForTaskVM(Context, StringTable.Translate("Target Scanning@TitleBar"), group),
							() =>
							{
								// In traverse mode only the heights that changed are stored, and
								// the configuration is saved once if either changed.
								if (IsInTraverse)
								{
									if (TargetHeightChanged)
										Configuration.TraverseLastTargetHeight = TargetHeight;

									if (_instrumentHeightChanged)
										Configuration.TraverseLastInstrumentHeight = InstrumentHeight ?? Double.NaN;

									if (TargetHeightChanged || _instrumentHeightChanged)
										Context.SaveConfiguration();
								}

								// Results of the scanned targets are keyed by their activity id so
								// they can be merged with those of the last run.
								var results = DefinedTargetScans.AllScanned().ToDictionary(e => e.ActivityId, e => (Result)e);

								//get results from last activity run.
								var lastResults = ScanControl.GetLastResults() ?? new Dictionary<Guid, Result>();

								// Merging goes through Union of key/value pairs; a key present in
								// both with values that are not Equal would make ToDictionary
								// throw.
								var fullList = lastResults.Union(results).ToDictionary(e => e.Key, e => e.Value);

								// Without a calculation result the setup is marked for discard and
								// this panel is popped, which lets OnPopPanel delete the setup.
								if (fullList.Count == 0 || !fullList.Values.OfType<CalculateSetupResult>().Any())
								{
									State = SetupDefinitonVmState.DiscardSetup;
									PanelStack.Pop();
								}
								else
								{
									GetActivityResult(fullList);
								}
							});
					}
					else
					{
						Tracer.TraceEvent(TraceEventType.Error, 0, "GetSetupCalculationActivity returned null");
					}
				});
		}

		/// <summary>
		/// SingleOrDefault throws if more than one CalculateSetupResult is present. State is reset
		/// to Unknown before the result panel opens.
		/// </summary>
		private void GetActivityResult(Dictionary<Guid, Result> results)
		{
			if (results == null || results.Count == 0) return;
			SetupResult = results.Values.OfType<CalculateSetupResult>().SingleOrDefault();

			State = SetupDefinitonVmState.Unknown;
			if (SetupResult == null || SetupResult.State != ResultState.Success)
				MessageBoxOk("No setup result available.", "Unknown Error", MessageBoxImage.Error, null);
			else
			{
				//set to unused any backsight without measured center
				if (SetupResult.CalculateSetupResultState == CalculateSetupResultState.Successful)
				{
					// On a successful calculation, backsights with no measured center are flagged
					// as unused.
					foreach (var backsight in SetupResult.Backsights)
						if (backsight.MeasuredCenter == null)
							backsight.UsedForCalculation = false;
				}

				var  resultViewModel = GetResultVM(Context);
				resultViewModel.Init(SetupResult, OldSetup);
				PanelStack.Push(resultViewModel, () => OnViewResultCompleted(resultViewModel));
			}
		}

		/// <summary>
		/// A missing or failed result always forces discard. Unknown refuses this pop, then pops
		/// again with DiscardSetup so the second call deletes the setup. Discard returns without
		/// calling the base.
		/// </summary>
		public override void OnPopPanel(ref bool refusePopping)
		{
			if (SetupResult == null || SetupResult.State != ResultState.Success)
				State = SetupDefinitonVmState.DiscardSetup;
			switch (State)
			{
				case SetupDefinitonVmState.Unknown:
					refusePopping = true;
					State = SetupDefinitonVmState.DiscardSetup;
					PanelStack.Pop();
					break;
				case SetupDefinitonVmState.SaveSetup:
					SaveSetup();
					SetupSaved = true;
					break;
				case SetupDefinitonVmState.DiscardSetup:
					CurrentProject.RemoveSetup(CurrentSetup);
					ScanStore.DeleteSetup(CurrentSetup);
					ScanStore.Update(CurrentProject);

					//Is intrument station point added
					if (Method == PreSelectedSetup.InstrumentResection)
					{
						if (CurrentSetup != null && CurrentSetup.StationPoint != null)
							ScanStore.DeletePoint(CurrentSetup.StationPoint, true);
						ScanStore.Update(CurrentProject);
					}
					SetupResult = null;
					// The setup captured in Init becomes current again.
					ScanControl.SetCurrentSetup(OldSetup);
					SetupSaved = false;
					return;
			}
			base.OnPopPanel(ref refusePopping);
		}

		/// <summary>
		/// The laser pointer is shown only while this panel is visible in RedLaser mode.
		/// </summary>
		public override void OnPanelTurnedInvisible()
		{
			if (TargetPickSource == TargetPickSource.RedLaser)
				HideLaserpointer();
			base.OnPanelTurnedInvisible();
		}

		public override void OnPanelTurnedVisible()
		{
			if (TargetPickSource == TargetPickSource.RedLaser)
				ShowLaserpointer();
			base.OnPanelTurnedVisible();
			// Re-enables the commands that OnTargetScan disabled once a pushed panel returns here.
			IsExecutingCommand = false;
		}

		/// <summary>
		/// add points and backsights to database
		/// </summary>
		private void SaveSetup()
		{
			// For these methods the backsight points are also turned into control points; the
			// station point always is.
			var setInStationPointAsControl = SetupResult.Setup.Method == SetupMethod.Resection ||
						SetupResult.Setup.Method == SetupMethod.Resection6Parameter || SetupResult.Setup.Method == SetupMethod.AutoSetup || SetupResult.Setup.Method == SetupMethod.Traverse;

			StationPoint.ChangeToControlPoint();

			var definitions = DefinedTargetScans.BacksightDefinitions;

			var tuples = new List<Tuple<TargetScanResult, Point>>();

			// The point comes from the backsight definition. Failing that, a scan with a center
			// reuses the project point named after the target or creates one at that center; with
			// neither, the backsight is skipped.
			foreach (var backsight in SetupResult.Backsights)
			{
				var definition = definitions.FirstOrDefault(e => e.TargetScanActivityId == backsight.Scan.ActivityId);
				var backPoint = definition == null ? null : definition.BacksightPoint;

				if (backPoint == null)
				{
					if (backsight.Scan.Center == null)
						continue;

					var ptInProject = ScanStore.GetPoints(CurrentProject.Id);
					backPoint = ptInProject.FirstOrDefault(e => e.Name == backsight.Target.Id);
					if (backPoint == null)
					backPoint = new Point(backsight.Target.Id, CurrentProject.Id, backsight.Scan.Center);
				}

				if (setInStationPointAsControl)
					backPoint.ChangeToControlPoint();

				// A measured center differing from the current coordinate is appended as a new
				// coordinate of the point.
				if (!Equals(backPoint.CurrentCoordinate, backsight.Scan.Center) && backsight.Scan.Center != null)
					backPoint.AddCoordinate(backsight.Scan.Center);

				tuples.Add(new Tuple<TargetScanResult, Point>(backsight.Scan, backPoint));

			}
			// With transactions the setup and all pairs are saved in one call; otherwise each
			// scan, point and finally the result are updated one by one.
			if (Environment.SystemInfo.HasTransactions())
			{
				ScanStore.SaveSetup(SetupResult, tuples.ToArray());
			}
			else
			{
				foreach (var item in tuples)
				{
					ScanStore.Update(item.Item1);
					ScanStore.Update(item.Item2);
				}
				ScanStore.Update(SetupResult);
			}
		}

		/// <summary>
		/// SaveSetup makes the result's setup current and pops, so OnPopPanel saves. DiscardSetup
		/// keeps this panel open when the result panel was left by its return button. Any other
		/// state throws.
		/// </summary>
		protected virtual void OnViewResultCompleted(SetupResultVM resultViewModel)
		{
			switch (resultViewModel.State)
			{
				case SetupResultVMState.AddTargets:
					GetTabNameAddTarget();
					break;
				case SetupResultVMState.RedoActivityGroup:
					resultViewModel.RedoActivity(this, resultViewModel);
					break;
				case SetupResultVMState.SaveSetup:
					ScanControl.SetCurrentSetup(resultViewModel.Result.Setup);
					State = SetupDefinitonVmState.SaveSetup;
					PanelStack.Pop();
					break;
				case SetupResultVMState.DiscardSetup:
					if(resultViewModel.ReturnButton)
						break;
					State = SetupDefinitonVmState.DiscardSetup;

					PanelStack.Pop();
					break;
				default:
					throw new InvalidEnumArgumentException("SetupResultVMState");
			}
		}

		/// <summary>
		/// Rebuilds the target from the current type and height and applies it to the selected item
		/// and to the matching scanned result; SelectedTarget must not be null.
		/// </summary>
		protected void RefreshScannedTarget(string targetId)
		{
			var target = new Target(targetId, TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);
			SelectedTarget.Value.Target = target;

			var scannedTarget = DefinedTargetScans.AllScanned().FirstOrDefault(e => e.Target.Id == targetId);
			if (scannedTarget != null)
				scannedTarget.Target = target;
		}

		/// <summary>
		/// The given item is scanned first; the execute path then deletes stale results and scans
		/// whatever is still pending.
		/// </summary>
		internal void ScanTargetAndExecuteSetup(BacksightTargetItem targetItem)
		{
			PreScanTarget(new[] { targetItem }, DeleteOldResultsAndExecuteSetup);
		}

		/// <summary>
		/// A null vector means nothing was picked. The point name becomes the target id.
		/// </summary>
		protected virtual void OnTargetPickedCompleted(Point point, ISelVector selVector)
		{
			if (selVector.SelectedVector == null)
				return;

			OnTargetPickedCompleted(point.Name, point, selVector.SelectedVector, selVector.FromScanButton);

		}
		/// <summary>
		/// Scans immediately only when the pick was made with the scan button.
		/// </summary>
		protected void OnTargetPickedCompleted(string targetId, Point point, Vector guessCenter, bool doScanNow)
		{
			SelectedTarget = AddTargetItem(targetId, point, guessCenter);
			TargetHeightChanged = false;
			OnPropertyChanged("PointNames");

			if (doScanNow)
			{
				StatusText = null;
				CheckCompensatorAndDoAction(() => PreScanTarget(new[] { SelectedTarget }));
			}
		}

		private BacksightTargetItem AddTargetItem(string targetId, Point point, Vector guessCenter)
		{
			// SetAzimuth and Traverse keep a single target, so earlier ones are dropped. For
			// KnownBacksight the picked direction is kept, with the distance taken from the vector
			// of the point's easting, northing and height.
			switch (Method)
			{
				case PreSelectedSetup.SetAzimuth:
				case PreSelectedSetup.Traverse:
					DefinedTargetScans.Clear();
					break;
				case PreSelectedSetup.KnownBacksight:
					if (point != null)
					{
						var pointVector = Vector.FromEastingNorthingHeight(point.Easting, point.Northing, point.Height);
						guessCenter = Vector.FromDirDist(guessCenter.Direction, pointVector.Distance);
					}
					break;
			}

			var target = new Target(targetId, TargetType.Name, TargetType.FitType, TargetType.Diameter, TargetHeight, TargetType.TargetOffset);

			// Traverse and ordinary setups have separate two-face settings; two faces scan with
			// Face.Both.
			var isTwoFaceScan = IsInTraverse ? Configuration.TraverseTwoFaces : Configuration.SetupTwoFaces;
			var targetScan = new TargetScan(target, isTwoFaceScan ? Face.Both : Face.Face1, guessCenter, CurrentEnvironmentalCorrection);

			var existingScan = DefinedTargetScans.Select(e => e.Value).FirstOrDefault(e => e.Target.Id == targetId);
			// An earlier scan with the same target id is un-scanned before the new item is added.
			if (existingScan != null)
				DefinedTargetScans.UnScan(existingScan);

			var targetItem = new BacksightTargetItem(Configuration, targetScan, point, false);
			DefinedTargetScans.Add(targetItem);
			return targetItem;
		}

		/// <summary>
		/// Builds a definition that is always used for calculation; OrgCoordinate is null when no
		/// point is given.
		/// </summary>
		public static BacksightDefinition AddBacksightDefinitions(Point point, Guid targetScanId)
		{
			BacksightDefinition backsightDefinition = new BacksightDefinition();
			backsightDefinition.BacksightPoint = point;
			backsightDefinition.OrgCoordinate = point == null ? null : point.CurrentCoordinate;
			backsightDefinition.TargetScanActivityId = targetScanId;
			backsightDefinition.UseForCalculation = true;
			return backsightDefinition;
		}

		public virtual void OnEdit()
		{
			if (!OnCanEdit()) return;

			// The edit panel works on a new collection of the target scans together with the
			// selected scan and the known point names.
			var editVm = new EditTargetDefinitionVM(Context, new ObservableCollection<TargetScan>(DefinedTargetScans.Select(e => e.Value)), SelectedTarget.Value, PointNames);
			PanelStack.Push(editVm, () => OnEditTargetScanCompleted(editVm));
		}

		protected virtual void OnEditTargetScanCompleted(EditTargetDefinitionVM vm)
		{
			// When the edited selection is not found, the whole list is replaced by the edited
			// scans, which then have no point attached.
			SelectedTarget = DefinedTargetScans.GetSingelScan(vm.SelectedTargetScan());
			if (SelectedTarget == null)
				DefinedTargetScans.SetNewTargetScans(vm.DefinedTargetScans.Select(e => new BacksightTargetItem(Configuration, e, null, true)));

			if (SelectedPoint == null)
				return;

			var targetItem = DefinedTargetScans.FirstOrDefault(e => e.Name == SelectedPoint.Name);
			if (targetItem != null)
			{
				// Type and height are resynchronised from the target matching the selected point;
				// a type name not in the list yields null, which leaves TargetType unchanged.
				TargetTypeH = TargetTypeList.FirstOrDefault(e => e.Name == targetItem.Value.Target.TypeName);
				TargetHeight = targetItem.Value.Target.Height;
			}
			OnPropertyChanged("DefinedTargetScans");
		}

		public virtual bool OnCanEdit()
		{
			if (_isExecutingCommand)
				return false;
			return SelectedTarget != null;
		}

		public void OnDelete()
		{
			if (!OnCanDelete()) return;

			Action okAction = () =>
			{
				// Writes the field directly, so no SelectedTarget change notification is raised.
				DefinedTargetScans.Remove(_selectedTarget);
				_selectedTarget = null;
				OnPropertyChanged("DefinedTargetScans");
			};
			if(LateBacksightDefinition)
				MessageBoxYesNo("Confirmation", "Do you really want to delete the target?", okAction, null);
			else
				MessageBoxYesNo("Confirmation", "Do you really want to delete the target {0}?", okAction, null, SelectedTarget.Name);
		}
		public bool OnCanDelete()
		{
			if (_isExecutingCommand)
				return false;
			return SelectedTarget != null;
		}

		public void OnNewPoint()
		{
			if (!OnCanNewPoint()) return;

			var newPoint = new EditControlPointVM(Context, null, CurrentProject.Id, null);
			PanelStack.Push(newPoint, () => OnNewControlPointCompleted(newPoint.ControlPoint));
		}

		private void OnNewControlPointCompleted(Point e)
		{
			if (e == null)
				return;
			// Switches the backsight project to the current project; Single throws unless exactly
			// one project has that id.
			BackSightProject = Projects.Single(project => project.Id == CurrentProject.Id);
			// Reloaded explicitly because the setter keeps the old cache when the project was
			// already selected, and that cache lacks the new point.
			_backSightPoints = ScanStore.GetPoints(BackSightProject.Id);
			SelectedPoint = e;
		}

		public bool OnCanNewPoint()
		{
			return BackSightProject != null;
		}

		public void OnView()
		{
			if (!OnCanView()) return;

			var results = DefinedTargetScans.AllScanned().ToArray();
			var tvm = new TargetViewerVM(Context, results, SelectedTargetScanView.GetTargetScanResult);
			PanelStack.Push(tvm, null);
		}
		/// <summary>
		/// A missing center still allows viewing when at least one line was scanned; unknown states
		/// throw.
		/// </summary>
		public bool OnCanView()
		{
			var selectedTargetView = SelectedTargetScanView;
			if (selectedTargetView == null)
				return false;
			var enumValue = selectedTargetView.MeasuredCenter;
			switch (enumValue)
			{
				case TargetScanResultState.MeasurementSucceeded:
					return true;
				case TargetScanResultState.MeasuredCenterMissing:
					var targetScan = selectedTargetView.GetTargetScanResult;
					return targetScan != null && targetScan.NumScannedLines > 0;
				case TargetScanResultState.NotScanned:
					return false;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		public void OnTargetScan()
		{
			if (!OnCanTargetScan()) return;
			IsExecutingCommand = true;
			StatusText = null;
			CheckCompensatorAndDoAction(() => PreScanTarget(new[] { SelectedTarget }));
		}
		public bool OnCanTargetScan()
		{
			if (_isExecutingCommand)
				return false;

			// Target scans are only offered on the tab named "TargetList".
			return TabName == "TargetList" && SelectedTarget != null;
		}

		/// <summary>
		/// With no items doWork runs at once. Otherwise the user start position is recorded, the
		/// scan preview runs, and afterwards the scanner returns to that position.
		/// </summary>
		protected virtual void PreScanTarget(IEnumerable<BacksightTargetItem> targetScan, Action doWork = null)
		{
			var targetScansToMeasure = targetScan.ToArray();
			var group = new ActivityGroup("PreScan", targetScansToMeasure.Select(e => e.Value));

			ScanControl.SetCurrentSetup(CurrentSetup);

			if (targetScansToMeasure.Length == 0)
			{
				if (doWork != null)
					doWork();
			}
			else
			{
				var scanWork = new DoScanWork(this);
				scanWork.SetUserStartPosition();
				scanWork.UseScanPreview(group,
					() =>
					{
						scanWork.MoveToUserStartPosition();
						var lastResult = ScanControl.GetLastResults();
						Action tracer = () => Tracer.TraceEvent(TraceEventType.Error, 0, "There was not the expected TargetScanResult in ScanControl.GetLastResults()");
						foreach (var backsightTarget in targetScansToMeasure)
						{
							Result result;
							// Results are matched by PickId. A missing or wrong-typed result is
							// only traced and the old scan is kept, and doWork still runs.
							if (lastResult.TryGetValue(backsightTarget.PickId, out result))
							{
								var newScan = result as TargetScanResult;
								if (newScan == null)
									tracer();
								else
								{
									// The previous scan of the item is removed from the store
									// before the new result is attached.
									backsightTarget.UnScan(ScanStore);
									backsightTarget.SetScaned = newScan;
								}
							}
							else
							{
								tracer();
							}
						}
						if (doWork != null)
							doWork();
					});
			}
		}


		protected virtual void PickTargetFromPoint(Point pt)
		{
			var vm = new PickVectorFromLiveImageViewModel(Context, _scanParameter, new ImageViewerSettings { AllowStartScan = true });
			PanelStack.Push(vm, () => OnTargetPickedCompleted(pt, vm));
		}
		/// <summary>
		/// A null point or one of the current project is passed through. A foreign point whose name
		/// is unused is copied as CPI0 into the current project and stored.
		/// </summary>
		protected void TakeOrInsertPoint(Point pt, Action<Point> onCont)
		{
			if (pt == null || CurrentProject.Id == pt.ProjectId)
			{
				onCont(pt);
			}
			else
			{
				var existingPts = ScanStore.GetPoints(CurrentProject.Id);
				Point ptToPresent = existingPts.FirstOrDefault(e => e.Name == pt.Name);

				if (ptToPresent == null)
				{
					ptToPresent = new Point(pt.Name, CurrentProject.Id, CoordinateType.CPI0, pt.Easting, pt.Northing, pt.Height, "", "");
					ScanStore.Update(ptToPresent);
					onCont(ptToPresent);
				}
				else
				{
					var delta = pt.CurrentCoordinate - ptToPresent.CurrentCoordinate;

					// Coordinates within 1e-05 on each axis count as the same point. Example: a
					// delta of 0.000004 reuses it, while 0.00002 asks for a new name.
					if (Math.Abs(delta.X) <= 1e-05 && Math.Abs(delta.Y) <= 1e-05 && Math.Abs(delta.Z) <= 1e-05)
					{
						onCont(ptToPresent);
					}
					else
					{
						RenameImportPointVM vm = new RenameImportPointVM(Context, pt.Name, existingPts);
						Action doit = () =>
						{
							// A name that still exists rejects the rename silently; the renamed
							// point is passed on without being stored here.
							if (existingPts.Any(e => e.Name == vm.Name))
								return;

							ptToPresent = new Point(vm.Name, CurrentProject.Id, CoordinateType.CPI0, pt.Easting, pt.Northing, pt.Height, "", "");
							onCont(ptToPresent);
						};
						var message = string.Format(StringTable.Translate("A point with the point ID {0} already exists in {1}!\n\nPlease enter a different point ID."), pt.Name, CurrentProject.Name);
						MessageBoxOk("Information", message, null, MessageBoxImage.Information, () => PanelStack.Push(vm, doit));
					}
				}
			}

		}
		/// <summary>
		/// Picking requires no running command, a selected point, an instrument height, and a
		/// scanner that is sensor-ready without error.
		/// </summary>
		public virtual bool OnCanPickTarget()
		{
			if (_isExecutingCommand)
				return false;
			if (SelectedPoint == null)
				return false;
			if (InstrumentHeight == null)
				return false;
			return ScanControlStateExtensions.CheckFlagAndNoError(ScannerState, ScanControlState.SensorReady);
		}
		public virtual void OnPickTarget()
		{
			if (!OnCanPickTarget()) return;

			switch(TargetPickSource)
			{
				case TargetPickSource.VideoImage:
					// Video picking needs an initialized camera, and the current setup is set
					// before the live image opens.
					if (WaitForScanner(ScanControlState.CameraInitialized) == false) return;
					ScanControl.SetCurrentSetup(CurrentSetup);
					TakeOrInsertPoint(SelectedPoint, PickTargetFromPoint);
					break;
				case TargetPickSource.RedLaser:
					TakeOrInsertPoint(SelectedPoint, PickTargetFromLaser);
					break;
				default:
					throw new InvalidEnumArgumentException("Setup targets can only be picked from video image or red laser");
			}
		}
		#region RedLaser target picking

		/// <summary>
		/// Uses the direction the laser points at now; no scan is started.
		/// </summary>
		protected virtual void PickTargetFromLaser(Point point)
		{
			var laserDir = ScanControl.GetCurrentLaserDirection();
			var guessCenter = GetGuessCenterFromPickedDirection(laserDir.Item1);
			SelectedTarget = AddTargetItem(point.Name, point, guessCenter);
			TargetHeightChanged = false;
			OnPropertyChanged("PointNames");
		}
		/// <summary>
		/// Transforms the direction through the current setup and returns it with distance 0, so
		/// only the direction carries information.
		/// </summary>
		protected Vector GetGuessCenterFromPickedDirection(Direction pickedDirection)
		{
			var setup = ScanControl.GetCurrentSetup();

			var sensDir = setup.Transform(pickedDirection);
			var dir = new Direction(sensDir.Az, sensDir.El);

			var guessCenter = Vector.FromDirDist(dir, 0);
			return guessCenter;
		}
		#endregion
		#region Toggle Visibility of TargetPickSource
		/// <summary>
		/// RedLaser and ordinary sources are saved to configuration; TargetMap is not saved, so the
		/// last saved source is restored on the next construction.
		/// </summary>
		private void ToggleVisibility()
		{
			switch (TargetPickSource)
			{
				case TargetPickSource.RedLaser:
					Configuration.SetupTargetPickSource = TargetPickSource;
					Context.SaveConfiguration();
					ShowLaserpointer();
					break;
				case TargetPickSource.TargetMap:
					HideLaserpointer();
					break;
				default:
					Configuration.SetupTargetPickSource = TargetPickSource;
					Context.SaveConfiguration();
					HideLaserpointer();
					break;
			}
		}


		/// <summary>
		/// Switches the laser on and moves it to its current azimuth at elevation 0.
		/// </summary>
		private void ShowLaserpointer()
		{
			var dir = ScanControl.GetCurrentLaserDirection();
			ScanControl.LaserPointer(true);
			ScanControl.MoveLaser(new Direction(dir.Item1.Az, 0), dir.Item2);
		}

		private void HideLaserpointer()
		{
			// The scanner is moved home before the laser is switched off.
			ScanControl.MoveToHome(false);
			ScanControl.LaserPointer(false);
		}

		#endregion
	}
}

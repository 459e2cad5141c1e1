/*
 * Lets the user choose which surveyed points near a setup's station become backsight target scans.
 * Points are plotted around the station, and each chosen point is turned into a target-center
 * guess. The constructor plots every point lying 0.2 to 75 distance units from the station, marks
 * those already in the list as picked, and subscribes to the plotter's button event. Picks come
 * either from checked buttons through OnAddTargetToList or from double-clicking a button. Both
 * paths go through ProceedGuessTargetCenter, which skips points already defined and rejects points
 * below the elevation cutoff. Leaving with the return button while targets exist asks for
 * confirmation and then removes every item that has no Result.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Infrastructure.StationsPlot;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Alrinor.Scanning.View.Model
{
	public class PickTargetsFromTargetMapViewModel : ViewModelBase, IStationsPlotVM
	{
		/// <summary>
		/// Set by OnYes so that later OnPopPanel calls pass through without asking again.
		/// </summary>
		private bool m_AllTargetsRemoved;

		private StationItem _StationItem;

		private ViewerMode _viewerMode;

		private readonly CanvasTargetMapPlotter _Plotter = new CanvasTargetMapPlotter();

		private System.Windows.Point _Pan;

		private BacksightTargetItems _definedTargetScans;

		/// <summary>
		/// Kept equal to DefinedTargetScans.Count. OnPop compares it with the edited list to decide
		/// whether anything changed.
		/// </summary>
		private int _noOfTargets;

		private Setup _setup;

		private IEnumerable<Point> _points;

		private Target _target;

		private double _zoomFactor;

		public Setup Setup
		{
			get
			{
				return this._setup;
			}
			private set
			{
				this._setup = value;
			}
		}

		public IEnumerable<Point> Points
		{
			get
			{
				return this._points;
			}
			set
			{
				this._points = value;
			}
		}

		public Target Target
		{
			get
			{
				return this._target;
			}
			private set
			{
				this._target = value;
			}
		}

		public StationItem StationItem
		{
			get
			{
				return this._StationItem;
			}
			set
			{
				bool flag = this._StationItem.Equals(value);
				if (!flag)
				{
					this._StationItem = value;
					base.OnPropertyChanged("StationItem");
				}
			}
		}

		public CanvasTargetMapPlotter Plotter
		{
			get
			{
				return this._Plotter;
			}
		}

		public virtual ViewerMode ViewerMode
		{
			get
			{
				return this._viewerMode;
			}
			set
			{
				bool flag = this._viewerMode == value;
				if (!flag)
				{
					this._viewerMode = value;
					base.OnPropertyChanged("ViewerMode");
					base.OnPropertyChanged("PanMode");
					base.OnPropertyChanged("PickTargetMode");
					// Plot buttons are enabled only in PickTarget mode; Pan and None disable them.
					this._Plotter.EnableButtons(this._viewerMode == ViewerMode.PickTarget);
				}
			}
		}

		/// <summary>
		/// Wraps the single station as a one-element sequence for IStationsPlotVM.
		/// </summary>
		public IEnumerable<StationItem> Stations
		{
			get
			{
				return new StationItem[]
				{
					this.StationItem
				};
			}
		}

		public bool PickTargetMode
		{
			get
			{
				return this.ViewerMode == ViewerMode.PickTarget;
			}
			set
			{
				this.ViewerMode = (value ? ViewerMode.PickTarget : ViewerMode.None);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PickTargetsFromTargetMapViewModel(IViewContext context, Setup setup, BacksightTargetItems definedTargetScans, IEnumerable<Point> targets, Target target) : base(context)
		{
			this.DefinedTargetScans = definedTargetScans;
			this.NoOfTargets = this.DefinedTargetScans.Count;
			// Reuses the sequence if it is already an array; otherwise copies it once, so the
			// later name lookups do not re-enumerate the source.
			this.Points = targets as Point[] ?? targets.ToArray<Point>();
			this.Target = target;
			this.Setup = setup;
			// Assigns the field directly, so no change events fire and EnableButtons is not called
			// here. Buttons are enabled when the plotter raises PointButtonsChanged.
			this._viewerMode = ViewerMode.PickTarget;
			this._Plotter.PointButtonsChanged += new EventHandler(this.p_PointButtonsChanged);
			this.ProceedPointProcessing(setup.StationPoint, this.Points);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanAddTargetToList()
		{
			return this._Plotter.HasNewCheckedTargets();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnAddTargetToList()
		{
			bool flag = !this.OnCanAddTargetToList();
			if (!flag)
			{
				foreach (PlotablePoint point in this._Plotter.GetCheckedPoints())
				{
					this.ProceedGuessTargetCenter(point);
				}
				this._Plotter.EnableButtons(this.PickTargetMode);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProceedGuessTargetCenter(PlotablePoint activeTarget)
		{
			BacksightTargetItem backsightTargetItem = this.DefinedTargetScans.FirstOrDefault((BacksightTargetItem target) => target.Target.Id == activeTarget.Name);
			bool flag = backsightTargetItem != null;
			if (!flag)
			{
				Target t = new Target(activeTarget.Name, this.Target.TypeName, this.Target.FitType, this.Target.Diameter, this.Target.Height, this.Target.Offset);
				Point point = this.Points.FirstOrDefault((Point tr) => tr.Name == activeTarget.Name);
				Measurement.RangeScanMode overviewRangeScanMode = DefaultScanParameters.OverviewRangeScanMode;
				SensorVector correctedVector = this.Setup.Transform(activeTarget.Value);
				Vector targetCenterGuess = Vector.FromXYZ(correctedVector.X, correctedVector.Y, correctedVector.Z + this.Target.TotalHeight - this.Setup.HeightOverPoint);
				// The comparison is strict and in radians, so a point exactly at the cutoff
				// elevation is rejected.
				bool aboveCutoff = targetCenterGuess.Direction.El > ViewModelBase.ElevationCutoff.Radian;
				if (aboveCutoff)
				{
					TargetScan targetScan = new TargetScan(t, Face.Face1, targetCenterGuess, overviewRangeScanMode, base.CurrentEnvironmentalCorrection);
					this.DefinedTargetScans.Add(new BacksightTargetItem(this.Configuration, targetScan, point, false));
					// Keeps the cached count in step so OnPop does not treat this addition as an
					// edit made in the list panel.
					this.NoOfTargets = this.DefinedTargetScans.Count;
					activeTarget.IsPicked = true;
				}
				else
				{
					base.MessageBoxOk("Warning", "Target {0} will not be added. It lays beyond the elevation cut-off angle.", MessageBoxImage.Warning, null, new object[]
					{
						activeTarget.Name
					});
					activeTarget.IsPicked = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanShowList()
		{
			return this.DefinedTargetScans.Any<BacksightTargetItem>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnShowList()
		{
			bool flag = !this.OnCanShowList();
			if (!flag)
			{
				// The list panel edits a new ObservableCollection holding the same items.
				// DefinedTargetScans is replaced only in OnPop.
				DefinedTargetScansViewModel newItem = new DefinedTargetScansViewModel(base.Context, new ObservableCollection<TargetScanListItem>(this.DefinedTargetScans));
				base.PanelStack.Push(newItem, delegate
				{
					this.OnPop(newItem);
				});
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnPop(DefinedTargetScansViewModel item)
		{
			this.OnZoomAll();
			bool flag = this.NoOfTargets == item.DefinedTargetScans.Count;
			if (!flag)
			{
				this.DefinedTargetScans = new BacksightTargetItems(item.DefinedTargetScans, base.ScanStore);
				this.NoOfTargets = this.DefinedTargetScans.Count;
				this._Plotter.SetPickedPoints(this.DefinedTargetScans.Select((BacksightTargetItem target) => target.Name));
				this._Plotter.EnableButtons(this.PickTargetMode);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanCont()
		{
			// Continue is allowed while at least one item has no Result.
			return this.DefinedTargetScans.Any((BacksightTargetItem target) => target.Result == null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnCont()
		{
			bool flag = !this.OnCanCont();
			if (!flag)
			{
				base.PanelStack.Pop();
			}
		}

		public bool PanMode
		{
			get
			{
				return this.ViewerMode == ViewerMode.Pan;
			}
			set
			{
				this.ViewerMode = (value ? ViewerMode.Pan : ViewerMode.None);
			}
		}

		public double ZoomFactor
		{
			get
			{
				return this._zoomFactor;
			}
			private set
			{
				this._zoomFactor = value;
			}
		}

		public System.Windows.Point Pan
		{
			get
			{
				return this._Pan;
			}
			set
			{
				bool flag = this._Pan == value;
				if (!flag)
				{
					this._Pan = value;
					base.OnPropertyChanged("Pan");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanZoomAll()
		{
			// Zoom runs in powers of two. OnCanZoomIn allows zooming at 8, giving 16, and then
			// blocks. Zoom out and zoom all need a factor above 1.0, so 1.0 is the floor.
			return this.ZoomFactor > 1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnZoomAll()
		{
			this.Pan = new System.Windows.Point(0.0, 0.0);
			this.ZoomFactor = 1.0;
			// The ZoomFactor setter raises no event, unlike Pan, so the change is announced
			// explicitly.
			base.OnPropertyChanged("ZoomFactor");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanZoomIn()
		{
			return this.ZoomFactor <= 8.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnZoomIn()
		{
			this.ZoomFactor *= 2.0;
			base.OnPropertyChanged("ZoomFactor");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanZoomOut()
		{
			return this.ZoomFactor > 1.0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnZoomOut()
		{
			this.ZoomFactor /= 2.0;
			base.OnPropertyChanged("ZoomFactor");
		}

		public BacksightTargetItems DefinedTargetScans
		{
			get
			{
				return this._definedTargetScans;
			}
			set
			{
				bool flag = this._definedTargetScans == value;
				if (!flag)
				{
					this._definedTargetScans = value;
					base.OnPropertyChanged("DefinedTargetScans");
				}
			}
		}

		public int NoOfTargets
		{
			get
			{
				return this._noOfTargets;
			}
			set
			{
				bool flag = this._noOfTargets == value;
				if (!flag)
				{
					this._noOfTargets = value;
					base.OnPropertyChanged("NoOfTargets");
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ProceedPointProcessing(Point centerPoint, IEnumerable<Point> points)
		{
			this.ZoomFactor = 1.0;
			Coordinate current = centerPoint.CurrentCoordinate;
			List<PlotablePoint> list = new List<PlotablePoint>();
			foreach (Point point in points)
			{
				double distance = (point.CurrentCoordinate - current).Distance;
				// Keeps points strictly between 0.2 and 75 units from the station. This excludes
				// the station itself at distance 0 and, for example, a point 80 units away.
				bool flag = distance > 0.2 && distance < 75.0;
				if (flag)
				{
					PlotablePoint e = new PlotablePoint(point.Name, (Vector)point.CurrentCoordinate, false, point.IsControlPoint, true);
					// A point whose name is already in the list is drawn as picked.
					bool alreadyPicked = this.DefinedTargetScans.Any((BacksightTargetItem target) => target.Name == e.Name);
					if (alreadyPicked)
					{
						e.IsPicked = true;
					}
					list.Add(e);
				}
			}
			this.StationItem = new StationItem
			{
				Station = new PlotablePoint(centerPoint, true),
				Sideshots = list
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void p_PointButtonsChanged(object sender, EventArgs e)
		{
			this.AddHandler4ToggleButtons();
			this._Plotter.EnableButtons(this.PickTargetMode);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AddHandler4ToggleButtons()
		{
			// Attaches the double-click handler to every button currently in the plotter.
			foreach (ToggleButton button in this.Plotter.Buttons.Values)
			{
				button.PreviewMouseDoubleClick += new MouseButtonEventHandler(this.OnAddHandler_PreviewMouseDoubleClick);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnAddHandler_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			PlotablePoint pointFromButton = this._Plotter.GetPointFromButton(sender as ToggleButton);
			// If the plotter returns no point for the sender, the double-click is ignored.
			bool flag = pointFromButton == null;
			if (!flag)
			{
				this.ProceedGuessTargetCenter(pointFromButton);
				this._Plotter.EnableButtons(this.PickTargetMode);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void OnPopPanel(ref bool refusePopping)
		{
			bool flag = !this.ReturnButton || this.m_AllTargetsRemoved;
			if (flag)
			{
				base.OnPopPanel(ref refusePopping);
			}
			else
			{
				bool noTargets = this.NoOfTargets <= 0;
				if (noTargets)
				{
					base.OnPopPanel(ref refusePopping);
				}
				else
				{
					base.MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", new Action(this.OnYes), null);
					refusePopping = true;
					this.ReturnButton = false;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnYes()
		{
			this.m_AllTargetsRemoved = true;
			// Collects the indices of items without a Result and removes them from highest to
			// lowest. For indices 1 and 3, removing 3 first keeps index 1 valid, whereas removing
			// 1 first would shift the old index 3 to 2.
			int[] indices = this.DefinedTargetScans.Where((BacksightTargetItem target) => target.Result == null).Select((BacksightTargetItem target) => this.DefinedTargetScans.IndexOf(target)).ToArray<int>();
			foreach (int index in indices.OrderByDescending((int i) => i))
			{
				this.DefinedTargetScans.RemoveAt(index);
			}
			// m_AllTargetsRemoved was already set above, so any OnPopPanel call from here on
			// passes straight to the base.
			base.PanelStack.Pop();
		}
	}
}

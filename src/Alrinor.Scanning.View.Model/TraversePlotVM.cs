/*
 * Abstract base for panels that plot one traverse's stations on a canvas, with zoom, pan, and
 * toggles for sideshots and labels. The constructor stores the traverse Id. Init then loads that
 * traverse from the current project, gets its FrontendTraverseCalculator, and takes the station
 * items from the calculator and the display flags from Configuration. Within the OnCan checks,
 * zoom doubles or halves between 1 and 16. ZoomFactor's setter raises no notification, so each
 * zoom action raises it itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using Point = System.Windows.Point;
namespace Alrinor.Scanning.View.Model
{
	using Traverse = Alrinor.Scanning.Data.Traverse;
	public abstract class TraversePlotVM : ViewModelBase, IStationsPlotVM
	{
		private IEnumerable<StationItem> _traverseItems;
		private readonly CanvasTraversePlotter _traversePlotter = new CanvasTraversePlotter();
		public Traverse Traverse;
		protected FrontendTraverseCalculator TraverseCalculator;
		public Guid TraverseId;
		private bool _showSideshots;
		private bool _showLabels;
		private bool _panMode;
		private Point _pan;
		private double _zoomFactor;
		protected TraversePlotVM(IViewContext context, Guid traverseId) : base(context)
		{
			this.TraverseId = traverseId;
			this.ZoomFactor = 1.0;
			this.Init();
		}
		protected void Init()
		{
			Project project = base.ScanStore.GetProject(base.CurrentProject.Id);
            // First throws if the current project holds no traverse with TraverseId, so the Id
            // must belong to the current project.
            this.Traverse = project.Traverses.First((Traverse e) => e.Id == this.TraverseId);
			this.TraverseCalculator = FrontendTraverseCalculator.GetInstance(base.Environment.ScanStore, this.Traverse);
			this.ShowSideshots = Configuration.TraversePlotShowSideShot;
			this.ShowLabels = Configuration.TraversePlotShowStationId;
			this.TraverseItems = this.TraverseCalculator.GetTraverseItems();
		}
		public ICanvasStationPlotter TraversePlotter
		{
			get
			{
				return this._traversePlotter;
			}
		}
		public IEnumerable<StationItem> TraverseItems
		{
			get
			{
				return this._traverseItems;
			}
			set
			{
				this._traverseItems = value;
				base.OnPropertyChanged("TraverseItems");
			}
		}
		public bool ShowSideshots
		{
			get
			{
				return this._showSideshots;
			}
			set
			{
				if (this._showSideshots != value)
				{
					this._showSideshots = value;
					base.OnPropertyChanged("ShowSideshots");
				}
			}
		}
		public bool ShowLabels
		{
			get
			{
				return this._showLabels;
			}
			set
			{
				if (this._showLabels != value)
				{
					this._showLabels = value;
					base.OnPropertyChanged("ShowLabels");
				}
			}
		}
		public bool PanMode
		{
			get
			{
				return this._panMode;
			}
			set
			{
				if (this._panMode != value)
				{
					this._panMode = value;
					base.OnPropertyChanged("PanMode");
				}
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
		public Point Pan
		{
			get
			{
				return this._pan;
			}
			set
			{
				if (this._pan != value)
				{
					this._pan = value;
					base.OnPropertyChanged("Pan");
				}
			}
		}
		public bool OnCanZoomAll()
		{
			return this.ZoomFactor > 1.0;
		}
		public void OnZoomAll()
		{
			// Zooming all also re-centres the view by resetting Pan to the origin.
			this.Pan = new Point(0.0, 0.0);
			this.ZoomFactor = 1.0;
			base.OnPropertyChanged("ZoomFactor");
		}
		public bool OnCanZoomIn()
		{
			// The check runs before doubling, so one more step is allowed from 8: 1, 2, 4, 8, 16,
			// after which 16 > 8 disables it.
			return this.ZoomFactor <= 8.0;
		}
		public void OnZoomIn()
		{
			this.ZoomFactor *= 2.0;
			base.OnPropertyChanged("ZoomFactor");
		}
		public bool OnCanZoomOut()
		{
			return this.ZoomFactor > 1.0;
		}
		public void OnZoomOut()
		{
			this.ZoomFactor /= 2.0;
			base.OnPropertyChanged("ZoomFactor");
		}
		public void OnConfig()
		{
			TraverseConfigurationVM viewModel = new TraverseConfigurationVM(this.Context)
			{
				TabName = "PlotTab"
			};
			// When the configuration panel is popped, both plot flags are re-read so the plot
			// follows the current settings.
			base.PanelStack.Push(viewModel, delegate
			{
				this.ShowSideshots = Configuration.TraversePlotShowSideShot;
				this.ShowLabels = Configuration.TraversePlotShowStationId;
			});
		}
	}
}

/*
 * Base view model for panels that list one project's traverses and open views on the selected one.
 * Either constructor sets SelectedProject before loading the list, because UpdateTraverseList
 * reads that project's Id from the store. The list is rebuilt on construction, whenever the panel
 * becomes visible, and when a results panel is popped with Continue. Each rebuild tries to keep
 * the earlier selection by its Id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using Alrinor.Scanning.Data;
namespace Alrinor.Scanning.View.Model
{
	using Traverse = Alrinor.Scanning.Data.Traverse;
	public class TraverseManagementBaseVM : ViewModelBase
	{
		private ProjectInfo _projectInfo;
		private Traverse _selectedTraverse;
		private ObservableCollection<Traverse> _traverses;
		protected TraverseManagementBaseVM(IViewContext context, ProjectInfo projectInfo) : base(context)
		{
			this.SelectedProject = projectInfo;
			this.UpdateTraverseList();
		}
		protected TraverseManagementBaseVM(IViewContext context, Guid projectId) : base(context)
		{
			this.SelectedProject = base.ScanStore.GetProjectInfo(projectId);
			this.UpdateTraverseList();
		}
		public ProjectInfo SelectedProject
		{
			get
			{
				return this._projectInfo;
			}
			set
			{
				if (this._projectInfo != value)
				{
					this._projectInfo = value;
					base.OnPropertyChanged("SelectedProject");
				}
			}
		}
		public ObservableCollection<Traverse> Traverses
		{
			get
			{
				return this._traverses;
			}
			private set
			{
				this._traverses = value;
				base.OnPropertyChanged("Traverses");
			}
		}
		public Traverse SelectedTraverse
		{
			get
			{
				return this._selectedTraverse;
			}
			set
			{
				if (!object.Equals(this._selectedTraverse, value))
				{
					this._selectedTraverse = value;
					if (this._selectedTraverse != null)
					{
						// Open traverses get toolbar 1 and every other state gets toolbar 0; a
						// null selection leaves the toolbar number unchanged.
						this.ToolBarNr = ((this._selectedTraverse.State == TraverseState.Open) ? 1 : 0);
					}
					base.OnPropertyChanged("SelectedTraverse");
				}
			}
		}
		public bool OnCanView()
		{
			return this.SelectedTraverse != null;
		}
		public void OnView()
		{
			if (!this.OnCanView())
			{
				return;
			}
			TraverseDataVM viewModel = new TraverseDataVM(this.Context, this.SelectedTraverse.Id);
			base.PanelStack.Push(viewModel, null);
		}
		public bool OnCanViewTraverseResults()
		{
			// Only Closed or Adjusted traverses qualify, which matches the two cases handled in
			// OnViewTraverseResults.
			return this.SelectedTraverse != null && (this.SelectedTraverse.State == TraverseState.Closed || this.SelectedTraverse.State == TraverseState.Adjusted);
		}
		public void OnViewTraverseResults()
		{
			if (!this.OnCanViewTraverseResults())
			{
				return;
			}
			switch (this.SelectedTraverse.State)
			{
			case TraverseState.Closed:
			{
				TraverseResultsVM viewModel = new TraverseResultsVM(this.Context, this.SelectedTraverse.Id);
				// The callback runs when the pushed panel is popped, so OnTraverseResultsPopped
				// can read that panel's NextAction.
				base.PanelStack.Push(viewModel, delegate
				{
					this.OnTraverseResultsPopped(viewModel);
				});
				return;
			}
			case TraverseState.Adjusted:
			{
				AdjustmentResultsVM viewModel2 = new AdjustmentResultsVM(this.Context, this.SelectedTraverse.Id, false);
				base.PanelStack.Push(viewModel2, delegate
				{
					this.OnTraverseResultsPopped(viewModel2);
				});
				return;
			}
			default:
				return;
			}
		}
		protected override void OnTraverseResultsPopped(TraverseResultsBaseVM vm)
		{
			if (vm.NextAction == TraverseResultAction.Continue)
			{
				this.UpdateTraverseList();
				return;
			}
			base.OnTraverseResultsPopped(vm);
		}
		protected void UpdateTraverseList()
		{
			Guid id = this.GetSelectedTraverseId();
			Project project = base.ScanStore.GetProject(this.SelectedProject.Id);
			this.Traverses = new ObservableCollection<Traverse>(project.Traverses);
			// With a known Id the same traverse is reselected, or null if the rebuilt list no
			// longer holds it. With no Id the last traverse is chosen, and an empty list gives
			// null.
			this.SelectedTraverse = ((id != Guid.Empty) ? this.Traverses.FirstOrDefault((Traverse e) => e.Id == id) : this.Traverses.LastOrDefault<Traverse>());
		}
		private Guid GetSelectedTraverseId()
		{
			Guid result = Guid.Empty;
			if (this.SelectedTraverse != null)
			{
				result = this.SelectedTraverse.Id;
			}
			else if (base.IsInTraverse)
			{
				// Without a selection, the traverse currently in progress is used, so a fresh list
				// starts on it.
				result = base.CurrentTraverse.Id;
			}
			return result;
		}
		public override void OnPanelTurnedVisible()
		{
			// Invoke runs the refresh synchronously on the calling thread's dispatcher, reloading
			// the list from the store each time the panel is shown.
			Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Normal, new Action(this.UpdateTraverseList));
		}
	}
}

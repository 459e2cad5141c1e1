/*
 * Edits a point ID and accepts it only when IsValidName passes and no other point in the list uses
 * it. The list comes from the caller or defaults to the current project's non-deleted points.
 * UpdateView shows the first failing check in the status bar; OnSave pops the panel once all pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
	public class RenameImportPointVM : ViewModelBase
	{
		private IEnumerable<Point> controlPointsInProject;
		private string name;
		private Point controlPoint;
		private Guid projectId;

		public RenameImportPointVM(IViewContext context, string name, IEnumerable<Point> controlPointsInProject = null)
			: base(context)
		{
			if (controlPointsInProject == null)
			{
				controlPointsInProject = from point in ScanStore.GetPoints(CurrentProject.Id) where !point.IsDeleted select point;
			}
			this.controlPointsInProject = controlPointsInProject;
			Name = name;
		}

		public Point ControlPoint
		{
			get { return controlPoint; }
			private set { controlPoint = value; }
		}

		private Guid ProjectId
		{
			get { return projectId; }
			set { projectId = value; }
		}

		public string Name
		{
			get { return name; }
			set
			{
				if (name == value)
					return;
				name = value;
				OnPropertyChanged("Name");
			}
		}

		public override void OnPopPanel(ref bool refusePopping)
		{
			base.OnPopPanel(ref refusePopping);
		}

		public void OnSave()
		{
			if (OnCanSave() == false)
				return;

			PanelStack.Pop();
		}

		public bool OnCanSave()
		{
			return  IsValidName(Name) &&
					IsNameUnique();
		}

		public override void UpdateView()
		{
			if (string.IsNullOrEmpty(Name))
			{
				// Checks run empty, invalid, duplicate, so only the first problem shows; a valid
				// unique name clears the status.
				StatusText = StringTable.Translate("Please enter a point ID!@StatusBar");
			}
			else if (!IsValidName(Name))
			{
				StatusText = StringTable.Translate("Invalid point ID!@StatusBar");
			}
			else if (!IsNameUnique())
			{
				StatusText = StringTable.Translate("This point ID is already in use!@StatusBar");
			}
			else
			{
				StatusText = null;
			}

			base.UpdateView();
		}

		private bool IsNameUnique()
		{
			// String.Compare with ignoreCase false makes the match case-sensitive, so P1 and p1
			// count as different IDs.
			Point foundPoint = controlPointsInProject.FirstOrDefault((Point point) => (String.Compare(point.Name, Name, false) == 0));
			if (foundPoint == null)
				return true;

			// A match that is the point being edited itself is not a clash.
			if ( (ControlPoint != null) && (foundPoint.Id == ControlPoint.Id) )
				return true;

			return false;
		}
	}
}

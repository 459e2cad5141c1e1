using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model {
  /// <summary>
  /// Manages lists of control points and added target points
  /// </summary>
  public class ControlPointListVM : ViewModelBase
  {
    #region private members
    private readonly ProjectInfo m_project;
    private Point m_currentControlPoint;
    private ObservableCollection<Point> m_controlPoint;
    #endregion

    #region public members
    /// <summary>
    /// The points that have been measured manually in this project. They have to be included in every setup of this project.
    /// </summary>
    /// <value>The control points.</value>
    public ObservableCollection<Point> ControlPoints
    {
      get { return m_controlPoint; }
      private set { m_controlPoint = value; }
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="ControlPointListVM"/> class.
    /// </summary>
    /// <param name="context">The context.</param>
    /// <param name="project">The project.</param>
    public ControlPointListVM(IViewContext context, ProjectInfo project)
      : base(context)
    {
      m_project = project;
      GetControlPoints();
    }

    /// <summary>
    /// Updates the view.
    /// </summary>
    public override void UpdateView()
    {
      if (CurrentControlPoint != null && CurrentControlPoint.IsStationPoint)
      {
        StatusText = StringTable.Translate("Point is a station point.@StatusBar");
      }
      else if (CurrentControlPoint != null && CurrentControlPoint.IsUsedForSetupCalculation)
      {
        StatusText = StringTable.Translate("Point is used in a station setup.@StatusBar");
      }
      else
      {
        StatusText = null;
      }
      base.UpdateView();
    }

    private void GetControlPoints()
    {
      Point CCP = CurrentControlPoint;
      var points = from Point e in ScanStore.GetPoints(m_project.Id)
                   where !e.IsDeleted && e.IsControlPoint
                   orderby e.Name
                   select e;
      ControlPoints = new ObservableCollection<Point>(points);
      OnPropertyChanged("ControlPoints");
      //keep last selected point selected
      if (CCP != null)
      {
        CurrentControlPoint = ControlPoints.FirstOrDefault(e => e.Id == CCP.Id);
      }

      if (CurrentControlPoint == null || CCP == null)
      {
        CurrentControlPoint = ControlPoints.FirstOrDefault();
      }
    }

    /// <summary>
    /// Currents the point in the combobox based controlpoints.
    /// </summary>
    /// <value>The current control point.</value>
    public Point CurrentControlPoint
    {
      get { return m_currentControlPoint; }
      set
      {
        if (Equals(m_currentControlPoint, value))
          return;
        m_currentControlPoint = value;
        OnPropertyChanged("CurrentControlPoint");
      }
    }

    #region commands

    /// <summary>
    /// Is it possible to call OnNewControlPoint?
    /// </summary>
    /// <returns></returns>
    public bool OnCanExecuteNewPoint()
    {
      return m_project != null;
    }

    /// <summary>
    /// Invokes an new control point screen.
    /// </summary>
    public void OnNewControlPoint()
    {
      EditControlPointVM ccp = new EditControlPointVM(Context, null, m_project.Id, ControlPoints);
      PanelStack.Push(ccp, GetControlPoints);
    }

    /// <summary>
    /// Deletes the control point. Only possible for user measured points
    /// </summary>
    public void OnDeleteControlPoint()
    {
      if (!OnCanDeleteControlPoint())
        return;
      MessageBoxYesNo(
          "Confirmation",
          "Do you really want to delete the control point {0}?",
          () =>
            {
              CurrentControlPoint.Delete();
              ScanStore.Update(CurrentControlPoint);
              ControlPoints.Remove(CurrentControlPoint);
              CurrentControlPoint = ControlPoints.FirstOrDefault();
            },
         null,
         CurrentControlPoint.Name);
    }

    /// <summary>
    /// Is it possible to call OnDeleteControlPoint?
    /// </summary>
    /// <returns></returns>
    public bool OnCanDeleteControlPoint()
    {
      return CurrentControlPoint != null && CurrentControlPoint.CanDelete;
    }

    /// <summary>
    /// Deletes all control points.
    /// </summary>
    public void OnDeleteAllControlPoints()
    {
      MessageBoxYesNo(
          "Confirmation",
          "Do you really want to delete all control points from the project {0}?",
          () =>
          {
            Point[] pointsToDelete = ControlPoints.Where(e => e.CanDelete).ToArray();
            foreach (Point point in pointsToDelete)
            {
              point.Delete();
              ControlPoints.Remove(point);
            }
            ScanStore.Update(pointsToDelete);
            if (CurrentControlPoint != null && !ControlPoints.Contains(CurrentControlPoint))
              CurrentControlPoint = ControlPoints.FirstOrDefault();
          },
         null,
         m_project.Name);
    }

    /// <summary>
    /// Is it possible to call OnDeleteAllControlPoints?
    /// </summary>
    /// <returns></returns>
    public bool OnCanDeleteAllControlPoint()
    {
      return ControlPoints.Any();
    }

    /// <summary>
    /// Calls a screen to edit a control point.
    /// </summary>
    public void OnEditControlPoint()
    {
      if (!OnCanEditControlPoint())
        return;

      EditControlPointVM ccp = new EditControlPointVM(Context, CurrentControlPoint, m_project.Id, ControlPoints);
      PanelStack.Push(ccp, GetControlPoints);
    }

    /// <summary>
    /// Is it possible to call OnEditControlPoint?
    /// </summary>
    /// <returns></returns>
    public bool OnCanEditControlPoint()
    {
      return true;
    }

    /// <summary>
    /// Calls a screen to import control points.
    /// </summary>
    public void OnImportControlPoint()
    {
      if (!OnCanImportControlPoint())
        return;
      ImportControlPointVM icpvm = new ImportControlPointVM(Context, m_project.Id);
      PanelStack.Push(icpvm, GetControlPoints);
    }

    /// <summary>
    /// Is it possible to call OnImportControlPoint?
    /// </summary>
    /// <returns></returns>
    public bool OnCanImportControlPoint()
    {
      return true;
    }

    /// <summary>
    /// Exports the control points and points with type 'control point' to a comma separated output file
    /// </summary>
    public void OnExportControlPoints()
    {
      if (!OnCanExportControlPoints())
        return;
      IEnumerable<Point> pointsInThisProject;
      // export all stored points of the project
      pointsInThisProject = ScanStore.GetPoints(m_project.Id).Where(e => !e.IsDeleted).OrderBy(e => e.Name);
      IEnumerable<Point> pointsToExport;
      // either control points or all points can be exported
      if (Configuration.IncludeTargetsInCtrlPointExport)
      {
        pointsToExport = pointsInThisProject;
      }
      else
      {
        pointsToExport = pointsInThisProject.Where(e => e.IsControlPoint);
      }
      PointsExporter pe = new PointsExporter(Context);
      pe.Export(m_project.Name, pointsToExport.Select(e => new PlotablePoint(e, true)));
    }

    /// <summary>
    /// Checks if an export is possible.
    /// </summary>
    /// <returns></returns>
    public bool OnCanExportControlPoints()
    {
      if (ControlPoints.Count == 0)
        return false;
      if (Environment.RunsOnScanner)
      {
        DiskInfo diskInfo = ScanStore.GetDiskInfo(StorageLocation.InternalMemory);
        return diskInfo.Available && diskInfo.CanWrite;
      }
      return true;
    }
    #endregion
  }
}

using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Data;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// ViewModel for the 'PickVectorFromScanView'
  /// </summary>
  public class PickVectorFromScanViewModel : ScanViewerVM, ISelVector
  {
    /// <summary>
    /// Constuctor.
    /// </summary>
    /// <param name="context">View context.</param>
    /// <param name="results">Previous range scan results.</param>
    /// <param name="selectedResult">Previous range scan result.</param>
    public PickVectorFromScanViewModel(IViewContext context, IEnumerable<RangeScanResult> results, RangeScanResult selectedResult = null, ViewerSettings settings = null)
      : base(context, results, selectedResult, settings)
    {
    }

    /// <summary>
    /// Gets the selected vector.
    /// </summary>
    public Vector SelectedVector
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets the pick target mode.
    /// </summary>
    public override bool PickTargetMode
    {
      get
      {
        return base.PickTargetMode;
      }
      set
      {
        base.PickTargetMode = value;
        if (!value)
        {
          SelectedVector = null;
        }
      }
    }

    /// <summary>
    /// Gets whether searching should be automatically be started
    /// </summary>
    public bool FromScanButton
    {
      get
      {
        return false;
      }
    }

    protected bool PickedDirectionAvailable
    {
      get
      {
        if (Preview3D)
        {
          return BubblePreview != null && PickedDirection != null;
        }
        else
        {
          return Preview != null && PickedDirection != null;
        }
      }
    }


    /// <summary>
    /// Is computed if the command Continue is enabled.
    /// </summary>
    /// <returns>True, when command. Otherwise, false.</returns>
    public virtual bool OnCanContinue()
    {
      return PickedDirectionAvailable;
    }

    /// <summary>
    /// Confirm button for changes.
    /// </summary>
    public virtual void OnContinue()
    {
      if (!OnCanContinue())
      {
        return;
      }

      SelectPickedPoint();
      PanelStack.Pop();
    }

    /// <summary>
    /// Is computed if the command DoubleClick is enabled.
    /// </summary>
    /// <returns>True, when command. Otherwise, false.</returns>
    public override bool OnCanDoubleClick()
    {
      if (Preview3D)
      {
        return BubblePreview != null
            && (ViewerMode == ViewerMode.None || ViewerMode == ViewerMode.Pan);
      }
      else
      {
        return Preview != null && (ViewerMode == ViewerMode.None || ViewerMode == ViewerMode.Pan);
      }
    }

    /// <summary>
    /// Clicked on the pick point.
    /// </summary>
    public override void OnDoubleClick(object parameter)
    {
      if (parameter is Point)
      {
        PickedPoint = (Point)parameter;
      }
      else if (parameter is Direction)
      {
        PickedDirection = (Direction)parameter;
      }
      else
      {
        return;
      }

      SelectPickedPoint();
      PanelStack.Pop();
    }

    private bool _contPanel;
    /// <summary>
    /// Call the panel pop event handler and reset the selected vector if no vector was selected.
    /// </summary>
    /// <param name="refusePopping"></param>
    public override void OnPopPanel(ref bool refusePopping)
    {
      if (!_contPanel)
      {
        SelectedVector = null;
      }
      base.OnPopPanel(ref refusePopping);
    }

    /// <summary>
    /// Assigns the picked direction to either the target or station point.
    /// </summary>
    protected void SelectPickedPoint()
    {
      var vector = GetVectorFromPickedDirection();
      if (vector != null)
      {
        SelectedVector = vector;
        // only send the vector when "selected"
        _contPanel = true;
      }
    }

    /// <summary>
    /// Returns the vector from the instrument origine to the picked direction
    /// </summary>
    protected Vector GetVectorFromPickedDirection()
    {
      if (PickedDirection == null)
      {
        return null;
      }

      Direction direction = PickedDirection;

      // get coordinates of the picked direction
      var coordinate = ScanStore.GetScanPoint(SelectedResult, direction);
      if (coordinate == null)
      {
        // no data -> compute from direction and 0.0 distance
        return Vector.FromDirDist(direction, 0.0);
      }
      else
      {
        // get the setup, to find origine of instrument
        var setup = ScanStore.GetSetup(SelectedResult.ProjectId, SelectedResult.SetupId);
        return coordinate - setup.StationPoint.CurrentCoordinate;
      }
    }
  }
}

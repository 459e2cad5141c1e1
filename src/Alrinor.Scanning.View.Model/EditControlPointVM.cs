using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// This class represents the logic of the edit control point screen.<br/>
    /// Includes operations for modifying a control point.
    /// </summary>
    public class EditControlPointVM : ViewModelBase
    {
        /// <summary>The already existing control points</summary>
        private IEnumerable<Data.Point> _controlPointsInProject;

        /// <summary>The name of the control point</summary>
        private string _name;

        /// <summary>The Northing coordinate</summary>
        private double? _northing;

        /// <summary>The Easting coordinate</summary>
        private double? _easting;

        /// <summary>The Height coordinate</summary>
        private double? _height;

        /// <summary>The current control point</summary>
        private Data.Point _controlPoint;

        /// <summary>The project id</summary>
        private Guid _projectId;

        /// <summary>
        /// Initializes a new instance of the <see cref="EditControlPointVM"/> class.
        /// </summary>
        /// <param name="context">The context to use for the current view.</param>
        /// <param name="controlPoint">The existing control point or null</param>
        /// <param name="projectId">The project id</param>
        /// <param name="controlPointsInProject">The existing control points in the project or null</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditControlPointVM(IViewContext context, Data.Point controlPoint, Guid projectId, IEnumerable<Data.Point> controlPointsInProject = null)
            : base(context)
        {
            if (controlPoint == null)
            {
                Title = StringTable.Translate("New Control Point@TitleBar");
            }
            else
            {
                Title = StringTable.Translate("Edit Control Point@TitleBar");
            }
            
            ProjectId = projectId;
            ControlPoint = controlPoint;
            if (controlPointsInProject == null)
            {
                controlPointsInProject = ScanStore.GetPoints(projectId).Where(e => !e.IsDeleted);
            }

            _controlPointsInProject = controlPointsInProject;
            
            if (controlPoint != null)
            {
                // Set the values
                Name = controlPoint.Name;
                Northing = controlPoint.Northing;
                Easting = controlPoint.Easting;
                Height = controlPoint.Height;
            }
        }

        /// <summary>
        /// Gets or sets the control point.
        /// </summary>
        public Data.Point ControlPoint
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _controlPoint; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _controlPoint = value;
            }
        }

        /// <summary>
        /// Gets or sets the project id.
        /// </summary>
        private Guid ProjectId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _projectId; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _projectId = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the control point.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._name; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._name == value)
                {
                    return;
                }

                this._name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the northing coordinate.
        /// </summary>
        public double? Northing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._northing; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._northing == value)
                {
                    return;
                }

                this._northing = value;
                OnPropertyChanged("Northing");
            }
        }

        /// <summary>
        /// Gets or sets the easting coordinate.
        /// </summary>
        public double? Easting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._easting; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._easting == value)
                {
                    return;
                }

                this._easting = value;
                OnPropertyChanged("Easting");
            }
        }

        /// <summary>
        /// Gets or sets the height coordinate.
        /// </summary>
        public double? Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._height; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._height == value)
                {
                    return;
                }

                this._height = value;
                OnPropertyChanged("Height");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is editable
        /// </summary>
        public bool IsEditable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.ControlPoint == null || !this.ControlPoint.IsUsedForSetupCalculation; }
        }

        /// <summary>
        /// Handles popping the panel.
        /// </summary>
        /// <param name="refusePopping">True to refuse the popping, otherwise false.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);
        }

        /// <summary>
        /// Saves the changes and switches back to the parent view model.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSave()
        {
            if (!this.OnCanSave())
            {
                return;
            }

            if (this.ControlPoint == null)
            {
                // Save new control point
                this.ControlPoint = new Point(Name, ProjectId, CoordinateType.Expected, Vector.FromEastingNorthingHeight(Easting.Value, Northing.Value, Height.Value), string.Empty, string.Empty);
                this.ControlPoint.ChangeToControlPoint();
                ScanStore.Update(this.ControlPoint);
            }
            else
            {
                // Update control point values
                if (Northing != ControlPoint.Northing || Easting != ControlPoint.Easting || Height != ControlPoint.Height
                    || this.Name != this.ControlPoint.Name)
                {
                    // Delete old and crate new control point with new values
                    ControlPoint.Delete();
                    ScanStore.Update(ControlPoint);
                    this.ControlPoint = new Point(Name, ControlPoint.ProjectId, CoordinateType.Expected, Easting.Value, Northing.Value, Height.Value, string.Empty, string.Empty);
                    this.ControlPoint.ChangeToControlPoint();
                    ScanStore.Update(this.ControlPoint);
                }
            }

            PanelStack.Pop();
        }

        /// <summary>
        /// Determines whether this instance can saved.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSave()
        {
            if (!this.IsEditable)
            {
                return false;
            }

            // Check if name is valid
            if (IsValidName(Name) && this.CheckPointName() && Northing != null && Easting != null && Height != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Translate the texts and values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void UpdateView()
        {
            // Display a status text
            if (!this.IsEditable)
            {
                StatusText = StringTable.Translate("Point is used in a station setup.@StatusBar");
                return;
            }

            if (string.IsNullOrEmpty(Name))
            {
                StatusText = StringTable.Translate("Please enter a point ID!@StatusBar");
            }
            else if (!IsValidName(Name))
            {
                StatusText = StringTable.Translate("Invalid point ID!@StatusBar");
            }
            else if (!this.CheckPointName())
            {
                StatusText = StringTable.Translate("This point ID is already in use!@StatusBar");
            }
            else
            {
                StatusText = null;
            }

            base.UpdateView();
        }

        /// <summary>
        /// Checks the Point name
        /// </summary>
        /// <returns>True if New name, otherwiese false</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckPointName()
        {
            // Check if name already exists
            var p = _controlPointsInProject.FirstOrDefault(e => string.Compare(e.Name, Name, false) == 0);
            if (p == null)
            {
                return true;
            }
            else if (ControlPoint != null && p.Id == ControlPoint.Id)
            {
                return true;
            }

            return false;
        }
    }
}

using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Manage Menu Items,
    /// </summary>
    public class ManageMenuVM : PluginMenuViewModel
    {
        #region Construction

        /// <summary>
        /// Create a Manage Menu Item
        /// </summary>
        public ManageMenuVM(IViewContext context) : base(context, "Manage") { }

        #endregion

        #region Target Command

        /// <summary>
        /// Handle the Projects pressed.
        /// </summary>
        public void OnProjects()
        {
            // Push the Manage View.
            PanelStack.Push(new ManageVM(Context), null);
        }

        /// <summary>
        /// Handle the Targets pressed.
        /// </summary>
        public void OnTargets()
        {
            // Push the Targets View.
            PanelStack.Push(new TargetsVM(Context), null);
        }

        #endregion

        #region Control Point Command

        /// <summary>
        /// Handle the Control Points pressed.
        /// </summary>
        public void OnControlPoints()
        {
            // Push the Control Point View.
            PanelStack.Push(new ProjectSelectionForPointsVM(Context), null);
        }

        #endregion
    }
}

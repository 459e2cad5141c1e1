/*
 * WPF user control whose constructor only builds its markup-defined UI, with no behaviour of its
 * own.
 */
using System.Windows.Controls;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View
{
    public partial class DefineFieldOfViewOfCameraCtrl : UserControl
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public DefineFieldOfViewOfCameraCtrl()
        {
            // Until this runs, none of the control's named elements or bindings exist.
            this.InitializeComponent();
        }
    }
}

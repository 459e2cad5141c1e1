namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Präsentiert Firmware-Versionen, die nicht miteinander konsistent sind.
    /// </summary>
    public partial class InconsistentFirmwareVersionCtrl : UserControl
    {
        #region Construction and Destruction

        /// <summary>
        /// Initializes a new instance of the <see cref="InconsistentFirmwareVersionCtrl"/> class.
        /// </summary>
        public InconsistentFirmwareVersionCtrl()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}

namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for ControlPointsExportConfigCtrl.xaml
   /// </summary>
   public partial class ControlPointsExportConfigCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ControlPointsExportConfigCtrl" /> class.
      /// </summary>
      public ControlPointsExportConfigCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

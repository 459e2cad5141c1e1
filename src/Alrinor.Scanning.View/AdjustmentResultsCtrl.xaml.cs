namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for AdjustmentResultsCtrl.xaml
   /// </summary>
   public partial class AdjustmentResultsCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="AdjustmentResultsCtrl" /> class.
      /// </summary>
      public AdjustmentResultsCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

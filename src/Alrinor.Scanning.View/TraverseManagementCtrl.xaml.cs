namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for TraverseManagementCtrl.xaml
   /// </summary>
   public partial class TraverseManagementCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TraverseManagementCtrl" /> class.
      /// </summary>
      public TraverseManagementCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

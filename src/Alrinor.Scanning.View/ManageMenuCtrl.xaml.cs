namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for ManageMenuCtrl.xaml
   /// </summary>
   public partial class ManageMenuCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ManageMenuCtrl" /> class.
      /// </summary>
      public ManageMenuCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

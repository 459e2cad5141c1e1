namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for EditTraverseCtrl.xaml
   /// </summary>
   public partial class EditTraverseCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="EditTraverseCtrl" /> class.
      /// </summary>
      public EditTraverseCtrl()
      {
         this.InitializeComponent();
      }

      #endregion
   }
}

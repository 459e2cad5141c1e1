namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for EditProjectCtrl.xaml
   /// </summary>
   public partial class EditProjectCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="EditProjectCtrl" /> class.
      /// </summary>
      public EditProjectCtrl()
      {
            this.InitializeComponent();
      }
       #endregion
   }
}

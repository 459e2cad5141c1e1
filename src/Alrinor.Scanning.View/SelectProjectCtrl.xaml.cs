namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for SelectProjectCtrl.xaml
   /// </summary>
   public partial class SelectProjectCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="SelectProjectCtrl" /> class.
      /// </summary>
      public SelectProjectCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

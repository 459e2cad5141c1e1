namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for ExtCamConnectionLostCtrl.xaml
   /// </summary>
   public partial class ExtCamConnectionLostCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ExtCamConnectionLostCtrl" /> class.
      /// </summary>
      public ExtCamConnectionLostCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

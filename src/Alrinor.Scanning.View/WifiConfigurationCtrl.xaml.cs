namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for WifiConfigurationCtrl.xaml
   /// </summary>
   public partial class WifiConfigurationCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="WifiConfigurationCtrl" /> class.
      /// </summary>
      public WifiConfigurationCtrl()
      {
         this.InitializeComponent();
      }
     #endregion
   }
}

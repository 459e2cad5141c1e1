namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for CaATiltCompParametersCtrl.xaml
   /// </summary>
   public partial class CaATiltCompParametersCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CaATiltCompParametersCtrl" /> class.
      /// </summary>
      public CaATiltCompParametersCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for CaARangeParametersCtrl.xaml
   /// </summary>
   public partial class CaARangeParametersCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CaARangeParametersCtrl" /> class.
      /// </summary>
      public CaARangeParametersCtrl()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

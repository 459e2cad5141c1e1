namespace Alrinor.Scanning.View
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for TargetDistanceCtrl.xaml
   /// </summary>
   public partial class TargetDistanceCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TargetDistanceCtrl" /> class.
      /// </summary>
      public TargetDistanceCtrl()
      {
         this.InitializeComponent();
      }

      #endregion
   }
}

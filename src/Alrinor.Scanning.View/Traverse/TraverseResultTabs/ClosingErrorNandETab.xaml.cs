namespace Alrinor.Scanning.View.Traverse.TraverseResultTabs
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for ClosingErrorNandETab.xaml
   /// </summary>
   public partial class ClosingErrorNandETab : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="ClosingErrorNandETab" /> class.
      /// </summary>
      public ClosingErrorNandETab()
      {
         this.InitializeComponent();
      }

      #endregion
   }
}

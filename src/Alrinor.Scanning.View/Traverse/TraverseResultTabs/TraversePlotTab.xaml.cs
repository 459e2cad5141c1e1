namespace Alrinor.Scanning.View.Traverse.TraverseResultTabs
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for TraversePlotTab.xaml
   /// </summary>
   public partial class TraversePlotTab : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="TraversePlotTab" /> class.
      /// </summary>
      public TraversePlotTab()
      {
         this.InitializeComponent();
      }
   #endregion
   }
}

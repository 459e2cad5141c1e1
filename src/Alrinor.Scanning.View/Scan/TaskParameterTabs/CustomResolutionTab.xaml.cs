namespace Alrinor.Scanning.View.Scan.TaskParameterTabs
{
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for CustomResolutionTab.xaml
   /// </summary>
   public partial class CustomResolutionTab : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomResolutionTab" /> class.
      /// </summary>
      public CustomResolutionTab()
      {
         this.InitializeComponent();
      }
      #endregion
   }
}

namespace Alrinor.Scanning.View
{
   using System.Windows;
   using System.Windows.Controls;

   /// <summary>
   /// Interaction logic for DefinedScansCtrl.xaml
   /// </summary>
   public partial class DefinedScansCtrl : UserControl
   {
      #region Constructors and Destructors

      /// <summary>
      /// Initializes a new instance of the <see cref="DefinedScansCtrl" /> class.
      /// </summary>
      public DefinedScansCtrl()
      {
         this.InitializeComponent();
      }

      #endregion
      #region Methods

      /// <summary>
      /// Handles the OnLoad event of the DataGrid Control. Scroll to the seleceted item.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
      private void OnDataGridLoad(object sender, RoutedEventArgs e)
      {
         var grid = sender as DataGrid;
         if (grid != null && grid.SelectedItem != null)
         {
            grid.ScrollIntoView(grid.SelectedItem);
         }
      }

      #endregion
   }
}

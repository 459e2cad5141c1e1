/*
 * Shows one of three elements, StnDeviation, StnRotation or SigmaColumn, depending on the view
 * model's ResectionResultView value, and collapses the other two. When the DataContext changes,
 * the control moves its PropertyChanged subscription to the new view model and applies the current
 * value at once. A grid's loaded handler scrolls to the item that is already selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Interaction logic for CaAResectionResultCtrl.xaml
    /// </summary>
    public partial class CaAResectionResultCtrl : UserControl
    {
        public CaAResectionResultCtrl()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }



        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the old view model stops it from changing this control's visibility and
            // from keeping a reference to the control.
            var oldVm = e.OldValue as CaAResectionResultVM;
            if (oldVm != null)
                oldVm.PropertyChanged -= DataContextOnPropertyChanged;

            // A direct cast, so a DataContext that is neither null nor a CaAResectionResultVM
            // throws InvalidCastException.
            var vm = (CaAResectionResultVM)DataContext;

            if (vm != null)
            {
                vm.PropertyChanged += DataContextOnPropertyChanged;
                // A synthetic change event syncs visibility with the new view model's current
                // value instead of waiting for its next change.
                DataContextOnPropertyChanged(vm, new PropertyChangedEventArgs("ResectionResultView"));
            }
        }

        private void DataContextOnPropertyChanged(object sender,PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ResectionResultView")
            {
                var vm = (CaAResectionResultVM) sender;
                // A value that matches none of the three cases leaves all three elements
                // collapsed.
                StnDeviation.Visibility = vm.ResectionResultView == ResectionResultView.StationDeviation
                                              ? Visibility.Visible
                                              : Visibility.Collapsed;
                StnRotation.Visibility = vm.ResectionResultView == ResectionResultView.StationRotation
                                             ? Visibility.Visible
                                             : Visibility.Collapsed;
                SigmaColumn.Visibility = vm.ResectionResultView == ResectionResultView.Sigma
                                       ? Visibility.Visible
                                       : Visibility.Collapsed;

            }
        }



        /// <summary>
        /// Selected Item access
        /// </summary>
        /// <param name="sender">O b j e c t </param>
        /// <param name="e">R o u t e d E v e n t A r g s </param>
        private void dataGrid_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var dg = sender as DataGrid;
            // With no selection there is nothing to scroll to.
            if (dg == null || dg.SelectedItem == null)
                return;
            dg.ScrollIntoView(dg.SelectedItem);
        }
    }
}

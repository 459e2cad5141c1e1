/*
 * Code-behind for a WPF user control that, on its first Loaded event, rebinds simpleModeExpander's
 * Function.ActivatedProperty one-way to the same path on the current DataContext.
 */
namespace Alrinor.Scanning.View
{
    using Infrastructure;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;

    /// <summary>
    /// Interaction logic for MainMenuSimpleModeCtrl.xaml
    /// </summary>
    public partial class MainMenuSimpleModeCtrl : UserControl
    {
        public MainMenuSimpleModeCtrl()
        {
            this.InitializeComponent();
            this.Loaded += this.MainMenuSimpleModeCtrl_Loaded;
        }

        private void MainMenuSimpleModeCtrl_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooked first so the rebinding happens only once; later DataContext changes will
            // not reach the new binding.
            this.Loaded -= this.MainMenuSimpleModeCtrl_Loaded;
            this.CreateDataBinding();
        }

        private void CreateDataBinding()
        {
            var tempBinding = BindingOperations.GetBinding(this.simpleModeExpander, Function.ActivatedProperty);
            if (tempBinding != null)
            {
                // Reuses only the path; the fixed Source and OneWay mode replace the other
                // settings of the XAML binding.
                Binding activeBinding = new Binding(tempBinding.Path.Path)
                {
                    Source = this.DataContext,
                    Mode = BindingMode.OneWay
                };
                BindingOperations.SetBinding(this.simpleModeExpander, Function.ActivatedProperty, activeBinding);
            }
        }
    }
}

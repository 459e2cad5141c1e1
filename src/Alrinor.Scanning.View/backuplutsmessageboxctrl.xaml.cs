/*
 * Code-behind for a WPF user control; its constructor only builds the visual tree from the
 * matching XAML markup.
 */
namespace Alrinor.Scanning.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BackupLUTsMessageBoxCtrl.xaml
    /// </summary>
    public partial class BackupLUTsMessageBoxCtrl : UserControl
    {
        public BackupLUTsMessageBoxCtrl()
        {
            this.InitializeComponent();
        }

    }
}

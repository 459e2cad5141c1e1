namespace Alrinor.Scanning.View
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// StorageSettingsDialog
    /// </summary>
    public class StorageSettingsDialog : UserControl, IComponentConnector
    {
        /// <summary>
        /// The data path text box.
        /// </summary>
        internal System.Windows.Controls.TextBox DataPathTextBox;

        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageSettingsDialog"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageSettingsDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Lets the user select the data path.
        /// </summary>
        /// <param name="sender">Event source</param>
        /// <param name="e">Event args</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnB_selDataPathClick(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog { SelectedPath = this.DataPathTextBox.Text, ShowNewFolderButton = true })
            {
                System.Windows.Forms.DialogResult result = dialog.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    this.DataPathTextBox.Text = dialog.SelectedPath;
                }
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;

            System.Uri resourceLocater = new System.Uri("/PxxSimulator;component/views/storagesettingsdialog.xaml", System.UriKind.Relative);
            
            Application.LoadComponent(this, resourceLocater);
        }

        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="connectionId">Connection Id</param>
        /// <param name="target">Target</param>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0"), 
         System.Diagnostics.DebuggerNonUserCodeAttribute(), 
         System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            switch (connectionId)
            {
                case 1:
                    this.DataPathTextBox = ((System.Windows.Controls.TextBox)(target));
                    break;
                case 2:
                    ((System.Windows.Controls.Button)(target)).Click += this.OnB_selDataPathClick;
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }
    }
}

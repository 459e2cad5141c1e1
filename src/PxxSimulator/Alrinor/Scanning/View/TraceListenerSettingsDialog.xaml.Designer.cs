namespace Alrinor.Scanning.View
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    /// <summary>
    /// TraceListenerSettingsDialog
    /// </summary>
    public class TraceListenerSettingsDialog : UserControl, IComponentConnector
    {
        private bool _contentLoaded;

        /// <summary>
        /// Initializes a new instance of the <see cref="TraceListenerSettingsDialog"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TraceListenerSettingsDialog()
        {
            this.InitializeComponent();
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
            
            System.Uri resourceLocater = new System.Uri("/PxxSimulator;component/views/tracelistenersettingsdialog.xaml", System.UriKind.Relative);
            
            Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Connect
        /// </summary>
        /// <param name="connectionId">Connection Id</param>
        /// <param name="target">Target</param>
        [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0"), 
         System.Diagnostics.DebuggerNonUserCode, 
         System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            this._contentLoaded = true;
        }
    }
}

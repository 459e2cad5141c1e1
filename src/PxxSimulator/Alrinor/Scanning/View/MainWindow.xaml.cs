using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace Alrinor.Scanning.View
  {

   public partial class MainWindow : Window
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      public MainWindow() {
        InitializeComponent();

        // The recommended default Title-String is added for easy maintenance
        this.Title = DefaultTitle;

        // set specific (TextHintingMode/TextFormattingMode) settings for Pxx simulator GUI: 
        // a) change the "TextRenderingMode" to "Auto" to gain a improved rendering
        //    of text for all visible controls
        // b) change the "TextFormattingMode" to "Ideal" to gain a improved rendering
        //    of text for all visible controls
        TextOptions.SetTextFormattingMode(this, TextFormattingMode.Ideal);
        TextOptions.SetTextRenderingMode(this, TextRenderingMode.Auto);
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void OnExit(object sender, EventArgs e) {
        if ( SimulatorCommands.Exit as RoutedCommand != null )
          ((RoutedCommand)SimulatorCommands.Exit).Execute(null, this);
        else
          SimulatorCommands.Exit.Execute(null);
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void GridSplitter_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
        var splitter = sender as GridSplitter;
        if ( splitter != null ) {
          // find column that should be hidden/visible
          var grid = splitter.Parent as Grid;
          if ( grid != null ) {
            var getColumnIndex = (int)splitter.GetValue(Grid.ColumnProperty) - 1;
            var columnDefinition = grid.ColumnDefinitions[getColumnIndex];
            var columnWidth = (GridLength)columnDefinition.GetValue(ColumnDefinition.WidthProperty);
            var splitterWidth = (double)splitter.GetValue(WidthProperty);

            // if column width is pixels then apparently column is visible
            if ( columnWidth.Value > splitterWidth ) {
              // hide it
              columnDefinition.SetValue(ColumnDefinition.WidthProperty, new GridLength(0));
              }
            else {
              // show it
              var originalValue = (double)columnDefinition.GetValue(ColumnDefinition.MaxWidthProperty);
              columnDefinition.SetValue(ColumnDefinition.WidthProperty, new GridLength(originalValue));
              }
            }
          }
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e) {
        // if the GUI is already loaded AND if a device tab is added or removed the width is adjusted (add/sub width of new or remove tab)
        // => otherwise the ActualWidth of other tabs whould be smaller depending on how many device tabs are avaiable
        if (IsLoaded) {
          Width += e.NewSize.Width - e.PreviousSize.Width;
          }
        }

      public string DefaultTitle {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return string.Format("Pxx Simulator ({0})", BuildInfo);
          }
        }

      private string BuildInfo {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          var assemblyName = Assembly.GetExecutingAssembly().GetName().Version;

          // Returns a nicer version than the PFC version object
          return assemblyName.ToFirmwareNrString();
          }
        }
      }

   public partial class MainWindow : Window, IComponentConnector
    {
      private bool _contentLoaded;

      /// <summary>
      /// InitializeComponent
      /// </summary>
      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void InitializeComponent() {
        if (_contentLoaded) {
            return;
        }

        _contentLoaded = true;
        System.Uri resourceLocater = new System.Uri("/PxxSimulator;component/mainwindow.xaml", System.UriKind.Relative);
        System.Windows.Application.LoadComponent(this, resourceLocater);
      }

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
      [EditorBrowsable(EditorBrowsableState.Never)]
      [MethodImpl(MethodImplOptions.NoInlining)]
      void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
        switch (connectionId) {
        case 1:
            ((MainWindow)target).Closed += new System.EventHandler(OnExit);
            return;
        case 2:
            ((System.Windows.Controls.Border)(target)).SizeChanged += new System.Windows.SizeChangedEventHandler(this.MainWindow_SizeChanged);
            return;
        case 3:
            ((System.Windows.Controls.GridSplitter)(target)).MouseDoubleClick += new System.Windows.Input.MouseButtonEventHandler(this.GridSplitter_MouseDoubleClick);
            return;
        default:
            this._contentLoaded = true;
            return;
        }
      }

      [System.Diagnostics.DebuggerNonUserCodeAttribute()]
      [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal Delegate _CreateDelegate(Type delegateType, string handler) {
        return System.Delegate.CreateDelegate(delegateType, this, handler);
      }
    }
  }

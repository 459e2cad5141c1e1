using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using Alrinor.Scanning.View.Infrastructure.Annotations;
using Alrinor.Scanning.View.Managers;
using Alrinor.Scanning.View.Properties;
using Alrinor.Scanning.View.WindowService;

namespace Alrinor.Scanning.View.Model
  {
   public sealed class MainViewModel : INotifyPropertyChanged
    {
      // Members
      #region Private Members --------------------------------------------------------------
      // The shared context manager.
      private readonly StorageServerManager _storageServerManager;
      private readonly ContextManager _contextManager;

      private int _selectedIndex;

      // defined for optimized INotifyPropertyChanged mechanism
      public event PropertyChangedEventHandler PropertyChanged;
      #endregion
      #region Publich Properties: Dialog, DeviceManager ---------------------------------------------------
      public DialogViewModelBase DialogViewModel {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
        }

      public ObservableCollection<DeviceTabItem> DeviceTabs {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        set;
        }

      public bool DeveloperMode {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return _contextManager.DeveloperMode; }
        }

      public bool StorageServerRunning {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return _storageServerManager.State == AppState.Running; }
        }

      public DeviceManagerViewModel DeviceManager {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [UsedImplicitly]
        get;
        [MethodImpl(MethodImplOptions.NoInlining)]
        private set;
        }

      public int SelectedIndex {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {
          return _selectedIndex;
          }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set {
          if ( _selectedIndex == value )
            return;

          _selectedIndex = value;
          OnPropertyChanged("SelectedIndex");

          // Select the tab which corresponds to the device object.
          if ( value >= 0 ) {
            // Get the serialnr from the header name in the tab item
            var serialNrFromTabItemHeader = DeviceTabs.ElementAt(value).Header;

            // Find the device object with this serialNr
            var device = DeviceManager.Devices.FirstOrDefault(c => c.SerialNr == serialNrFromTabItemHeader);
            if (device != null) {
              // Update the selected device in the device manager.
              DeviceManager.SelectedDevice = device;
              }
            }
          }
        }

      #endregion

      #region Public Properties: AutoConnect, SimulateScanner, AutoConnect --------------------

      public bool AutoConnect {
          [MethodImpl(MethodImplOptions.NoInlining)]
          get {
          return _contextManager.GlobalConfiguration.AutoConnect;
          }
          [MethodImpl(MethodImplOptions.NoInlining)]
          set {
          if ( _contextManager.GlobalConfiguration.AutoConnect == value )
            return;

          _contextManager.GlobalConfiguration.AutoConnect = value;

          // Define for optimized INotifyPropertyChanged mechanism
          OnPropertyChanged("AutoConnect");
          }
        }
      public bool? SimulateScanner {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get {  
          return _contextManager.GlobalConfiguration.SimulateScanner;
          }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set {   
          if ( _contextManager.GlobalConfiguration.SimulateScanner == value )
            return;

          _contextManager.GlobalConfiguration.SimulateScanner = value;

          // Define for optimized INotifyPropertyChanged mechanism
          OnPropertyChanged("SimulateScanner");
          }
        }

      #endregion

      #region Private Members --------------------------------------------------------------

      private readonly TraceSource _traceSource = new TraceSource("Simulator");

      #endregion Private Members ----------------------------------------------------

      #region Constructor ------------------------------------------------------------

      //----------------------------------------------------------------
      /// <summary>
      /// Initializes a new instance of the <see cref="MainViewModel"/> class
      /// </summary>
      /// <param name="contextManager">The context manager.</param>
      //----------------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      public MainViewModel(ContextManager contextManager) {
        DeviceManager = new DeviceManagerViewModel(contextManager);
        DeviceManager.PropertyChanged += OnDeviceManagerSelectedDeviceChanged;

        // Save a copy of the context manager.
        _contextManager = contextManager;
        _contextManager.DeviceConnected += OnConnectionStateChanged;

        // Get the storage server manager instance created by the context manager.
        _storageServerManager = _contextManager.StorageManager;

        DeviceTabs = new ObservableCollection<DeviceTabItem>();

        // Initialize the context manager
        _contextManager.Init();
        }

      #endregion Constructor ---------------------------------------------------------

      #region Interface ------------------------------------------------------------

      #region Event Functions --------------------------------------------------------

      //------------------------------------------------------------
      /// <summary>
      /// Make sure that if an item is selected in the grid view
      /// that the tab tied to it is selected.
      /// </summary>
      /// <param name="sender">
      /// The source of the event.
      /// </param>
      /// <param name="e">
      /// Event data.
      /// </param>
      //------------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void OnDeviceManagerSelectedDeviceChanged(object sender, PropertyChangedEventArgs e) {
        if ( e.PropertyName == "SelectedDevice" ) {
          if ( DeviceManager.SelectedDevice == null )
            return;

          // Find the tab item with the serial nr. of the simulated device
          var tabItem =
              DeviceTabs.FirstOrDefault(
                  c => c.Header == DeviceManager.SelectedDevice.SerialNr);

          if ( tabItem != null ) {
            SelectedIndex = DeviceTabs.IndexOf(tabItem);
            }
          }
        }

      //------------------------------------------------------------
      /// <summary>
      ///  Handle the connection state change event. Is fired when 
      ///  the connection to a connected device or emulator is 
      ///  opened or closed.
      /// </summary>
      /// <param name="sender">Sender of the message.</param>
      /// <param name="e">The connection state event arguments.</param>
      //------------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void OnConnectionStateChanged(object sender, DeviceConnectedEventArgs e) {
        if ( e.Connect ) {
          // Test whether we have context.
          if ( e.Context == null )
            return;

          // Add the tab for the device on the UI thread.
          Application.Current.Dispatcher.Invoke(new Action(() => AddTab(e.SerialNr, e.Context)));
          }
        else {
          // Remove the tab for the device on the UI thread.
          Application.Current.Dispatcher.Invoke(new Action(() => RemoveTab(e.SerialNr)));
          }
        }

      //------------------------------------------------------------
      /// <summary>
      ///  Removes the Tab with the given ID closes it on the View.
      /// </summary>
      /// <param name="serialNr"> Serialnummer of the opened device.</param>
      //------------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void RemoveTab(string serialNr) {
        //Find the tab item with the serial nr. of the simulated device
        var tabItem = DeviceTabs.FirstOrDefault(c => c.Header == serialNr);
        if ( tabItem != null ) {
          DeviceTabs.Remove(tabItem);
          }
        // Select the last tab if any tab is available
        if ( DeviceTabs.Any() ) {
          SelectedIndex = DeviceTabs.Count - 1;
          }
        }

      //------------------------------------------------------------
      /// <summary>
      ///  Creates a new Tab. Add a new tab for the given serial 
      ///  number and context 'serialNr'. 
      /// </summary>
      /// <param name="serialNr">Serialnummer of the opened device.</param>
      /// <param name="context">The view context of the device.</param>
      //------------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      private void AddTab(string serialNr, IViewContext context) {
        var frameCtrl = new FrameCtrl(context);
        var deviceTabItem = new DeviceTabItem { Header = serialNr, FrameController = frameCtrl };
        DeviceTabs.Add(deviceTabItem);
        SelectedIndex = DeviceTabs.IndexOf(deviceTabItem);
        }
      #endregion Event Functions ----------------------------------------------------

      #region Commands --------------------------------------------------------------

      /// <summary>
      /// Method to be called when Windows is closing
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnExit() {
        if (DeveloperMode) {
          OnStopStorageServer();
          }

        _contextManager.DeviceConnected -= OnConnectionStateChanged;

        _contextManager.Dispose();

        _traceSource.TraceInformation("Closing Application");

        Application.Current.Shutdown();
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool OnCanStartStorageServer() {
        // The server must not be running.
        return !StorageServerRunning;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnStartStorageServer() {
          if (!OnCanStartStorageServer()) {
            return;
            }

          // Start the storage server
          _storageServerManager.Start();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool OnCanStopStorageServer() {
        // The server must be running
        return StorageServerRunning;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnStopStorageServer() {
        if (!OnCanStopStorageServer()) {
          return;
          }

        // Stop the storage server
        _storageServerManager.Stop();
      }
 

      [MethodImpl(MethodImplOptions.NoInlining)]
      public bool OnCanOpenMenuDialog(string dialogId) {
        switch ( dialogId ) {
        case "storage":
          return StorageServerRunning;

        default:
          break;
          }
        return true;
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnOpenMenuDialog(string dialogId) {
        switch ( dialogId ) {
          case "traceListener":
            Application.Current.Dispatcher.BeginInvoke(new Action(() => {
                DialogViewModel = new TraceListenerSettingsViewModel();
                DialogService.ShowDialog("Trace Listener", DialogViewModel);
                DialogViewModel = null;
              }));
            break;

          default:
          break;
          }
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void OnSwitchDeveloperMode() {
        _contextManager.SwitchDeveloperMode();
        OnPropertyChanged("DeveloperMode");
      }

      #endregion Commands -----------------------------------------------------------

      #region Private Functions ------------------------------------------------------
      [MethodImpl(MethodImplOptions.NoInlining)]
      [NotifyPropertyChangedInvocator]
      private void OnPropertyChanged(string info) {
        if ( PropertyChanged != null )
          PropertyChanged(this, new PropertyChangedEventArgs(info));
      }

      #endregion
      #endregion
    }
  }

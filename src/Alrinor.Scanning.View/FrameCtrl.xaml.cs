/*
 * Hosts the main frame of the scanning view: a panel stack whose current panel appears in
 * MainPresenter, framed by header, title, status line, six function-key buttons, a tooltip grid
 * and an optional touch keyboard. When the presenter's content changes, the frame reads the
 * panel's PanelInfo to show or hide frame parts, picks a toolbar by ToolBarNr and binds each
 * button to a Function from it. Tab changes in the panel's tab control move ToolBarNr and
 * ToolBarLevel, and changes to ToolBarNr, Show2ndToolbarRow or UseAltToolBar rebuild the buttons.
 * Two UI-thread timers keep the clock and the view model fresh. Connection and pin-code events
 * from the environment switch brush sets and activity tracking.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Scanning.View
{
    /// <summary>
    ///     Interaction logic for FrameCtrl.xaml
    /// </summary>
    public partial class FrameCtrl : IConfigEnvironmentProvider, IContextProvider
    {
        /// <summary>
        /// Shared by every FrameCtrl; DelegateCommandExecuted writes one information line per
        /// routed command run.
        /// </summary>
        public static TraceSource Tracer = new TraceSource("VIEW");

        /// <summary>
        ///     Identifies the UseAltToolBar dependency property.
        /// </summary>
        public static readonly DependencyProperty UseAltToolBarProperty
            = DependencyProperty.Register(
                UserAltToolBarPropertyName,
                typeof(bool),
                typeof(FrameCtrl),
                new UIPropertyMetadata(false));

        /// <summary>
        ///     Name of the UseAltToolBar property.
        /// </summary>
        public const string UserAltToolBarPropertyName = "UseAltToolBar";
        /// <summary>
        /// Owned by this control and handed to Environment.PanelStack in the constructor, so panels
        /// pushed elsewhere appear here; it is the Source of the two-way toolbar bindings.
        /// </summary>
        private PanelStack panelStack;
        /// <summary>
        /// Fallback for button number 11 when the toolbar has no entry there; UpdateFunctionButtons
        /// rebuilds it on each call, so its header follows the current translation.
        /// </summary>
        private Function quitFunction = new Function
        {
            Header = StringTable.Translate("Quit@FnKey"),
            Command = Commands.Quit,
        };

        /// <summary>
        /// Ten fixed rows of the tooltip grid, built once in the constructor and refilled on each
        /// tooltip press.
        /// </summary>
        private readonly TooltipElement[] toolTipElements;
        /// <summary>
        /// The tab control whose SelectionChanged and Loaded are hooked; kept so
        /// UnregisterTabControl can unhook them before the next panel is shown.
        /// </summary>
        private TabControl currentTabControl;
        /// <summary>
        /// Buttons in screen order; index i shows toolbar entry i, or entry 6 + i when the second
        /// toolbar row is active.
        /// </summary>
        private Button[] funcButton;
        /// <summary>
        /// True only while GetRootUserControl reapplies the presenter template, so selection
        /// changes raised by that reload are not taken as user tab choices.
        /// </summary>
        private bool ignoreTabEvents;
        public MainWindowVM MainWindowViewModel
        {
            get
            {
                // Throws InvalidCastException if DataContext is replaced by anything other than a
                // MainWindowVM; the constructor sets it, except in design mode, where it stays
                // unset.
                return (MainWindowVM)DataContext;
            }
        }

        /// <summary>
        /// Index of the active toolbar: 0 to 3 select the panel's four attached toolbars, other
        /// non-negative values go to the tab control's ItemsEx.
        /// </summary>
        public static readonly DependencyProperty ToolBarNrProperty
            = DependencyProperty.Register(
                "ToolBarNr",
                typeof(int),
                typeof(FrameCtrl),
                new UIPropertyMetadata(0));

        /// <summary>
        /// Set from the panel or from TabIdToToolbar, but not bound and not watched in
        /// OnPropertyChanged, so a change to it alone does not rebuild the buttons.
        /// </summary>
        public static readonly DependencyProperty ToolBarLevelProperty
            = DependencyProperty.Register(
                "ToolBarLevel",
                typeof(int),
                typeof(FrameCtrl),
                new UIPropertyMetadata(0));

        /// <summary>
        /// When true the six buttons show toolbar entries 6 to 11 instead of 0 to 5.
        /// </summary>
        public static readonly DependencyProperty Show2ndToolbarRowProperty
            = DependencyProperty.Register(
                "Show2ndToolbarRow",
                typeof(bool),
                typeof(FrameCtrl),
                new UIPropertyMetadata(false));

        /// <summary>
        /// In design mode only the XAML is loaded; no fields, timers, bindings or view model are
        /// set up, so the handlers below must not run there.
        /// </summary>
        public FrameCtrl(IViewContext context)
        {
            Context = context;
            // if we are in design mode, stop
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                InitializeComponent();
                return;
            }

            InitializeComponent();

            // create the tooltip elements.
            toolTipElements = CreateTooltipElements();

            funcButton = new[] { btnFunc1, btnFunc2, btnFunc3, btnFunc4, btnFunc5, btnFunc6 };

            // create a new panel stack
            panelStack = new PanelStack();
            // Re-queries every command's CanExecute after a push or pop, so button enablement
            // follows the new current panel.
            panelStack.PanelPopped += (stack, model) => CommandManager.InvalidateRequerySuggested();
            // Push needs the same re-query as pop.
            panelStack.PanelPushed += (stack, model) => CommandManager.InvalidateRequerySuggested();

            // set the dispatcher thread
            var thread = new MmiThreadInvoker { Dispatcher = Dispatcher.CurrentDispatcher };
            // Static assignment, so async actions marshal to the dispatcher of the last FrameCtrl
            // built.
            AsyncActionFuncBase.MmiThreadInvoker = thread;

            // eventhandler to activate corresponding color scheme
            Environment.PropertyChanged += Environment_PropertyChanged;

            // set the panelstack as the environments panelstack
            Environment.PanelStack = panelStack;

            // this is the view model
            DataContext = new MainWindowVM(Context);

            // UI thread timer, granularity in milliseconds
            var tickTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(500) };
            // Ticks every 500 ms; TickTimerOnTick only writes the clock while the header is
            // visible.
            tickTimer.Tick += TickTimerOnTick;
            // Started here and never stopped in this control.
            tickTimer.Start();

            // initially set current time
            lblTime.Text = DateTime.Now.ToLongTimeString();

            // bind to the dependency property
            this.SetBinding(Show2ndToolbarRowProperty, new Binding("CurrentPanel.Show2ndToolbarRow")
            {
                Source = panelStack,
                Mode = BindingMode.TwoWay
            });

            // Two-way, so a tab change that sets ToolBarNr here is written back to the current
            // panel and restored when the panel returns. Show2ndToolbarRow above works the same
            // way.
            this.SetBinding(ToolBarNrProperty, new Binding("CurrentPanel.ToolBarNr")
            {
                Source = panelStack,
                Mode = BindingMode.TwoWay
            });

            // Static event, so commands run from any DelegateCommand in the program are traced
            // here.
            DelegateCommand.DelegateCommandExecute += DelegateCommandExecuted;
            // Exceptions from delegate commands are passed to the main view model's
            // unhandled-exception handling.
            DelegateCommand.DelegateCommandException += DelegateCommandException;

            // Calls UpdateView about ten times a second on the UI thread; it runs only after
            // DataContext is set just above.
            var updateViewTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(0.1) };
            // MainWindowViewModel casts DataContext on each tick.
            updateViewTimer.Tick += (s, e) => MainWindowViewModel.UpdateView();
            updateViewTimer.Start();

            // track when main panel changes...
            var descriptor = DependencyPropertyDescriptor.FromProperty(ContentControl.ContentProperty,
                                                                       typeof(ContentPresenter));
            // A descriptor watch is used because ContentPresenter raises no event of its own when
            // its Content changes; each new panel triggers MainPresenterChanged.
            descriptor.AddValueChanged(MainPresenter, MainPresenterChanged);

            // Read once at construction; turning the flag on later does not hook the keyboard
            // handlers.
            if (Environment.EnableTouchKeyboard)
            {
                // Hooks PreviewMouseDown for the whole frame, so taps anywhere can open the
                // keyboard.
                InitTouchKeyboard();
            }

            // Clearing the unit after a culture change drops text built in the old language;
            // HandleMouseButtonDown sets it again when the keyboard opens.
            StringTable.CurrentCultureChanged += (s, e) => TouchKeyboard.Unit = null;
        }

        /// <summary>
        /// Adds or removes the activity hook as HasTimeout flips; other property names and other
        /// senders are ignored.
        /// </summary>
        private void PinCodeController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            PinCodeController controller = sender as PinCodeController;
            if (controller == null)
            {
                return;
            }

            if (e.PropertyName == "HasTimeout")
            {
                if (controller.HasTimeout)
                {
                    // PreviewMouseDown is a tunnelling event, so the hook sees presses on any
                    // child before the child handles them.
                    this.PreviewMouseDown += MouseLButtonDown;
                }
                else
                {
                    this.PreviewMouseDown -= MouseLButtonDown;
                }
            }
        }

        /// <summary>
        /// Any mouse press in the frame counts as user activity for the pin-code timeout.
        /// </summary>
        private void MouseLButtonDown(object sender, MouseButtonEventArgs e)
        {
            Environment.PinCodeController.ActivityDetected = true;
        }

        /// <summary>
        /// Acts only on IsConnected turning true; a disconnect leaves colours and hooks as they
        /// are.
        /// </summary>
        private void Environment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ViewEnvironment environment = sender as ViewEnvironment;
            if (environment == null)
            {
                return;
            }
            if (e.PropertyName == "IsConnected" && environment.IsConnected)
            {
                bool hasOrangeColor = environment.FeatureTable.HasOrangeColor;
                // Invoke blocks until the brushes are swapped on the application's UI thread; the
                // flag is read first, on the raising thread.
                Application.Current.Dispatcher.Invoke(new Action(() => UpdateOrangeColorManager(hasOrangeColor)));
                // Removing before adding leaves at most one activity hook after repeated connects.
                this.PreviewMouseDown -= MouseLButtonDown;
                if (Environment.PinCodeController.HasTimeout)
                {
                    this.PreviewMouseDown += MouseLButtonDown;
                }

                // Same remove-then-add order, so each reconnect leaves a single pin-code
                // subscription.
                Environment.PinCodeController.PropertyChanged -= PinCodeController_PropertyChanged;
                Environment.PinCodeController.PropertyChanged += PinCodeController_PropertyChanged;
            }
        }

        /// <summary>
        /// Copies brushes from application resources into this control's own resources under shared
        /// keys, so lookups inside the frame resolve to the chosen set. Both branches write the
        /// same eight keys.
        /// </summary>
        private void UpdateOrangeColorManager(bool hasOrangeColor)
        {
            if (hasOrangeColor)
            {
                var list = Application.Current.Resources;
                Resources["DefaultGradientBrush"] = list["OrangeGradientBrush"];
                Resources["ComboBoxBackgroundBrush"] = list["ComboBoxBackgroundBrushP15"];
                Resources["IconButtonBackgroundBrush"] = list["IconButtonBackgroundBrushP15"];
                Resources["IconButtonBackground01Brush"] = list["IconButtonBackground01BrushP15"];
                Resources["IconButtonBackground02Brush"] = list["IconButtonBackground02BrushP15"];
                Resources["IconButtonBorderBrush"] = list["IconButtonBorderBrushP15"];
                Resources["IconButtonBorder01Brush"] = list["IconButtonBorder01BrushP15"];
                Resources["DataGirdAlternativCellBrush"] = list["DataGirdAlternativCellBrushP15"];
            }
            else
            {
                var list = Application.Current.Resources;
                Resources["DefaultGradientBrush"] = list["BlueGradientBrush"];
                Resources["ComboBoxBackgroundBrush"] = list["ComboBoxBackgroundBrushP20"];
                Resources["IconButtonBackgroundBrush"] = list["IconButtonBackgroundBrushP20"];
                Resources["IconButtonBackground01Brush"] = list["IconButtonBackground01BrushP20"];
                Resources["IconButtonBackground02Brush"] = list["IconButtonBackground02BrushP20"];
                Resources["IconButtonBorderBrush"] = list["IconButtonBorderBrushP20"];
                Resources["IconButtonBorder01Brush"] = list["IconButtonBorder01BrushP20"];
                Resources["DataGirdAlternativCellBrush"] = list["DataGirdAlternativCellBrushP20"];
            }
        }

        /// <summary>
        /// Builds a three-column grid of ten rows, each row a label, a colon and a value, and
        /// returns a handle per row. Each handle resets its row to height 0, so empty rows take no
        /// space.
        /// </summary>
        private TooltipElement[] CreateTooltipElements()
        {
            // Local helper that places one text block in a grid cell with the shared style.
            TextBlock CreateElement(Style style, int column, int row)
            {
                var element = new TextBlock();
                Grid.SetColumn(element, column);
                Grid.SetRow(element, row);
                element.Style = style;

                return element;
            }

            var children = ToolTipGrid.Children;
            var elements = new TooltipElement[10];

            ToolTipGrid.ColumnDefinitions.Add(new ColumnDefinition());
            // Middle column holds the colon; MinWidth keeps a gap even when the colon is empty.
            ToolTipGrid.ColumnDefinitions.Add(new ColumnDefinition() { MinWidth = 10 });
            ToolTipGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            // FindResource throws if the style key cannot be resolved, so the style must exist
            // before the constructor reaches this point.
            var style = (Style)FindResource("LabelNormalTextBlockStyle");

            for (int i = 0; i < 10; i++)
            {
                // Auto height is replaced at once by 0 through the TooltipElement constructor's
                // Reset.
                RowDefinition row = new RowDefinition() { Height = GridLength.Auto };
                ToolTipGrid.RowDefinitions.Add(row);

                var label = CreateElement(style, 0, i);
                children.Add(label);

                var colon = CreateElement(style, 1, i);
                colon.Margin = new Thickness(5, 0, 0, 0);
                children.Add(colon);

                var data = CreateElement(style, 2, i);
                children.Add(data);

                // The element keeps references to the row and text blocks, so later calls change
                // the grid in place.
                elements[i] = new TooltipElement(row, label, colon, data);
            }
            return elements;
        }

        /// <summary>
        /// Runs on each presenter content change. The order matters: toolbar numbers first, then
        /// the old tab control is released, the frame parts and buttons are updated, and the new
        /// tab control is hooked last.
        /// </summary>
        private void MainPresenterChanged(object sender, EventArgs e)
        {
            IViewModelBase panel = panelStack.CurrentPanel;
            if (panel != null)
            {
                // Setting ToolBarNr raises OnPropertyChanged, which already rebuilds the buttons;
                // the explicit call below covers the case where the number did not change.
                ToolBarNr = panel.ToolBarNr;
                ToolBarLevel = panel.ToolBarLevel;
            }

            UnregisterTabControl();
            HandlePanelInfo();
            UpdateFunctionButtons();

            // Passing true restores the stored tab before the handlers are attached, so the
            // restore does not write SelectedTab back or move the toolbar.
            var rootElement = GetRootUserControl(true);
            if (rootElement != null)
            {
                // Focus goes to the new panel so key input reaches it.
                rootElement.Focus();

                var tabControl = TabControlEx.GetIGetToolBar(rootElement) as TabControl;
                if (tabControl != null)
                {
                    // Tab switches by the user from now on drive ToolBarNr and ToolBarLevel.
                    tabControl.SelectionChanged += TabControl_SelectionChanged;
                    // Buttons are rebuilt once the tab control has loaded and its items are
                    // available.
                    tabControl.Loaded += TabControl_Loaded;
                    currentTabControl = tabControl;
                }
            }
        }

        /// <summary>
        /// The tab control's items may not exist when the panel first changes, so the buttons are
        /// rebuilt on Loaded.
        /// </summary>
        void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateFunctionButtons();
        }

        /// <summary>
        /// Hooks are removed from the previous panel's tab control, so a panel left behind no
        /// longer drives the frame's toolbar.
        /// </summary>
        private void UnregisterTabControl()
        {
            if (currentTabControl != null)
            {
                currentTabControl.SelectionChanged -= TabControl_SelectionChanged;
                currentTabControl.Loaded -= TabControl_Loaded;
                currentTabControl = null;
            }
        }

        /// <summary>
        /// Maps the selected tab to a toolbar and records the choice on the current panel's action.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A change raised while the template is being reapplied detaches this handler from
            // that tab control and is otherwise ignored; MainPresenterChanged attaches it again
            // for the next panel.
            if (ignoreTabEvents)
            {
                var tabControl = sender as TabControl;
                if (tabControl != null)
                {
                    tabControl.SelectionChanged -= TabControl_SelectionChanged;
                }
                return;
            }

            TabControlEx tabControlEx = sender as TabControlEx;
            if (tabControlEx != null)
            {
                // select toolbar
                var idx = tabControlEx.SelectedIndex;
                // -1 means no tab is selected, so the stored tab and the toolbar are kept.
                if (idx == -1)
                {
                    return;
                }

                // Stored so GetRootUserControl can reselect this tab when the panel is shown
                // again.
                panelStack.CurrentPanelWithAction.SelectedTab = idx;
                var tabItem = tabControlEx.SelectedItem as TabItemEx;
                if (idx >= 0 && tabItem != null && tabItem.HasToolBar)
                {
                    //update UseAlt property for current tab item.
                    BindingOperations.ClearBinding(this, UseAltToolBarProperty);
                    // The frame's UseAltToolBar follows the selected tab's own flag; through
                    // OnPropertyChanged each change rebuilds the buttons.
                    Binding b = new Binding()
                    {
                        Path = new PropertyPath("UseAltToolBar"),
                        Source = tabItem,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                    };

                    BindingOperations.SetBinding(this, UseAltToolBarProperty, b);

                    // update toolbar index
                    int toolbarLevel = 0;
                    // idx is passed as both tab index and result: the panel rewrites it to a
                    // toolbar number and sets the level. A result below 0 keeps the current
                    // toolbar; for example, tab 2 mapped to toolbar 1 at level 1 sets ToolBarNr 1
                    // and ToolBarLevel 1.
                    panelStack.CurrentPanel.TabIdToToolbar(idx, ref idx, ref toolbarLevel);
                    if (idx >= 0)
                    {
                        ToolBarNr = idx;
                        ToolBarLevel = toolbarLevel;
                    }
                }
            }
        }

        /// <summary>
        /// Changes rebuild the function buttons through OnPropertyChanged.
        /// </summary>
        public bool UseAltToolBar
        {
            get
            {
                return (bool)GetValue(UseAltToolBarProperty);
            }

            set
            {
                SetValue(UseAltToolBarProperty, value);
            }
        }

        /// <summary>
        /// Shows or hides frame parts and enables Back from the panel's attached PanelInfo; with no
        /// panel loaded nothing changes.
        /// </summary>
        private void HandlePanelInfo()
        {
            UserControl panel = GetRootUserControl(false);

            if (panel == null)
            {
                return;
            }

            PanelInfo panelInfo = Infrastructure.Panel.GetInfo(panel);

            // default view, show everything
            if (panelInfo == null)
            {
                // Without PanelInfo, every frame part is shown and Back is enabled.
                btnBack.IsEnabled = true;

                foreach (var element in new UIElement[] { StateShortCuts, Header, Title, StatusLine, Toolbar })
                {
                    element.Visibility = Visibility.Visible;
                }
            }

            // specific panel info
            else
            {
                // Title and category come from the view model when it set them; PanelInfo only
                // fills the ones still null.
                var viewModel = panelStack.CurrentPanel;
                if (viewModel != null)
                {
                    if (viewModel.Title == null)
                    {
                        viewModel.Title = panelInfo.Title;
                    }

                    if (viewModel.Category == null)
                    {
                        viewModel.Category = panelInfo.Category;
                    }
                }

                btnBack.IsEnabled = panelInfo.AllowBack;
                StateShortCuts.Visibility = panelInfo.ShowStateShortCuts ? Visibility.Visible : Visibility.Collapsed;
                Header.Visibility = panelInfo.ShowHeader ? Visibility.Visible : Visibility.Collapsed;
                Title.Visibility = panelInfo.ShowTitle ? Visibility.Visible : Visibility.Collapsed;
                StatusLine.Visibility = panelInfo.ShowStatus ? Visibility.Visible : Visibility.Collapsed;
                Toolbar.Visibility = panelInfo.ShowToolbar ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Reapplies the presenter template and returns its first visual child as a UserControl, or
        /// null when no child exists or the child is not a UserControl.
        /// </summary>
        private UserControl GetRootUserControl(bool setSelectedTab)
        {
            // fix for function keys not being updated, due to temporarily loading
            // the new panel style when it has been navigated to.
            // perhaps a bug, closing and re-loading the Template anyway.
            ignoreTabEvents = true;
            // Forces the template and visual tree to exist now, so the panel and its tab control
            // can be read in the same call.
            MainPresenter.ApplyTemplate();
            ignoreTabEvents = false;
            // check if panel is loaded
            if (VisualTreeHelper.GetChildrenCount(MainPresenter) == 0)
            {
                // No visual child yet, so no panel is loaded.
                return null;
            }

            // access panel info
            UserControl panel = VisualTreeHelper.GetChild(MainPresenter, 0) as UserControl;
            if (setSelectedTab)
            {
                TabControl tabControl = TabControlEx.GetIGetToolBar(panel) as TabControl;
                // A stored value of -1 means no tab was recorded, so the tab control keeps its own
                // selection.
                if (tabControl != null && panelStack.CurrentPanelWithAction.SelectedTab != -1)
                {
                    tabControl.SelectedIndex = panelStack.CurrentPanelWithAction.SelectedTab;
                }
            }

            return panel;
        }

        /// <summary>
        /// CLR wrapper for ToolBarNrProperty, which is bound two-way to the current panel.
        /// </summary>
        public int ToolBarNr
        {
            get
            {
                return (int)GetValue(ToolBarNrProperty);
            }

            set
            {
                SetValue(ToolBarNrProperty, value);
            }
        }

        /// <summary>
        /// CLR wrapper for ToolBarLevelProperty.
        /// </summary>
        public int ToolBarLevel
        {
            get
            {
                return (int)GetValue(ToolBarLevelProperty);
            }

            set
            {
                SetValue(ToolBarLevelProperty, value);
            }
        }

        /// <summary>
        /// CLR wrapper for Show2ndToolbarRowProperty; UpdateFunctionButtons reads it through this
        /// name.
        /// </summary>
        public bool Show2DnToolbarRow
        {
            get
            {
                return (bool)GetValue(Show2ndToolbarRowProperty);
            }

            set
            {
                SetValue(Show2ndToolbarRowProperty, value);
            }
        }

        /// <summary>
        /// Rebuilds the buttons whenever one of the three properties that select toolbar content
        /// changes, then lets the base class handle the change.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // these indirectly affect panel style
            if (e.Property == Show2ndToolbarRowProperty
                || e.Property == ToolBarNrProperty
                || e.Property == UseAltToolBarProperty)
            {
                UpdateFunctionButtons();
            }

            base.OnPropertyChanged(e);
        }

        /// <summary>
        /// Updates function buttons based on panel style.
        /// </summary>
        public void UpdateFunctionButtons()
        {
            // The template reload here can raise tab selection changes; ignoreTabEvents keeps them
            // from being treated as user input.
            UserControl panel = GetRootUserControl(false);

            IList<Function> toolBar = null;

            // Built again on each call so the quit button's header uses the current translation.
            quitFunction = new Function
            {
                Header = StringTable.Translate("Quit@FnKey"),
                Command = Commands.Quit,
            };
            if (panel != null)
            {
                switch (ToolBarNr)
                {
                    case 0:
                        toolBar = Infrastructure.Panel.GetToolBar(panel);
                        break;
                    case 1:
                        toolBar = Infrastructure.Panel.GetToolBar2(panel);
                        break;
                    case 2:
                        toolBar = Infrastructure.Panel.GetToolBar3(panel);
                        break;
                    case 3:
                        toolBar = Infrastructure.Panel.GetToolBar4(panel);
                        break;
                }

                // no toolbar defined in panel info, try using a tab control
                if (toolBar == null || toolBar.Count == 0)
                {
                    // ToolBarNr above 3 gets no attached toolbar, so a tab control may supply one;
                    // negative numbers get none.
                    if (ToolBarNr >= 0)
                    {
                        var iGetToolBar = TabControlEx.GetIGetToolBar(panel);
                        if (iGetToolBar != null)
                        {
                            toolBar = iGetToolBar.ItemsEx(ToolBarNr);
                        }
                    }
                }
            }

            // For each button, picks the function for its slot, binds its header and command, and
            // targets the panel.
            for (int i = 0; i < funcButton.Length; i++)
            {
                // Example: with the second row on, button i = 2 shows entry 8; with it off, entry
                // 2.
                var buttonNumber = Show2DnToolbarRow ? 6 + i : i;
                var button = funcButton[i];

                Function func = null;
                if (toolBar != null)
                {
                    // Slots past the end of the toolbar stay empty; for a 7-entry toolbar with the
                    // second row on, only button 0 (entry 6) gets a function.
                    func = toolBar.Count > buttonNumber ? toolBar[buttonNumber] : null;
                }

                // always show a 'quit-button'
                if (buttonNumber == 11 && func == null)
                {
                    // Number 11 is reached only by the last button with the second row on, so quit
                    // appears only on that row.
                    func = quitFunction;
                }

                // bind function properties to panel data binding context
                if (func != null && panel != null)
                {
                    // The Function's binding was declared against another context; a new binding
                    // with the same path and the panel's DataContext as source makes Activated
                    // follow the panel's view model.
                    var binding = BindingOperations.GetBinding(func, Function.ActivatedProperty);
                    if (binding != null)
                    {
                        var b1 = new Binding(binding.Path.Path);
                        b1.Source = panel.DataContext;
                        b1.Mode = BindingMode.OneWay;
                        BindingOperations.SetBinding(func, Function.ActivatedProperty, b1);
                    }

                    // UseAlternative is rebound to the panel in the same way, so it is current
                    // before it is read below.
                    binding = BindingOperations.GetBinding(func, Function.UseAlternativeProperty);
                    if (binding != null)
                    {
                        var b2 = new Binding(binding.Path.Path);
                        b2.Source = panel.DataContext;
                        b2.Mode = BindingMode.OneWay;
                        BindingOperations.SetBinding(func, Function.UseAlternativeProperty, b2);
                    }
                }

                // Read right after rebinding; an inactive function leaves the button blank and
                // without a command.
                var empty = func == null || !func.Activated;
                if (empty)
                {
                    button.Content = null;
                }
                else if (func.UseAlternative)
                {
                    var binding = new Binding("AltHeader");
                    binding.Source = func;
                    binding.Mode = BindingMode.OneWay;
                    // Only the header is bound and follows the function; the choice between
                    // AltHeader and Header is made here and changes only on the next rebuild.
                    BindingOperations.SetBinding(button, ContentProperty, binding);
                }
                else
                {
                    var binding = new Binding("Header");
                    binding.Source = func;
                    binding.Mode = BindingMode.OneWay;
                    BindingOperations.SetBinding(button, ContentProperty, binding);
                }

                // bind button 'Command' property, and set command target to panel
                if (empty)
                {
                    // Clearing the command makes the blank button do nothing.
                    button.Command = null;
                    button.CommandParameter = null;
                }
                else if (func.UseAlternative)
                {
                    // The command is assigned, not bound, so a later UseAlternative change needs a
                    // new rebuild to switch commands.
                    button.Command = func.AltCommand;
                    button.CommandParameter = func.AltCommandParameter;
                }
                else
                {
                    button.Command = func.Command;
                    button.CommandParameter = func.CommandParameter;
                }

                // Routed commands start at the panel, so the panel's command bindings handle the
                // press.
                button.CommandTarget = empty ? null : panel;
            }
        }

        #region Touch keyboard functionality

        /// <summary>
        /// Swaps the keyboard for the panel again and detaches the edited element. Panel info and
        /// the end-edit call are queued so they run after the current input event.
        /// </summary>
        private void HideTouchKeyboard()
        {
            TouchKeyboard.Visibility = Visibility.Hidden;
            MainPresenter.Visibility = Visibility.Visible;
            btnEndEdit.Visibility = Visibility.Hidden;
            btnBack.Visibility = Visibility.Visible;
            TouchKeyboard.SetInputElement(null, null);

            Action action = () =>
            {
                HandlePanelInfo();
                // HandlePanelInfo brings back the status line and toolbar that
                // HandleMouseButtonDown collapsed, then the current view model is told editing
                // ended.
                OnEndKeyboardEdit();
            };
            Dispatcher.BeginInvoke(action, DispatcherPriority.Normal);
        }

        private void OnEndKeyboardEdit()
        {
            IViewModelBase vm = panelStack.CurrentPanel;
            if (vm != null)
            {
                vm.OnEndKeyboardEdit();
            }
        }

        /// <summary>
        /// Called only when the touch keyboard is enabled at construction.
        /// </summary>
        private void InitTouchKeyboard()
        {
            PreviewMouseDown += MouseButtonDown;
            // Enter on the keyboard ends editing.
            TouchKeyboard.EnterClicked += (s, e) => HideTouchKeyboard();
        }

        /// <summary>
        /// Decides whether a press should open the keyboard. Presses are skipped while it is open,
        /// on the pin-code panel, and when the element hit is not a Border or TextBoxView.
        /// </summary>
        private void MouseButtonDown(object source, MouseButtonEventArgs e)
        {
            if (TouchKeyboard.Visibility == Visibility.Visible)
            {
                return;
            }

            // login skal ikke vise tastatur.
            if (panelStack.CurrentPanel is PinCodeViewModel)
            {
                return;
            }

            // Compared by type name; only the element hit directly is checked.
            string typeName = e.OriginalSource.GetType().Name;
            if (!"Border".Equals(typeName) && !"TextBoxView".Equals(typeName))
            {
                return;
            }

            var dependencyObject = e.OriginalSource as DependencyObject;
            if (dependencyObject == null)
            {
                return;
            }

            DependencyObject editCtrl = null;

            // Walks up to the root without stopping, so editCtrl ends as the outermost TextBox or
            // ComboBox; a TextBox inside an editable ComboBox's template yields the ComboBox.
            while ((dependencyObject = VisualTreeHelper.GetParent(dependencyObject)) != null)
            {
                // textboxview is disregarded
                if (dependencyObject is TextBox || dependencyObject is ComboBox)
                {
                    editCtrl = dependencyObject;
                }
            }

            // A null editCtrl is dropped by the FrameworkElement test in HandleMouseButtonDown.
            HandleMouseButtonDown(editCtrl);
        }

        /// <summary>
        /// Picks the dependency property the keyboard edits for the given control and, if the
        /// keyboard accepts it, shows the keyboard in place of the panel.
        /// </summary>
        private void HandleMouseButtonDown(DependencyObject dependencyObject)
        {
            if (!(dependencyObject is FrameworkElement))
            {
                return;
            }

            FrameworkElement element = dependencyObject as FrameworkElement;

            if (TouchKeyboard.Visibility == Visibility.Visible)
            {
                return;
            }

            DependencyProperty property;

            if (element is TimePickerComponent)
            {
                property = TimePickerComponent.ValueProperty;
            }
            else if (element is TextBox)
            {
                property = TextBox.TextProperty;

                var textBox = element as TextBox;
                // The keyboard copies the TextBox's MaxLength, so typed text keeps the same limit.
                TouchKeyboard.SetMaxLength(textBox.MaxLength);
            }
            else if (element is ComboBox && ((ComboBox)element).IsEditable && !((ComboBox)element).IsDropDownOpen)
            {
                // Only editable ComboBoxes with a closed drop-down are edited; the handler below
                // hides the keyboard if the list opens.
                property = ComboBox.TextProperty;
                ((ComboBox)element).DropDownOpened -= EditableComboBox_DropDownOpened;
                ((ComboBox)element).DropDownOpened += EditableComboBox_DropDownOpened;
            }
            else
            {
                return;
            }

            // If the keyboard refuses the element, the frame stays as it is.
            if (!TouchKeyboard.SetInputElement(element, property))
            {
                return;
            }

            TouchKeyboard.Visibility = Visibility.Visible;
            MainPresenter.Visibility = Visibility.Hidden;
            btnEndEdit.Visibility = Visibility.Visible;
            btnBack.Visibility = Visibility.Hidden;
            // Header and unit come from Setting values attached to the edited element.
            TouchKeyboard.Header = Setting.GetHeader(element);
            TouchKeyboard.Unit = Setting.GetUnit(element);
            TouchKeyboard.InitUnit();

            // Collapsed while editing; HideTouchKeyboard restores them through HandlePanelInfo.
            StatusLine.Visibility = Visibility.Collapsed;
            Toolbar.Visibility = Visibility.Collapsed;

            return;
        }

        /// <summary>
        /// An open drop-down would be hidden behind the keyboard, so opening it ends keyboard
        /// editing.
        /// </summary>
        private void EditableComboBox_DropDownOpened(object sender, EventArgs e)
        {
            if (TouchKeyboard.Visibility == Visibility.Visible)
            {
                HideTouchKeyboard();
            }
        }

        /// <summary>
        /// Hides the keyboard only when the double click lands inside an enabled Button, found by
        /// walking logical parents from the element hit.
        /// </summary>
        private void DoubleClickInHeader(object sender, MouseButtonEventArgs e)
        {
            DependencyObject originalSource = e.OriginalSource as DependencyObject;
            if (originalSource == null)
            {
                return;
            }

            DependencyObject vpObject = LogicalTreeHelper.GetParent(originalSource);

            while (vpObject != null && !(vpObject is Button))
            {
                vpObject = LogicalTreeHelper.GetParent(vpObject);
            }

            Button button = vpObject as Button;
            if (button == null || !button.IsEnabled)
            {
                return;
            }

            HideTouchKeyboard();
        }

        #endregion Touch keyboard functionality

        /// <summary>
        /// All environment access in this control goes through the injected context.
        /// </summary>
        public ViewEnvironment Environment
        {
            get
            {
                return Context.Environment;
            }
        }

        /// <summary>
        /// Reads and writes go straight to the context; nothing is cached here.
        /// </summary>
        public ViewConfiguration Configuration
        {
            get
            {
                return Context.Configuration;
            }

            set
            {
                Context.Configuration = value;
            }
        }

        /// <summary>
        /// Forwards to the context like Configuration.
        /// </summary>
        public Measurement.ScanParameter DefaultScanParameters
        {
            get
            {
                return Context.DefaultScanParameters;
            }
            set
            {
                Context.DefaultScanParameters = value;
            }
        }

        /// <summary>
        /// Set once in the constructor before anything else uses it.
        /// </summary>
        public IViewContext Context { get; private set; }

        /// <summary>
        /// Traces only RoutedCommands, whose names are known; the panel name is null when the stack
        /// is empty.
        /// </summary>
        private void DelegateCommandExecuted(object sender, System.Windows.Input.ICommand sourceCommand, object[] args)
        {
            if (!(sourceCommand is RoutedCommand))
            {
                return;
            }

            string panel = panelStack.CurrentPanel?.PanelName;
            RoutedCommand command = sourceCommand as RoutedCommand;
            Tracer.TraceInformation("Command {0} executed from {1} panel.", command.Name, panel);
        }

        /// <summary>
        /// Passed to the main view model; in design mode DataContext is unset and the cast there
        /// would fail.
        /// </summary>
        private void DelegateCommandException(object sender, System.Exception e)
        {
            MainWindowViewModel.OnUnhandledException(e);
        }

        #region Footer, tooltip and function key handling

        //set current time {info} in format: HH:mm:ss;
        private void TickTimerOnTick(object sender, EventArgs e)
        {
            // While the header is hidden the label keeps its last value; the next visible tick
            // updates it within 500 ms.
            if (Header.Visibility == Visibility.Visible)
            {
                lblTime.Text = DateTime.Now.ToString("HH:mm:ss");
            }
        }

        // mouse down must be catched for tooltips
        private void BtnTooltip_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the left button shows or hides the tooltip.
            if (e.ChangedButton != MouseButton.Left)
            {
                return;
            }

            // Pressed shows the tooltip, released hides it.
            var showTooltip = e.ButtonState == MouseButtonState.Pressed;

            var setup = default(Setup);
            try
            {
                // fetch setup from scan-control
                if ((Environment.ScanControl != null))
                {
                    setup = (Environment.ScanControl.GetCurrentSetup());
                    if (setup.ProjectId != Environment.CurrentProject.Id)    // scan might have failed..except there will be no current setup
                        setup = Environment.CurrentProject.Setups.OrderByDescending(c => c.TimeStamp).FirstOrDefault();
                }
            }
            catch
            {
                // ignored
            }

            // Fills rows in list order, at most ten; with three items, rows 0 to 2 are filled and
            // rows 3 to 9 are reset to height 0.
            if (showTooltip && Environment != null && Environment.ToolTipList != null)
            {
                int index = 0;
                foreach (var item in Environment.ToolTipList)
                {
                    toolTipElements[index].SetToolTip(item);

                    index++;
                    if (index == 10)
                    {
                        break;
                    }
                }

                for (; index < 10; index++)
                {
                    toolTipElements[index].Reset();
                }
            }

            // Collapsed on release, and on mouse leave by the handler below.
            Tooltip.Visibility = showTooltip ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BtnTooltip_OnMouseLeave(object sender, MouseEventArgs e)
        {
            Tooltip.Visibility = Visibility.Collapsed;
        }

        #endregion Footer, tooltip and function key handling

        /// <summary>
        /// A struct that only holds references, so the copy in the array and any local copy change
        /// the same grid row.
        /// </summary>
        private struct TooltipElement
        {
            private readonly TextBlock mLabel;
            private readonly TextBlock mColon;
            private readonly TextBlock mData;
            private readonly RowDefinition mRowdef;

            /// <summary>
            /// Clears the texts and gives the row zero height, so an unused row takes no space.
            /// </summary>
            public void Reset()
            {
                mLabel.Text = null;
                mColon.Text = null;
                mData.Text = null;
                mRowdef.Height = new GridLength(0);
            }

            /// <summary>
            /// A null key or value shows as an empty string; Auto height makes the row visible
            /// again.
            /// </summary>
            public void SetToolTip(KeyValuePair<object, object> item)
            {
                mLabel.Text = (item.Key ?? string.Empty).ToString();
                mColon.Text = ":";
                mData.Text = (item.Value ?? string.Empty).ToString();
                mRowdef.Height = GridLength.Auto;
            }

            public TooltipElement(RowDefinition rowdef, TextBlock label, TextBlock colon, TextBlock data)
            {
                mRowdef = rowdef;
                mLabel = label;
                mColon = colon;
                mData = data;

                // Each row starts hidden until SetToolTip fills it.
                Reset();
            }
        }

        /// <summary>
        /// Adapts a WPF Dispatcher to ISynchronizeInvoke for AsyncActionFuncBase. BeginInvoke only
        /// queues the call and returns null, EndInvoke throws NotSupportedException, so callers
        /// cannot wait on or collect a queued result.
        /// </summary>
        private class MmiThreadInvoker : ISynchronizeInvoke
        {
            public Dispatcher Dispatcher { get; set; }

            public IAsyncResult BeginInvoke(Delegate method, object[] args)
            {
                Dispatcher.BeginInvoke(method, args);
                return null;
            }

            public object EndInvoke(IAsyncResult result)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Runs the delegate on the dispatcher's thread, blocks until it finishes and returns
            /// its result.
            /// </summary>
            public object Invoke(Delegate method, object[] args)
            {
                return Dispatcher.Invoke(method, args);
            }

            public bool InvokeRequired
            {
                get
                {
                    // True on any thread whose dispatcher is not the stored one; CurrentDispatcher
                    // creates a dispatcher for a thread that has none.
                    return Dispatcher.CurrentDispatcher != Dispatcher;
                }
            }
        }
    }
}

/*
 * PanelStack keeps a stack of panel view models, each wrapped in a PanelPopper, plus an optional
 * overlay panel that sits above the stack without being counted in it. The current panel is the
 * overlay when one is set, otherwise the top of the stack. Push, Pop, SetOverlayPanel and Clear
 * run on the dispatcher captured at construction and serialize through a static lock. Each change
 * tells the outgoing panel it turned invisible and the incoming one it turned visible, then raises
 * PropertyChanged for "CurrentPanel" so bindings refresh. PushModal pumps dispatcher frames until
 * the stack shrinks back to its former depth.
 */
namespace Alrinor.Scanning.View
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Windows.Threading;



    using Model;

    using PanelPushedHandler = Model.PanelPushedHandler;

    /// <summary>
    /// Implements a stack which contains IViewModelAction objects
    /// </summary>
    public class PanelStack : Stack<IViewModelAction>, IPanelStack, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so operations on every PanelStack instance serialize against each other, not
        /// only calls on the same stack.
        /// </summary>
        private static readonly object s_syncRoot = new object();

        /// <summary>
        /// Logs push and pop events and exceptions thrown by OnPopPanel.
        /// </summary>
        public static TraceSource Tracer = new TraceSource("VIEW");
        #region fields
        /// <summary>
        /// Dispatcher of the thread that constructed the stack; methods compare it with
        /// Dispatcher.CurrentDispatcher to decide whether to re-enter themselves through Invoke.
        /// </summary>
        private readonly Dispatcher m_dispatcher;
        /// <summary>
        /// The overlay is not part of Count; while non-null it wins over Peek for the current panel
        /// and is the first thing Pop removes.
        /// </summary>
        private IViewModelAction m_overlayPanel;
        #endregion fields

        #region constructors
        /// <summary>
        /// PanelStack object initialization
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelStack()
        {
            this.m_dispatcher = Dispatcher.CurrentDispatcher;
        }
        #endregion constructors

        #region Properties

        /// <summary>
        /// Gets the overlay panel content for output window.
        /// </summary>
        /// <value>
        /// The overlay panel.
        /// </value>
        public IViewModelAction OverlayPanelWithAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_overlayPanel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { this.m_overlayPanel = value; }
        }

        /// <summary>
        /// The overlay's view model, or null when no overlay is set.
        /// </summary>
        public IViewModelBase OverlayPanel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.OverlayPanelWithAction != null)
                {
                    return this.OverlayPanelWithAction.VM;
                }
                return null;
            }
        }

        /// <summary>
        /// From another thread this re-invokes itself synchronously on the owning dispatcher.
        /// Inside the lock it may call Pop, which takes s_syncRoot again; that works because
        /// Monitor locks are reentrant on the same thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetOverlayPanel(IViewModelBase viewModel, Action popAction = null)
        {
            if (this.m_dispatcher != Dispatcher.CurrentDispatcher)
            {
                this.m_dispatcher.Invoke(new Action(() => this.SetOverlayPanel(viewModel, popAction)));
                return;
            }
            lock (s_syncRoot)
            {
                // Setting the same view model instance again returns without any visibility
                // notifications.
                if (this.OverlayPanelWithAction != null && this.OverlayPanelWithAction.VM == viewModel)
                {
                    return;
                }

                var formerPanel = (this.OverlayPanelWithAction != null) ? this.OverlayPanelWithAction.VM : null;
                if (formerPanel != null)
                {
                    // Pop removes the old overlay and makes the stack top visible; that panel is
                    // then told it turned invisible again because the new overlay will cover it.
                    this.Pop();
                    formerPanel = this.CurrentPanel;
                    if (formerPanel != null)
                    {
                        formerPanel.OnPanelTurnedInvisible();
                    }
                }
                else
                {
                    formerPanel = this.CurrentPanel;
                    if (formerPanel != null)
                    {
                        formerPanel.OnPanelTurnedInvisible();
                    }
                }

                // Wrapping in PanelPopper lets a later Pop run popAction. The second toolbar row
                // is hidden and the view refreshed before the panel is told it is visible.
                this.OverlayPanelWithAction = new PanelPopper(viewModel, popAction);
                this.OverlayPanelWithAction.VM.Show2ndToolbarRow = false;
                this.OverlayPanelWithAction.VM.UpdateView();
                this.OverlayPanelWithAction.VM.OnPanelTurnedVisible();
                this.RaisePropertyChanged("CurrentPanel");
            }
        }

        /// <summary>
        /// Overlay first, then the stack top, null when both are empty; the Count check keeps Peek
        /// from throwing on an empty stack.
        /// </summary>
        public IViewModelAction CurrentPanelWithAction
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var tmp = this.OverlayPanelWithAction;
                if (tmp == null)
                {
                    if (this.Count <= 0)
                    {
                        return null;
                    }
                    tmp = this.Peek();
                }
                return tmp;
            }
        }

        /// <summary>
        /// Same precedence as CurrentPanelWithAction, but returns the view model itself.
        /// </summary>
        public IViewModelBase CurrentPanel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (this.OverlayPanelWithAction == null)
                {
                    if (this.Count <= 0)
                    {
                        return null;
                    }
                    return this.Peek().VM;
                }
                return this.OverlayPanelWithAction.VM;
            }
        }
        #endregion Properties

        #region INotifyPropertyChanged Members
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// related to PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local keeps the null check and the call on the same value
            // even if a handler is removed in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion INotifyPropertyChanged Members

        #region Events
        /// <summary>
        /// Occurs when a new panel is pushed to the stack.
        /// </summary>
        public event PanelPushedHandler PanelPushed;
        /// <summary>
        /// Occurs when a panel is popped off the stack.
        /// </summary>
        public event PanelPushedHandler PanelPopped;

        #endregion Events

        #region Methods
        /// <summary>
        /// Called to tell the panelstack that command conditions may have changed and that
        /// the bound commands (e.g. click in the navigation panel) conditions should be rechecked
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CommandConditionsChanged()
        {
            // Raises CommandManager.RequerySuggested so WPF re-evaluates CanExecute on bound
            // commands.
            CommandManager.InvalidateRequerySuggested();
        }

        /// <summary>
        /// The purpose of this method is to reduce the 
        /// View.Model project dependencies.
        /// 
        /// Pops the topmost panel from the stack and informs the panel
        /// about the pop operation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Pop()
        {
            if (this.m_dispatcher != Dispatcher.CurrentDispatcher)
            {
                // Runs Pop synchronously on the owning dispatcher and returns its result, unboxed
                // from the object that Invoke returns.
                return (bool)this.m_dispatcher.Invoke(new Func<bool>(this.Pop));
            }

            lock (s_syncRoot)
            {
                DebugHelper.GetMemUsageInfo();
                DebugHelper.GcAll(100);
                DebugHelper.GetMemUsageInfo();

                var panel = this.CurrentPanelWithAction;
                if (panel == null)
                {
                    return false;
                }

                // Passed by ref so the view model can veto the pop. An exception from OnPopPanel
                // is traced and the pop continues, unless the flag was set before the throw.
                bool refusePopPanel = false;
                try
                {
                    /* Call event handler to notify panel about popping it from panel stack.
                     * 
                     * OnPopPanel can set refusePopPanel to true to prevent panel from beeing poped.     */
                    panel.VM.OnPopPanel(ref refusePopPanel);
                }
                catch (Exception ex)
                {
                    Tracer.TraceException("Error on calling OnPopPanel:", ex);
                }

                if (refusePopPanel)
                {
                    Tracer.TraceInformation("PanelStack: {0} pop refused!!.", panel.VM.PanelName);
                    return false;
                }

                // Raised before removal, so handlers still see the popped panel as the current
                // one.
                if (this.PanelPopped != null)
                {
                    this.PanelPopped(this, panel.VM);
                }

                // An overlay is removed in preference to the stack top, and the stack is left
                // untouched. Otherwise base.Pop removes the same entry that CurrentPanelWithAction
                // returned.
                if (this.OverlayPanelWithAction == null)
                {
                    base.Pop();
                }
                else
                {
                    this.OverlayPanelWithAction = null;
                }

                Tracer.TraceInformation("PanelStack: {0} popped.", panel.VM.PanelName);

                // Order: invisible notification, pop action (skipped while the view model is
                // canceling), then Dispose when the view model is IDisposable. After this the view
                // model must not be used.
                panel.VM.OnPanelTurnedInvisible();
                panel.RunPopAction();

                if (panel.VM as IDisposable != null)
                {
                    (panel.VM as IDisposable).Dispose();
                }

                // The panel now exposed, which is the stack top or null on an empty stack, is made
                // visible with its second toolbar row hidden and its view updated.
                var curPanel = this.CurrentPanel;
                if (curPanel != null)
                {
                    curPanel.OnPanelTurnedVisible();
                    curPanel.Show2ndToolbarRow = false;
                    curPanel.UpdateView();
                }

                // CurrentPanel is announced only when the stack still holds entries after the
                // removal.
                if (this.Count != 0)
                {
                    this.RaisePropertyChanged("CurrentPanel");
                }

                return true;
            }
        }

        /// <summary>
        /// Removes all panels from panel stack.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public new void Clear()
        {
            // Declared with new, so it hides Stack.Clear only for callers that hold a PanelStack
            // reference.
            if (this.m_dispatcher != Dispatcher.CurrentDispatcher)
            {
                this.m_dispatcher.Invoke(new Action(this.Clear));
                return;
            }

            lock (s_syncRoot)
            {
                // Drops the overlay and every stack entry without pop notifications, pop actions
                // or disposal.
                this.OverlayPanelWithAction = null;
                base.Clear();

                this.RaisePropertyChanged("CurrentPanel");
            }
        }


        /// <summary>
        /// Pushes a panel into the stack.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Push(IViewModelBase viewModel, Action popAction = null)
        {
            lock (s_syncRoot)
            {
                // Checked inside the lock before any dispatcher work, so a null argument leaves
                // the stack unchanged.
                if (viewModel == null)
                {
                    throw new ArgumentNullException("viewModel");
                }

                // Invoke is synchronous; when Push is already on the owning thread the delegate
                // runs immediately.
                this.m_dispatcher.Invoke(new Action(() =>
                    {
                        IViewModelBase formerPanel = this.CurrentPanel;
                        if (formerPanel != null)
                        {
                            formerPanel.OnPanelTurnedInvisible();
                        }

                        // Read before the push, so the trace shows the view model's PanelStack
                        // names as they were.
                        var oldStack = string.Join(" / ", viewModel.PanelStack.PanelNames);
                        base.Push(new PanelPopper(viewModel, popAction));

                        if (this.PanelPushed != null)
                        {
                            this.PanelPushed(this, viewModel);
                        }

                        Tracer.TraceInformation("PanelStack: {0} pushed to {1}.", viewModel.PanelName, oldStack);

                        this.RaisePropertyChanged("CurrentPanel");

                        // These callbacks run on a task that is not awaited, so they can finish
                        // after Push returns and do not run inside the dispatcher callback. Within
                        // the task their order is fixed.
                        Task.Factory.StartNew(
                            () =>
                                {
                                    viewModel.OnPushPanel();
                                    viewModel.OnPanelTurnedVisible();
                                    viewModel.Show2ndToolbarRow = false;
                                    viewModel.UpdateView();
                                });
                    }));
            }
        }

        /// <summary>
        /// Pushes a panel into the stack and shows it modally.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PushModal(IViewModelBase viewModel)
        {
            // Example: with 2 panels, the push makes Count 3, and the loop runs until a pop brings
            // Count back to 2 or below. The overlay never changes Count.
            int oldPanelCount;
            lock (s_syncRoot)
            {
                oldPanelCount = this.Count;

                this.Push(viewModel);
            }

            DispatcherFrame frame;
            do
            {
                frame = new DispatcherFrame();
                // A Background-priority callback ends each frame, so PushFrame first processes
                // queued higher-priority dispatcher work and then returns, letting the loop
                // recheck Count.
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(obj => ((DispatcherFrame)obj).Continue = false), frame);
                Dispatcher.PushFrame(frame);
                // Sleeps briefly between frames so the loop does not spin at full speed while the
                // modal panel is open.
                Thread.Sleep(1);
            }
            while (this.Count > oldPanelCount);
        }

        #region Read only helper properties
        /// <summary>
        /// Returns an array of layer names from the top item (last) to the bottom (first).
        /// </summary>
        /// <value>The panel names.</value>
        public string[] PanelNames
        {
            // Stack.ToArray lists the top first and Reverse turns that around. Pushing A and then
            // B yields [A, B]. The overlay is not included.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var panelArr = this.ToArray();
                return panelArr.Select(c => c.VM.PanelName).Reverse().ToArray();
            }
        }


        #endregion Read only helper properties
        #endregion Methods
    }
    /// <summary>
    /// Pairs a view model with its optional pop callback and a selected-tab index; this is what the
    /// stack and the overlay store.
    /// </summary>
    internal class PanelPopper : IViewModelAction
    {
        /// <summary>
        /// IViewModelBase interface in modelbasics is to reduce the dependemcy from modelbasic project
        /// to the whole view.model project
        /// </summary>
        private readonly IViewModelBase m_viewModel;
        private readonly Action m_popAction;
        /// <summary>
        /// Starts at -1 until a caller sets it; nothing in this class reads it.
        /// </summary>
        private int m_selectedTab = -1;

        #region constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelPopper(IViewModelBase viewModel, Action popAction)
        {
            this.m_viewModel = viewModel;
            this.m_popAction = popAction;
        }
        #endregion constructors

        #region IViewModelAction Members
        public IViewModelBase VM
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_viewModel;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RunPopAction()
        {
            // The callback runs only when one was supplied, the view model is non-null and the
            // view model is not canceling.
            if (this.m_popAction != null && this.m_viewModel != null && !this.m_viewModel.IsCanceling)
            {
                this.m_popAction();
            }
        }

        public int SelectedTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_selectedTab;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_selectedTab = value;
            }
        }

        #endregion
    }

}

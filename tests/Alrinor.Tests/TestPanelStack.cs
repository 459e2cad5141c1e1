/*
 * Keeps a stack of view models plus at most one overlay panel above it, guarded by one lock, and
 * calls the panel lifecycle hooks that the view's stack would call. Pop removes the overlay first
 * if one is set, and otherwise the stack top. It asks that panel's OnPopPanel, which can veto the
 * pop. The stack changes only under the lock. The lifecycle calls, the pop action, Dispose and the
 * events all run after the lock is released. PushModal builds on Push and on Count, blocking its
 * caller until the stack shrinks back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Alrinor.Scanning.View.Model;

namespace Alrinor.Tests
{
    /// <summary>
    /// Test helper: the touch UI's panel stack without a WPF dispatcher (the view's PanelStack marshals every call to
    /// its Dispatcher). Same order of calls as the view's: OnPopPanel may refuse, the pop action runs after popping,
    /// the panel below is made visible and updated; pushing calls OnPushPanel/OnPanelTurnedVisible/UpdateView.
    /// </summary>
    public sealed class TestPanelStack : IPanelStack
    {
        /// <summary>
        /// Pairs a view model with the action to run once it has been popped; SelectedTab starts at
        /// -1 and no code in this class assigns it.
        /// </summary>
        private sealed class Entry : IViewModelAction
        {
            public Entry(IViewModelBase vm, Action popAction) { VM = vm; PopAction = popAction; SelectedTab = -1; }
            public IViewModelBase VM { get; private set; }
            public Action PopAction { get; private set; }
            public int SelectedTab { get; set; }
            public void RunPopAction() { if (PopAction != null) PopAction(); }
        }

        private readonly object sync = new object();
        private readonly Stack<Entry> stack = new Stack<Entry>();
        /// <summary>
        /// The single panel above the stack. SetOverlayPanel replaces it without calling any
        /// lifecycle hook on the panel it drops.
        /// </summary>
        private Entry overlay;

        public event PropertyChangedEventHandler PropertyChanged;
        public event PanelPushedHandler PanelPushed;

        public int Count { get { lock (sync) return stack.Count; } }
        public IViewModelBase CurrentPanel { get { lock (sync) return stack.Count == 0 ? null : stack.Peek().VM; } }
        public IViewModelAction CurrentPanelWithAction { get { lock (sync) return stack.Count == 0 ? null : stack.Peek(); } }
        public IViewModelBase OverlayPanel { get { lock (sync) return overlay == null ? null : overlay.VM; } }
        public IViewModelAction OverlayPanelWithAction { get { lock (sync) return overlay; } }
        /// <summary>
        /// A Stack enumerates from the top down, so Reverse yields bottom to top: pushing A and
        /// then B gives ["A", "B"].
        /// </summary>
        public string[] PanelNames { get { lock (sync) return stack.Select(e => e.VM.PanelName).Reverse().ToArray(); } }

        /// <summary>The panels from the bottom to the top.</summary>
        public IViewModelBase[] Panels { get { lock (sync) return stack.Select(e => e.VM).Reverse().ToArray(); } }

        public void CommandConditionsChanged() { }

        public void SetOverlayPanel(IViewModelBase viewModel, Action onPopped = null)
        {
            // Passing null clears the overlay; PropertyChanged is raised in both cases.
            lock (sync) overlay = viewModel == null ? null : new Entry(viewModel, onPopped);
            Changed("OverlayPanel");
        }

        public bool Pop()
        {
            Entry panel;
            lock (sync)
            {
                // With an overlay set, the stack top is never the one considered, so a refused
                // overlay pop blocks every pop.
                panel = overlay ?? (stack.Count == 0 ? null : stack.Peek());
                if (panel == null)
                    return false;
                bool refuse = false;
                // A refusal leaves both the overlay and the stack untouched and makes Pop return
                // false.
                panel.VM.OnPopPanel(ref refuse);
                if (refuse)
                    return false;
                if (overlay != null)
                    overlay = null;
                else
                    stack.Pop();
            }
            // These hooks run outside the lock, so other threads reading Count (as PushModal does)
            // are not held up while they run.
            panel.VM.OnPanelTurnedInvisible();
            panel.RunPopAction();
            var disposable = panel.VM as IDisposable;
            if (disposable != null)
                disposable.Dispose();
            // After an overlay pop, the stack top is unchanged but is still made visible and
            // updated again.
            var current = CurrentPanel;
            if (current != null)
            {
                current.OnPanelTurnedVisible();
                current.UpdateView();
            }
            Changed("CurrentPanel");
            return true;
        }

        public void Push(IViewModelBase viewModel, Action onPopped = null)
        {
            if (viewModel == null)
                throw new ArgumentNullException("viewModel");
            // Read before the push, so this is the panel that is being covered.
            var former = CurrentPanel;
            if (former != null)
                former.OnPanelTurnedInvisible();
            lock (sync) stack.Push(new Entry(viewModel, onPopped));
            // PanelPushed and the CurrentPanel change fire before the new panel's own OnPushPanel.
            if (PanelPushed != null)
                PanelPushed(this, viewModel);
            Changed("CurrentPanel");
            viewModel.OnPushPanel();
            viewModel.OnPanelTurnedVisible();
            viewModel.UpdateView();
        }

        /// <summary>Pushes and waits until the panel is popped again (by its own timer or by another thread), at most a minute.</summary>
        public void PushModal(IViewModelBase viewModel)
        {
            // Returns once Count is back to its level before the push, whichever panel's pop
            // brought it there. It polls every 20 ms, so this thread must not be the one that
            // pops.
            int count = Count;
            Push(viewModel);
            var watch = System.Diagnostics.Stopwatch.StartNew();
            while (Count > count)
            {
                if (watch.Elapsed.TotalSeconds > 60)
                    throw new TimeoutException("modal panel " + viewModel.PanelName + " not popped");
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Drops every panel without OnPanelTurnedInvisible, pop actions or Dispose.
        /// </summary>
        public void Clear()
        {
            lock (sync)
            {
                overlay = null;
                stack.Clear();
            }
            Changed("CurrentPanel");
        }

        private void Changed(string name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
    }
}

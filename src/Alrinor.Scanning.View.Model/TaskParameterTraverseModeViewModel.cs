/*
 * Runs the traverse steps for a scan task: moving the traverse to the next setup, closing it,
 * aborting it, defining a foresight target, and quitting to the main menu. Each command checks its
 * matching OnCan… guard, changes CurrentTraverse, saves it through ScanStore.Update, records the
 * step in LastAction and, when the step ends this panel, pops it from PanelStack. Leaving the
 * panel by popping it also acts on the traverse. If the traverse can still be aborted, the user
 * must confirm in a message box. Otherwise a pending move or a required close is done before the
 * base class handles the pop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model {
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class TaskParameterTraverseModeViewModel : TaskParameterVM {
        #region constructor

        public TaskParameterTraverseModeViewModel(IViewContext context, ScanParameter scanParameter)
            : base(context, scanParameter)
        {
            LastAction = TraverseAction.None;
        }

        #endregion
        #region members

        /// <summary>
        /// Starts as None and is set to the last step that finished this panel: Move, Close or
        /// Abort.
        /// </summary>
        public TraverseAction LastAction { get; private set; }

        #endregion

        #region property/command

        public bool CanAbort { get { return CurrentTraverse.CanAbort(); } }

        public bool OnCanMoveTraverse() {
            return IsInTraverse && CurrentTraverse.CanMove();
        }

        public void OnMoveTraverse() {
            if(!OnCanMoveTraverse()) return;
            MoveTraverse();
            LastAction = TraverseAction.Move;
            // remove from panelstack
            PanelStack.Pop();
        }

        public bool OnCanCloseTraverse() {
            return IsInTraverse && CurrentTraverse.CanClose();
        }

        public void OnCloseTraverse() {
            if(!OnCanCloseTraverse()) return;
            CloseTraverse();
            LastAction = TraverseAction.Close;
            // remove from panelstack
            PanelStack.Pop();
        }

        public bool CanDefForesight { get { return OnCanDefineForesight(); } }

        public bool OnCanDefineForesight() {
            // A foresight can be defined only while the current setup has no foresight result,
            // shown by a Guid.Empty id.
            return CurrentTraverse.GetCurrentSetup().ForesightResultId.Equals(Guid.Empty);
        }

        public void OnDefineForesight() {
            if(!OnCanDefineForesight()) return;
            // Projects are sorted by name before they are handed to the foresight definition
            // panel.
            var projects = Environment.ScanStore.GetProjects()
                                      .OrderBy(e => e.Name).ToList();

            var fdVM = new ForesightDefinitionVM(Context, projects);

            // The callback captures fdVM so that, when the panel closes, it can read whether the
            // user chose to move the traverse.
            PanelStack.Push(fdVM, () => OnForesightDefinitionClosed(fdVM.MoveTraverse));
        }

        private void OnForesightDefinitionClosed(bool moveTraverse) {
            // A move chosen in the foresight dialog finishes this panel as well, so it is popped
            // right after the move is saved.
            if (moveTraverse) {
                MoveTraverse();
                LastAction = TraverseAction.Move;
                // remove from panelstack
                PanelStack.Pop();
                return;
            }
            // Without a move, the guards may have changed because a foresight may now exist, so
            // bindings are told to re-read them.
            OnPropertyChanged("CanDefForesight");
            OnPropertyChanged("OnCanMoveTraverse");
            OnPropertyChanged("CanAbort");
        }

        public bool OnCanAbortTraverse() {
            return CurrentTraverse.CanAbort();
        }

        public void OnAbortTraverse() {
            if (!OnCanAbortTraverse()) return;
            AbortTraverse();
            LastAction = TraverseAction.Abort;
            PanelStack.Pop(); // the AnalysePanel List
        }

        public bool OnCanQuit() {
            return true;
        }

        public void OnQuit() {
            // QuitButton is set before leaving, so that if the abort prompt appears, confirming it
            // goes to the main menu rather than popping one panel.
            QuitButton = true;
            BackToMainMenu();
        }

        #endregion
        #region Base Override

        public override void OnPopPanel(ref bool refusePopping) {
            if (CurrentTraverse.CanAbort()) {
                Action abrt = OnPopTraverseModeYes;
                // Abort only runs if the user answers yes; refusePopping keeps this panel open
                // until then.
                MessageBoxYesNo("No Foresight Target acquired.", "Do you want to abort the traverse?",
                                abrt,
                                null);
                refusePopping = true;
            }
            else if(CurrentTraverse.CanMove())
                MoveTraverse();
            else if(CurrentTraverse.MustClose())
                CloseTraverse();
            // The base class is called in every branch, so with refusePopping set it still sees
            // the refusal.
            base.OnPopPanel(ref refusePopping);
        }

        private void OnPopTraverseModeYes() {
            AbortTraverse();
            if (QuitButton)
                BackToMainMenu();
            else  
                PanelStack.Pop();      // Leave also the AnalysePanel automatically
        }
        protected override void OnRunScanFinished(DoScanWork dcw) {
            base.OnRunScanFinished(dcw);
            // A scan that moved the traverse ends this panel in the same way as an explicit move.
            if (dcw.TraverseMoved)
            {
                LastAction = TraverseAction.Move;
                PanelStack.Pop(); // remove from panelstack
            }
        }



        #endregion

        #region Helpers

        private void CloseTraverse() {
            var calculator = FrontendTraverseCalculator.GetInstance(Environment.ScanStore, CurrentTraverse);
            // Traverse results are calculated before Close, while the traverse is still open, and
            // the closed state is saved afterwards.
            calculator.CalculateTraverseResults();
            CurrentTraverse.Close();
            ScanStore.Update(CurrentTraverse);
        }

        private void MoveTraverse() {
            CurrentTraverse.Move();
            ScanStore.Update(CurrentTraverse);
        }
        private void AbortTraverse() {
            CurrentTraverse.Abort();
            ScanStore.Update(CurrentTraverse);
        }

        #endregion
    }
}

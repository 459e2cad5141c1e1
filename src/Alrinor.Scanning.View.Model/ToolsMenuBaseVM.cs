/*
 * Tools menu, which lists the plugins registered under the "Tools" contract and adds fixed
 * commands: warm-up, quit, transfer and license submenus, touch calibration, partition format and
 * check & adjust. Actions that change things are started through a confirmation dialog, and the
 * action itself is passed to the dialog as a callback. Format is a chain of dialogs. Quick format
 * runs at once. Full format goes through an extra lookup-table warning if internal memory holds
 * lookup tables, then a power warning, then the format call. Both paths end in
 * FullFormatCompensation, which closes the trace block and reloads the current project.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class ToolsMenuBaseVM : PluginMenuViewModel
    {
        #region Ctor

        [DebuggerStepThrough]
        public ToolsMenuBaseVM(IViewContext context): base(context, "Tools")
        {
        }

        #endregion

        

        #region Warm up
        [DebuggerStepThrough]
        public bool OnCanWarmUp()
        {
            return true;
        }

        [DebuggerStepThrough]
        public void OnWarmUp()
        {
            // DoWarmUp is passed as the callback of the yes/no confirmation.
            MessageBoxYesNo("Confirmation", "Do you want to start the WarmUp procedure?", DoWarmUp);
        }

        #endregion

        #region Quit

        [DebuggerStepThrough]
        public void OnQuit()
        {
            BackToMainMenu();
        }

        #endregion

        #region Transfers

        [DebuggerStepThrough]
        public void OnTransferMenu()
        {
            PanelStack.Push(new TransferMenuVM(Context));
        }

        [DebuggerStepThrough]
        public bool OnCanExecuteTransferMenu()
        {
            return true;
        }

        [DebuggerStepThrough]
        public void OnLicenseMenu()
        {
            PanelStack.Push(new TransferLicenseMenuVM(Context));
        }

        [DebuggerStepThrough]
        public bool OnCanExecuteLicenseMenu()
        {
            return true;
        }

        #endregion

        #region Calibrate Touch

        [DebuggerStepThrough]
        public void OnCalibrateTouch()
        {
            MessageBoxYesNo("Confirmation", "Are you sure you want to calibrate the touch screen?", CalibrateTouch);
        }

        [DebuggerStepThrough]
        public bool OnCanClibrateTouch()
        {
            // Calibration is only offered when running on the scanner.
            return Environment.RunsOnScanner;
        }

        #endregion

        #region Format

        [DebuggerStepThrough]
        public void OnFormat()
        {
            Action formatAction;
            // If internal memory holds any lookup table files, the full-format path first shows a
            // warning that they will be lost.
            if (Environment.GetLookupTableFileInfos(StorageLocation.InternalMemory).Any())
            {
                formatAction = FormatWithLUTBackupQuestion;
            }
            else
            {
                formatAction = FormatWithExecute;
            }
            // The dialog gets OnQuickFormat as its quick action and formatAction as its
            // full-format action, matching the F1 and F2 keys in its text.
            FormatMessageBoxViewModel.Show(
"The data partition will be formatted and all projects will be lost.\n\nF1 - for a quick format.\nF2 - for a full format of the data partition.\nF6 - to abort the format function.", null, Context, MessageBoxImage.Confirmation, OnQuickFormat, formatAction);
        }

        [DebuggerStepThrough]
        private void FormatWithLUTBackupQuestion()
        {
            // The only action passed is FormatWithExecute, which leads on to the power warning and
            // then the full format.
            BackupLUTsMessageBoxViewModel.Show(
"The lookup tables for the generation of the LWPOs will be lost!\n\nF1 - to proceed with full format\nF6 - to abort the format function", null, Context, MessageBoxImage.Confirmation, FormatWithExecute);
        }

        [DebuggerStepThrough]
        private void FormatWithTransferLUTs()
        {
            PanelStack.Push(new TransferSystemFilesVM(Context), FormatWithLUTBackupQuestion);
        }

        [DebuggerStepThrough]
        private void FormatWithExecute()
        {
            MessageBoxYesNo("Confirmation", "This operation can take around 50 min. Please ensure sufficient battery power or provide AC power supply for data partition format. Do not interrupt power supply during format. Do you want to start the formatting now?", OnFullFormat);
        }

        [DebuggerStepThrough]
        private void OnFullFormat()
        {
            // Guid.Empty means no format operation was started, so the panel is popped and no wait
            // view is shown.
            var id = ScanStore.FullFormat(StorageLocation.InternalMemory);
            
            if(id == Guid.Empty)
            {
                PanelStack.Pop();
                return;
            }

            TraceBlock.Start(" Full Format ");
            var vm = new WaitForFormatViewModel(Context, id);            
            // FullFormatCompensation is passed along with the wait view and closes the trace block
            // started just above.
            PanelStack.Push(vm, FullFormatCompensation);
        }

        [DebuggerStepThrough]
        private void FullFormatCompensation()
        {
            // Shared end of both format paths: it closes the trace block opened by Start, clears
            // CurrentProject and has the context load or create a project again, since formatting
            // deletes all projects.
            TraceBlock.End();
            CurrentProject = null;
            Context.LoadOrCreateCurrentProject();
        }

        [DebuggerStepThrough]
        private void OnQuickFormat()
        {
            TraceBlock.Start(" Quick Format ");
            ScanStore.Format(StorageLocation.InternalMemory);
            // Quick format runs synchronously on this call, so the compensation follows it at
            // once.
            FullFormatCompensation();
        }
        #endregion


        [DebuggerStepThrough]
        private void CalibrateTouch()
        {
            this.ScanControl.CalibrateTouch();
        }

        [DebuggerStepThrough]
        private void DoWarmUp()
        {
            var doWarmUpWork = new DoWarmUpWork(this);
            doWarmUpWork.RunWarmUp();
        }

        [DebuggerStepThrough]
        public void OnWarmUpCancelled()
        {
            // The retry prompt uses translated strings and calls DoWarmUp again if confirmed.
            MessageBoxYesNo(StringTable.Translate("Confirmation"), StringTable.Translate("RetryWarmUp@ToolsMenu"), DoWarmUp);
        }

        [DebuggerStepThrough]
        public bool OnCanCheckAndAdjustMenu()
        {
            return true;
        }

        [DebuggerStepThrough]
        public void OnCheckAndAdjustMenu()
        {
            // Either the check-and-adjust feature or tilt-compensator support is enough to open
            // the menu; otherwise an information message is shown and nothing is pushed.
            if (!(Features.IsCheckAndAdjustSupported || Environment.FeatureTable.IsCheckTiltCompensatorSupported))
            {
                MessageBoxOk("Check & Adjust", 
                    "Option not activated. Please contact your local GARROLOR dealer in order to buy a license.", 
                    MessageBoxImage.Information, null);
                return;
            }

            PanelStack.Push(new CheckAndAdjustMenuVM(Context));
        }
    }
}

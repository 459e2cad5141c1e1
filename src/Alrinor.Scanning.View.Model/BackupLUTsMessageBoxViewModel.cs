/*
 * Message box view model that asks whether formatting should proceed. Show builds it through
 * Create, which translates the title, message and icon caption, then pushes it with a close
 * callback. The two button handlers record Result and pop the panel, and the callback runs the
 * caller's action only when Result is ProceedFormatting.
 */
using System;
using System.Windows;

namespace Alrinor.Scanning.View.Model
{
	public class BackupLUTsMessageBoxViewModel : MessageBoxBase
    {
        #region Properties
		public BackupLUTsMessageBoxResult Result { get; private set; }
        #endregion

        #region Constructors
        public BackupLUTsMessageBoxViewModel(IViewContext context)
            : base(context)
        {
            Result = BackupLUTsMessageBoxResult.Cancel;
        }

        #endregion

        #region Function
        /// <summary>
        /// Shows the custom message-box. Push a Messagebox onto the stack after all the nessesary setup has been done.
        /// </summary>
        public static void Show(string invariantTitle, string invariantMessage, IViewContext context, MessageBoxImage image, Action onProceedFormatting = null, params object[] args)
        {
            // Create Messagebox.
            BackupLUTsMessageBoxViewModel messageBoxVM = Create(invariantTitle, invariantMessage, context, image, args);

            // The lambda captures messageBoxVM and reads Result only when it runs, so it sees
            // whichever handler set Result. A null onProceedFormatting turns proceeding into a
            // plain close.
            Action onClosed = () => { if (messageBoxVM.Result == BackupLUTsMessageBoxResult.ProceedFormatting) { if (onProceedFormatting != null) onProceedFormatting(); } };

			context.Environment.PanelStack.Push(messageBoxVM, onClosed);
        }

        public static BackupLUTsMessageBoxViewModel Create(string invariantTitle, string invariantMessage, IViewContext context, MessageBoxImage image, params object[] args)
        {
            var messageBoxVM = new BackupLUTsMessageBoxViewModel(context) {
                Title = StringTable.Translate(invariantTitle) ?? "",
                Message = String.Format(StringTable.Translate(invariantMessage) ?? "", args),
                MessageBoxImage = image,
                MessageBoxTitle = StringTable.Translate(image.ToString()) ?? "",
                ToolBarNr = 0,
            };

            Tracer.TraceInformation("MesageBox: {0}, {1}", invariantTitle, invariantMessage);
            return messageBoxVM;
        }

		public enum BackupLUTsMessageBoxResult
		{
			ProceedFormatting,
			Cancel
		}

		public void OnProceedFormatting(String action)
		{
			Result = BackupLUTsMessageBoxResult.ProceedFormatting;
			// Result is set before Pop so that the close callback pushed in Show already sees the
			// choice.
			PanelStack.Pop();
		}
	
		public void OnCancel()
		{
			Result = BackupLUTsMessageBoxResult.Cancel;
			PanelStack.Pop();
		}
        #endregion
    }
}

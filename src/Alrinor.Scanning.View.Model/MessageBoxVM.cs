namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Windows;

    /// <summary>
    /// The ViewModel on which the dialog is shown
    /// </summary>
    public class MessageBoxVM : MessageBoxBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxVM"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MessageBoxVM(IViewContext context)
            : base(context)
        {
        }

        /// <summary>
        /// Gets or sets the type of the message box.
        /// </summary>
        /// <value>The type of the message box.</value>
        public MessageBoxType MessageBoxType { get; set; }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public MessageBoxResult Result { get; private set; }

        /// <summary>
        /// Signals that the user pressed the yes button in the message box.
        /// </summary>
        public void OnYes()
        {
            this.Result = MessageBoxResult.Yes;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Signals that the user pressed the no button in the message box.
        /// </summary>
        public void OnNo()
        {
            this.Result = MessageBoxResult.No;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Signals that the user pressed the ok button in the message box.
        /// </summary>
        public void OnOk()
        {
            this.Result = MessageBoxResult.Ok;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Signals that the user pressed the Cancel button in the message box.
        /// </summary>
        public void OnCancel()
        {
            this.Result = MessageBoxResult.Cancel;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Shows the messagebox with yes and no button.
        /// </summary>
        /// <param name="invariantTitle">The invariant title.</param>
        /// <param name="invariantMessage">The invariant message.</param>
        /// <param name="context">The context.</param>
        /// <param name="panelStack">The panel stack.</param>
        /// <param name="content">The content.</param>
        /// <param name="image">The image.</param>
        /// <param name="onYes">The on yes.</param>
        /// <param name="onNo">The on no.</param>
        public static void ShowYesNo(
            string invariantTitle,
            string invariantMessage,
            IViewContext context,
            IPanelStack panelStack,
            object content,
            MessageBoxImage image,
            Action onYes,
            Action onNo = null)
        {
            var messageBoxViewModel = new MessageBoxVM(context)
                                      {
                                          Title = StringTable.Translate(invariantTitle) ?? string.Empty,
                                          Message = StringTable.Translate(invariantMessage) ?? string.Empty,
                                          Content = content,
                                          MessageBoxType = Model.MessageBoxType.YesNo,
                                          MessageBoxImage = image,
                                          MessageBoxTitle =
                                              StringTable.Translate(image.ToString()) ?? string.Empty,
                                          ToolBarNr = 1
                                      };

            Action onAction = () =>
            {
                if (messageBoxViewModel.Result == MessageBoxResult.Yes && onYes != null)
                {
                    onYes();
                }

                if (messageBoxViewModel.Result == MessageBoxResult.No && onNo != null)
                {
                    onNo();
                }
            };
            panelStack.Push(messageBoxViewModel, onAction);

            Tracer.TraceInformation("MessageBox: {0}, {1}, {2}", invariantTitle, invariantMessage, content);
        }

        /// <summary>
        /// Shows the messagebox with ok button only.
        /// </summary>
        /// <param name="invariantTitle">The invariant title.</param>
        /// <param name="invariantMessage">The invariant message.</param>
        /// <param name="context">The context.</param>
        /// <param name="panelStack">The panel stack.</param>
        /// <param name="content">The content.</param>
        /// <param name="image">The image.</param>
        /// <param name="onOk">The on ok.</param>
        /// <param name="args">The args.</param>
        public static void ShowOk(
            string invariantTitle,
            string invariantMessage,
            IViewContext context,
            IPanelStack panelStack,
            object content,
            MessageBoxImage image,
            Action onOk = null,
            params object[] args)
        {
            var messageBoxViewModel = CreateOk(invariantTitle, invariantMessage, context, content, image, args);

            Action onAction = () =>
            {
                if (onOk != null)
                {
                        onOk();
                }
            };
            panelStack.Push(messageBoxViewModel, onAction);
        }

        /// <summary>
        /// Creates an Ok message box vm.
        /// </summary>
        /// <param name="invariantTitle">The invariant title.</param>
        /// <param name="invariantMessage">The invariant message.</param>
        /// <param name="context">The context.</param>
        /// <param name="content">The content.</param>
        /// <param name="image">The image.</param>
        /// <param name="args">The args.</param>
        /// <returns>creates a new messageboxvm this message box has a "Ok" button</returns>
        public static MessageBoxVM CreateOk(
            string invariantTitle, 
            string invariantMessage, 
            IViewContext context, 
            object content, 
            MessageBoxImage image, 
            params object[] args)
        {
            var messageBoxViewModel = new MessageBoxVM(context)
                                      {
                                          Title = StringTable.Translate(invariantTitle) ?? string.Empty,
                                          Message =
                                              string.Format(
                                                  StringTable.Translate(invariantMessage) ?? string.Empty, args),
                                          Content = content,
                                          MessageBoxType = Model.MessageBoxType.Ok,
                                          MessageBoxImage = image,
                                          MessageBoxTitle =
                                              StringTable.Translate(image.ToString()) ?? string.Empty,
                                          ToolBarNr = 0
                                      };

            Tracer.TraceInformation("MesageBox: {0}, {1}, {2}", invariantTitle, invariantMessage, content);
            return messageBoxViewModel;
        }

        /// <summary>Shows a message box with yes and no buttons and no extra content.</summary>
        public static void ShowYesNo(string invariantTitle, string invariantMessage, IViewContext context, IPanelStack panelStack,
            MessageBoxImage type, Action yesAction, Action noAction = null)
        {
            ShowYesNo(invariantTitle, invariantMessage, context, panelStack, null, type, yesAction, noAction);
        }

        /// <summary>Shows a message box with an ok button and no extra content.</summary>
        public static void ShowOk(string invariantTitle, string invariantMessage, IViewContext context, IPanelStack panelStack,
            MessageBoxImage type, Action action = null)
        {
            ShowOk(invariantTitle, invariantMessage, context, panelStack, null, type, action);
        }

        /// <summary>Creates a message box with an ok button and no extra content.</summary>
        public static MessageBoxVM CreateOk(string invariantTitle, string invariantMessage, IViewContext context, MessageBoxImage type = MessageBoxImage.Information)
        {
            return CreateOk(invariantTitle, invariantMessage, context, null, type);
        }
    }
}

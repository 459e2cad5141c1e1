namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Windows;

    /// <summary>
    /// The ViewModel on which the dialog is shown
    /// </summary>
    public class FormatMessageBoxViewModel : MessageBoxBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FormatMessageBoxViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public FormatMessageBoxViewModel(IViewContext context) : base(context)
        {
            this.Result = FormatMessageBoxResult.Cancel;
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public FormatMessageBoxResult Result { get; private set; }

        /// <summary>
        /// Determines whether this instance [can format] the specified format mode.
        /// </summary>
        /// <param name="formatMode">The format mode.</param>
        /// <returns><see langword="true"/> if this instance [can format] the specified format mode; otherwise, <see langword="false"/>.</returns>
        public bool OnCanFormat(string formatMode)
        {
            if (formatMode == "Quick")
            {
                return true;
            }

            if (this.Context.Environment.SystemInfo.SerialNr.Length < 2)
            {
                return false;
            }

            return !this.Context.Environment.StoreOnRemoteComputer;
        }

        /// <summary>
        /// Called when [format].
        /// </summary>
        /// <param name="formatMode">The format mode.</param>
        public void OnFormat(string formatMode)
        {
            if (!this.OnCanFormat(formatMode))
            {
                return;
            }

            this.Result = formatMode == "Quick" ? FormatMessageBoxResult.Quick : FormatMessageBoxResult.Full;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Called when [cancel].
        /// </summary>
        public void OnCancel()
        {
            this.Result = FormatMessageBoxResult.Cancel;
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Shows the format message box.
        /// </summary>
        /// <param name="invariantTitle">The invariant title.</param>
        /// <param name="invariantMessage">The invariant message.</param>
        /// <param name="context">The context.</param>
        /// <param name="image">The image.</param>
        /// <param name="onQuick">The on quick.</param>
        /// <param name="onFull">The on full.</param>
        /// <param name="args">The args.</param>
        public static void Show(
            string invariantTitle, 
            string invariantMessage, 
            IViewContext context, 
            MessageBoxImage image, 
            Action onQuick = null, 
            Action onFull = null, 
            params object[] args)
        {
            FormatMessageBoxViewModel messageBoxViewModel = 
                Create(invariantTitle, invariantMessage, context, image, args);
            Action onAction = () =>
            {
                if (messageBoxViewModel.Result == FormatMessageBoxResult.Quick && onQuick != null)
                {
                    onQuick();
                }

                if (messageBoxViewModel.Result == FormatMessageBoxResult.Full && onFull != null)
                {
                    onFull();
                }
            };
            context.Environment.PanelStack.Push(messageBoxViewModel, onAction);
        }

        /// <summary>
        /// Creates the specified invariant title.
        /// </summary>
        /// <param name="invariantTitle">The invariant title.</param>
        /// <param name="invariantMessage">The invariant message.</param>
        /// <param name="context">The context.</param>
        /// <param name="image">The image.</param>
        /// <param name="args">The args.</param>
        /// <returns>The FormatMessageBoxViewModel.</returns>
        public static FormatMessageBoxViewModel Create(
            string invariantTitle, 
            string invariantMessage, 
            IViewContext context, 
            MessageBoxImage image, 
            params object[] args)
        {
            var messageBoxViewModel = new FormatMessageBoxViewModel(context)
                                      {
                                          Title = StringTable.Translate(invariantTitle) ?? string.Empty,
                                          Message =
                                              string.Format(
                                                  StringTable.Translate(invariantMessage) ?? string.Empty, args),
                                          MessageBoxImage = image,
                                          MessageBoxTitle =
                                              StringTable.Translate(image.ToString()) ?? string.Empty,
                                          ToolBarNr = 0
                                      };

            Tracer.TraceInformation("MesageBox: {0}, {1}", invariantTitle, invariantMessage);
            return messageBoxViewModel;
        }
    }
}

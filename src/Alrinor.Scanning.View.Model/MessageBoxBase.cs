namespace Alrinor.Scanning.View.Model
{
    using System.Windows;

    /// <summary>
    /// Base implementation for messageboxes. This implementation contains all a messagebox needs, except of result.
    /// </summary>
    public abstract class MessageBoxBase : ViewModelBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageBoxBase"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        protected MessageBoxBase(IViewContext context) : base(context)
        {
        }

        /// <summary>
        /// Gets or sets the message box title.
        /// </summary>
        /// <value>The message box title.</value>
        public string MessageBoxTitle { get; set; }

        /// <summary>
        /// Gets or sets the message box image.
        /// </summary>
        /// <value>The message box image.</value>
        public MessageBoxImage MessageBoxImage { get; set; }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }

        /// <summary>
        /// Gets or sets the content.
        /// </summary>
        /// <value>The content.</value>
        public object Content { get; set; }
    }
}

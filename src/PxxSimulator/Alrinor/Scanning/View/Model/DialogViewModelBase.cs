namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.ComponentModel;
    using Alrinor.Scanning.View.Main;
    using Alrinor.Scanning.View.WindowService;

    /// <summary>
    /// Base of the view models that a dialog of <see cref="DialogService"/> shows: OK closes the dialog
    /// when the view model allows it.
    /// </summary>
    public abstract class DialogViewModelBase : INotifyPropertyChanged, IWindowHostView
    {
        private bool _canClose = true;

        /// <summary>
        /// Gets or sets a value indicating whether the dialog may close.
        /// </summary>
        public bool CanClose
        {
            get { return _canClose; }
            set
            {
                if (_canClose == value)
                    return;
                _canClose = value;
                OnPropertyChanged("CanClose");
            }
        }

        public event EventHandler<RequestCloseEventArgs> RequestClose;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when the dialog is approved: asks its window to close.
        /// </summary>
        public virtual void OnOk()
        {
            var handler = RequestClose;
            if (CanClose && handler != null)
                handler(this, new RequestCloseEventArgs(true));
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace Alrinor.Scanning.View.Model
{
    public class ConnectDeviceVM : ViewModelBase
    {
        private bool _popMe;
        private string _address;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectDeviceVM" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public ConnectDeviceVM(IViewContext context) : base(context)
        {
        }

        /// <summary>
        /// Gets the text.
        /// </summary>
        public string Text
        {
            get
            {
                if (Environment.RunsOnScanner)
                    return "";
                return string.Format(StringTable.Translate("Connecting to device {0}..."), Address);
            }
        }

        /// <summary>
        /// Gets the address.
        /// </summary>
        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Does the pop if, sometimes we are faster, so we call pop as soon as it's visible 
        /// </summary>
        public void DoPopIf()
        {
            if (PanelStack.CurrentPanel == this)
                PanelStack.Pop();
            else
                _popMe = true;
        }

        /// <summary>
        /// Called when [panel turned visible].
        /// </summary>
        public override void OnPanelTurnedVisible()
        {
            base.OnPanelTurnedVisible();
            if (_popMe)
                PanelStack.Pop();
        }
    }
}

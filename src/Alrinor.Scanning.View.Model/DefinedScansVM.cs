namespace Alrinor.Scanning.View.Model
{
    using System.Collections.ObjectModel;
    using System.Linq;

    /// <summary>
    /// The defined scans view model
    /// </summary>
    public class DefinedScansVM : ViewModelBase
    {
        /// <summary>
        /// The scans
        /// </summary>
        private readonly ObservableCollection<DefinedScan> scans;

        /// <summary>
        /// The selected scan
        /// </summary>
        private DefinedScanItemVm selectedScan;

        /// <summary>
        /// The r info canvis
        /// </summary>
        private bool rInfoCanvis;

        /// <summary>
        /// The defined scans
        /// </summary>
        private ObservableCollection<DefinedScanItemVm> definedScans;

        /// <summary>
        /// Initializes a new instance of the <see cref="DefinedScansVM" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="definedScans">The defined scans.</param>
        public DefinedScansVM(IViewContext context, ObservableCollection<DefinedScan> definedScans)
            : base(context)
        {
            this.scans = definedScans;
            this.DefinedScans = new ObservableCollection<DefinedScanItemVm>(
                definedScans.Select(e => new DefinedScanItemVm(Context, e)));
            this.SelectedScan = this.DefinedScans.FirstOrDefault();
            this.CanShowRInfo = true;

            if (this.SelectedScan != null && this.SelectedScan.ResolutionInfo.Equals(string.Empty))
            {
                this.CanShowRInfo = false;
            }

            var i = 1;
            foreach (var scan in definedScans)
            {
                scan.Number = i++;
            }
        }

        /// <summary>
        /// Gets the defined scans.
        /// </summary>
        /// <value>The defined scans.</value>
        public ObservableCollection<DefinedScanItemVm> DefinedScans
        {
            get
            {
                return this.definedScans;
            }

            private set
            {
                this.definedScans = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected scan.
        /// </summary>
        /// <value>The selected scan.</value>
        public DefinedScanItemVm SelectedScan
        {
            get
            {
                return this.selectedScan;
            }

            set
            {
                if (this.selectedScan == value)
                {
                    return;
                }

                this.selectedScan = value;
                this.OnPropertyChanged("SelectedScan");
                this.OnPropertyChanged("RangeModeIndex");
            }
        }

        /// <summary>
        /// Gets the index of the range mode.
        /// </summary>
        /// <value>The index of the range mode.</value>
        public override int RangeModeIndex
        {
            get
            {
                if (this.selectedScan != null)
                {
                    return (int)this.selectedScan.DefinedScan.ScanSettings.RangeScanMode;
                }

                return base.RangeModeIndex;
            }
        }

        /// <summary>
        /// Called when [delete].
        /// </summary>
        public void OnDelete()
        {
            if (!this.OnCanDelete())
            {
                return;
            }

            var scan = this.SelectedScan;
            var idx = this.DefinedScans.IndexOf(scan);
            if (idx == -1)
            {
                return;
            }

            this.DefinedScans.Remove(scan);

            if (this.DefinedScans.Count() > idx)
            {
                this.SelectedScan = this.DefinedScans[idx];
            }
            else
            {
                this.SelectedScan = this.DefinedScans.LastOrDefault();
            }

            idx = 1;
            foreach (var definedScan in this.DefinedScans)
            {
                definedScan.Number = idx++;
            }
        }

        /// <summary>
        /// Determines whether this instance can execute the specified on delete.
        /// </summary>
        /// <returns>A value indicating whether this instance can execute the specified on delete</returns>
        public bool OnCanDelete()
        {
            return this.SelectedScan != null;
        }

        /// <summary>
        /// Called when [cont].
        /// </summary>
        public void OnCont()
        {
            this.scans.Clear();
            foreach (var item in this.DefinedScans)
            {
                this.scans.Add(item.DefinedScan);
            }

            this.PanelStack.Pop();
        }

        /// <summary>
        /// Determines whether this instance can execute the specified on cont.
        /// </summary>
        /// <returns>A value indicating whether this instance can execute the specified on cont</returns>
        public bool OnCanCont()
        {
            return true;
        }

        /// <summary>
        /// Gets or sets the r info canvis.
        /// </summary>
        /// <value>The r info canvis.</value>
        public bool CanShowRInfo
        {
            get
            {
                return this.rInfoCanvis;
            }

            set
            {
                if (this.rInfoCanvis == value)
                {
                    return;
                }

                this.rInfoCanvis = value;
                this.OnPropertyChanged("CanShowRInfo");
            }
        }
    }
}

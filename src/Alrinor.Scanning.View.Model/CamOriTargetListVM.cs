using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Model of the 'Join existing Orientation' page.
    /// </summary>
    public class CamOriTargetListVM : ViewModelBase
    {
        #region DefinedTargetScans

        /// <summary>
        /// Gets the defined target scans.
        /// </summary>
        /// <value>The defined target scans.</value>
        public ObservableCollection<TargetScanEx> DefinedTargetScans { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #endregion DefinedTargetScans

        #region SelectedTargetScan

        private TargetScanEx _selectedTargetScan;

        /// <summary>
        /// Gets the selected target scan.
        /// </summary>
        /// <value>The selected target scan.</value>
        public TargetScanEx SelectedTargetScan
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _selectedTargetScan;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (_selectedTargetScan == value)
                    return;

                _selectedTargetScan = value;
                OnPropertyChanged("SelectedTargetScan");
            }
        }

        #endregion

        #region CAmOriTabPanelText

        /// <summary>
        /// Gets the CamOri tab panel text.
        /// </summary>
        /// <value>The text displayed in the CamOri panel.</value>
        public virtual string PanelInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Target Definition"; }
        }

        #endregion

        #region CommandScanButtonText

        /// <summary>
        /// Gets the text on the measure button of the page.
        /// </summary>
        /// <value>A string which is displayed on the button.</value>
        public virtual string CommandScanButtonText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return "Meas"; }
        }

        #endregion

        #region C'tor

        /// <summary>
        /// Initializes a new instance of the <see cref="CamOriTargetListVM"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="definedTargetScans">The target list.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CamOriTargetListVM(IViewContext context, ObservableCollection<TargetScanEx> definedTargetScans)
            : base(context)
        {
            DefinedTargetScans = definedTargetScans;
            SelectedTargetScan = DefinedTargetScans.FirstOrDefault();
        }

        #endregion C'tor

        #region OnDelete

        /// <summary>
        /// Called when [can delete entry].
        /// </summary>
        /// <returns><c>true</c> if a target scan is selected; otherwise, <c>false</c>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool OnCanDelete()
        {
            return SelectedTargetScan != null;
        }

        /// <summary>
        /// Deletes the entry.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void OnDelete()
        {
            if (!OnCanDelete())
                return;

            // Call 'OnDeleteConfirmed', if user confirms.
            MessageBoxYesNo(
                "Confirmation",
                "Do you really want to delete the target {0}?",
                () => OnDeleteConfirmed(),
                null, SelectedTargetScan.Name);
        }

        /// <summary>
        /// Called when [delete confirmed].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDeleteConfirmed()
        {
            // Search for existing target with the same id.
            var foundTargetScan = DefinedTargetScans.FirstOrDefault(e => e.Value.Id == SelectedTargetScan.Value.Id);

            // Remove target and clear selection.
            DefinedTargetScans.Remove(DefinedTargetScans.FirstOrDefault(e => e.Value.Id == SelectedTargetScan.Value.Id));
            SelectedTargetScan = null;
        }

        #endregion OnDelete
    }
}

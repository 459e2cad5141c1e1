/*
 * Edits detail-scan settings on a copy of the given scan parameter and writes them back through
 * SaveConfig when the user continues or opens the general settings. A ScanSettingsTransformation
 * drives the resolution choices. It is built from the copy, the quality calculations for the
 * scanner type and the configured distance unit. It is rebuilt in the constructor and after each
 * configuration save. The chosen range mode is cached in its own field. Changing it recalculates
 * the transformation and notifies the rate text, mode index and combo box visibility.
 */
using System;
using Alrinor.Scanning.Measurement;


namespace Alrinor.Scanning.View.Model.Scan.TaskParameters
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    public class DetailScanParametersVM : ImageParametersVM, IChangeSettingsVM
    {
        protected IQualityCalulations QualityCalculations;
        private RangeScanMode _detailRangeScanMode;
        public ScanSettingsTransformation DetailSettingsTransformation { get; private set; }

        public bool ParametersSaved { get; set; }

        /// <summary>
        /// The clone keeps edits off the caller's object until SaveConfig stores them.
        /// </summary>
        public DetailScanParametersVM(IViewContext context, ScanParameter scanParameter)
            : base(context, scanParameter.CloneT())
        {
            StatusText = "";
            QualityCalculations = QualityCalulationsFactory.Create(Environment.ScannerType);
            // The field is set directly rather than through DetailRangeScanMode because that
            // setter uses DetailSettingsTransformation, which only exists after the next line
            // runs.
            _detailRangeScanMode = LocalScanParameter.DetailRangeScanMode;
            CalculateSettingsTransformation();
        }

        public bool OnCanCont()
        {
            return true;
        }

        public void OnCont()
        {
            // Exceptions are traced and rethrown, so a failing save leaves ParametersSaved unset
            // and the panel on the stack.
            try
            {
                if (OnCanCont() == false)
                    return;

                SaveConfig(LocalScanParameter);
                ParametersSaved = true;
                PanelStack.Pop();
            }
            catch (Exception exc)
            {
                TraceException(exc);
                throw;
            }
        }

        public void OnChangeSettings(string tabName = null)
        {
            // Saving before pushing SettingsVM keeps the pending edits. A null or empty tabName
            // leaves the new panel's TabName untouched.
            SaveConfig(LocalScanParameter);
            ParametersSaved = true;
            var settingsVM = new SettingsVM(Context);
            if (!string.IsNullOrEmpty(tabName))
                settingsVM.TabName = tabName;
            PanelStack.Push(settingsVM);
        }

        public bool ShowResolutionBasisComboBox
        {
            get
            {
                return Environment.FeatureTable.HasResolutionDistanceOption
                    && LocalScanParameter.DetailRangeScanMode.IsExtendedMode() == false;
            }
        }

        private void CalculateSettingsTransformation()
        {
            var distanceUnit = Configuration.DistanceUnit;
            DetailSettingsTransformation = ScanSettingsTransformationFactory.Create(
                LocalScanParameter,
                ScanSettingType.DetailScanSetting,
                QualityCalculations,
                distanceUnit);

            if (Environment.FeatureTable.HasResolutionDistanceOption == false)
                DetailSettingsTransformation.ReferenceDistanceOption = ResolutionReferenceDistance.Corner;

            switch (LocalScanParameter.DetailRangeScanMode)
            {
                case RangeScanMode.Extended:
                case RangeScanMode.ExtendedEco:
                    DetailSettingsTransformation.ReferenceDistanceOption = ResolutionReferenceDistance.Corner;
                    break;
            }

            // Clamps the index into the allowed range. For example, index 7 with maximum 5 becomes
            // 5, and index 0 with minimum 2 becomes 2. Because of the early return, the maximum
            // wins if it is ever below the minimum.
            if (DetailSettingsTransformation.ResolutionIndex > DetailSettingsTransformation.MaxResolutionIndex)
            {
                DetailSettingsTransformation.ResolutionIndex = DetailSettingsTransformation.MaxResolutionIndex;
                return;
            }

            if (DetailSettingsTransformation.ResolutionIndex < DetailSettingsTransformation.MinResolutionIndex)
                DetailSettingsTransformation.ResolutionIndex = DetailSettingsTransformation.MinResolutionIndex;
        }

        /// <summary>
        /// Writes are ignored; the index always mirrors the numeric value of DetailRangeScanMode.
        /// </summary>
        public override int RangeModeIndex { get { return (int)DetailRangeScanMode; } set { } }

        public int MaxRangeMode { get { return (int)Environment.FeatureTable.MaxRangeMode; } }

        public RangeScanMode DetailRangeScanMode
        {
            get { return _detailRangeScanMode; }
            set
            {
                if (_detailRangeScanMode == value)
                    return;

                _detailRangeScanMode = value;
                // The transformation is recalculated before the notifications so bound views read
                // values for the new mode.
                DetailSettingsTransformation.RecalculateScanParameters(_detailRangeScanMode);
                
                OnPropertyChanged(() => DetailRangeScanMode);
                OnPropertyChanged(() => DetailScanRateText);
                OnPropertyChanged(() => RangeModeIndex);
                OnPropertyChanged(() => ShowResolutionBasisComboBox);
            }
        }

        public string DetailScanRateText
        {
            get
            {
                var maxRate = ScanParameterHelper.GetMaximalSamplingRate(_detailRangeScanMode);
                // The spaces in the custom format are literal separators, so 1000000 becomes "1
                // 000 000".
                var maximalSamplingRateString = string.Format("{0:## 000 000}", maxRate);
                return string.Format(StringTable.Translate("Up to {0} points per second"), maximalSamplingRateString);
            }
        }

        /// <summary>
        /// Only an exact Extended maximum counts; any other maximum, ExtendedEco included, gives
        /// false.
        /// </summary>
        public bool IsRangeExtensionSupported { get { return Environment.FeatureTable.MaxRangeMode == RangeScanMode.Extended; } }

        public override bool ShowImgEstimatedTime { get { return false; } }

        protected override void OnConfigurationSaved(object sender, EventArgs e)
        {
            base.OnConfigurationSaved(sender, e);

            // reload Items after changing the configuration 
            DetailRangeScanMode = LocalScanParameter.DetailRangeScanMode;
            // The setter only recalculates when the mode differs, so this explicit rebuild also
            // applies a changed distance unit or feature setting when the mode stays the same.
            CalculateSettingsTransformation();
        }
    }
}

using System;
using System.Runtime.CompilerServices;

using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    /// <summary>
    /// Controls point consistency and changes if ncecessary
    /// to remove inconsitencies that might be caused by
    /// not yet consistent data on a removable disk.
    /// </summary>
    public class NonRangeScanModeConsistencyCheck : IViewConfigurationChecker
    {
        /// <summary>
        /// Removes inconsistencies causes by non range modi by
        /// setting these modi to standard if set.
        /// </summary>
        /// <param name="viewConfiguration">The view configuration.</param>
        /// <returns>True if no problem was found.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckViewConfiguration(ViewConfiguration viewConfiguration)
        {
            bool ok = true;

            if (viewConfiguration.DefaultScanParameter != null)
            {
                ok = CheckScanParameters(viewConfiguration.DefaultScanParameter);

                if (viewConfiguration.SelectedResTab != ScanSettingType.Standard)
                {
                    ok = false;
                }
            }

            return ok;
        }

        /// <summary>
        /// Correct definition of all resolution tabs.
        /// </summary>
        /// <param name="scanParameter">The scan parameter to check.</param>
        /// <returns>True if no problem was found.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CheckScanParameters(ScanParameter scanParameter)
        {
            bool ok = true;

            foreach (var scanSettingType in ((ScanSettingType[])Enum.GetValues(typeof(ScanSettingType))))
            {
                var scanSetting = scanParameter.GetScanSetting(scanSettingType);

                // Range modes not supported.
                if (scanSetting.RangeScanMode != RangeScanMode.Point)
                    ok = false;
            }

            // Standard resolution set?
            if (scanParameter.ActiveScanSetting != ScanSettingType.Standard)
                ok = false;

            return ok;
        }

        /// <summary>
        /// Removes the non range modi of a scan parameter by setting the value to Standard.
        /// </summary>
        /// <param name="viewConfiguration">The view configuration.</param>
        /// <returns>The corrected view configuration.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewConfiguration CorrectViewConfiguration(ViewConfiguration viewConfiguration)
        {
            ScanParameter scanParameter = viewConfiguration.DefaultScanParameter;

            // Check configuration and correct the incosistencies.
            if (scanParameter != null)
            {
                scanParameter = CorrectScanParameters(scanParameter);

                // Check result tab display.
                switch (viewConfiguration.SelectedResTab)
                {
                    case ScanSettingType.Fine:
                    case ScanSettingType.High:
                        viewConfiguration.SelectedResTab = ScanSettingType.Standard;
                        break;
                }
            }

            return viewConfiguration;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanParameter CorrectScanParameters(ScanParameter defaultScanParameter)
        {
             foreach (var scanSettingType in ((ScanSettingType[])Enum.GetValues(typeof(ScanSettingType))))
            {
                var scanSetting = defaultScanParameter.GetScanSetting(scanSettingType);
                switch (scanSetting.RangeScanMode)
                {
                    // Range modes not supported so fix it.
                    case RangeScanMode.Line:
                    case RangeScanMode.Surface:
                    case RangeScanMode.Profile:
                        scanSetting.RangeScanMode = RangeScanMode.Point;
                        break;
                }
            }

            switch (defaultScanParameter.ActiveScanSetting)
            {
                case ScanSettingType.Fine:
                case ScanSettingType.High:
                    defaultScanParameter.ActiveScanSetting = ScanSettingType.Standard;
                    break;
            }

            return defaultScanParameter;
        }
    }
}

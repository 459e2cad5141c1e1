/*
 * Validates and repairs the scan parameters held in a ViewConfiguration against the feature table
 * and scanner type of the view context. There are two parallel paths. CheckViewConfiguration
 * passes the default ScanParameter to CheckScanParameters, which runs
 * Check_ScanParameter_ScanSetting on the standard, custom and detail settings and returns false at
 * the first broken rule. CorrectViewConfiguration passes it to CorrectScanParameters, which
 * applies the same rules through CorrectScanSetting but rewrites offending values in place instead
 * of rejecting them. Both paths read the environment on each call and share one lazily built
 * quality-calculation object.
 */
using System;

using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model {
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    class ViewConfigurationChecker : IViewConfigurationChecker {
        /// <summary>
        /// Source of the scanner type and feature table; the environment is read again on every
        /// check or correction and is not copied at construction.
        /// </summary>
        private readonly IViewContext _viewContext;
        /// <summary>
        /// Backing field for QualityCalculations; it is null until first access and stays null
        /// while the scanner type is BLK360.
        /// </summary>
        private IQualityCalulations qualityCalculations;

        public ViewConfigurationChecker(IViewContext viewContext) {
            _viewContext = viewContext;
        }

        /// <summary>
        /// Builds the calculator from the factory on the first read and reuses it afterwards. For a
        /// BLK360 scanner it returns null, and both quality-index checks treat null as passing
        /// (error code 0).
        /// </summary>
        public IQualityCalulations QualityCalculations {
            get {
                if ( qualityCalculations == null && _viewContext.Environment.ScannerType != ScannerType.BLK360 ) {
                    qualityCalculations = QualityCalulationsFactory.Create( _viewContext.Environment.ScannerType );
                }

                return qualityCalculations;
            }
        }

        /// <summary>
        /// Only the default scan parameter is examined; a null DefaultScanParameter passes because
        /// CheckScanParameters returns true for null.
        /// </summary>
        public bool CheckViewConfiguration(ViewConfiguration viewConfiguration) {
            return CheckScanParameters( viewConfiguration.DefaultScanParameter );
        }

        /// <summary>
        /// Returns true for null input or when every rule holds. The overview-mode rule runs first,
        /// then the standard, custom and detail settings in that order, stopping at the first
        /// failure.
        /// </summary>
        public bool CheckScanParameters(ScanParameter scanParameters) {
            if ( scanParameters != null ) {
                // An Overview active setting is rejected only when the overview range mode is Full
                // or Long; under any other mode, such as Standard, Overview is accepted.
                switch ( scanParameters.OverviewRangeScanMode ) {
                    case  RangeScanMode.Full:
                    case  RangeScanMode.Long:
                        if ( scanParameters.ActiveScanSetting == ScanSettingType.Overview )
                            return false;
                        break;
                }

                if (!Check_ScanParameter_ScanSetting(scanParameters.StandardScanSetting))
                    return false;

                if (!Check_ScanParameter_ScanSetting( scanParameters.CustomScanSetting)) 
                    return false;

                if (!Check_ScanParameter_ScanSetting( scanParameters.DetailScanSetting)) 
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Each rule returns false as soon as it fails, so later rules are not evaluated.
        /// Setting-level rules apply to the horizontal step, the quality type on fiber-laser
        /// devices, the reference distance, and the quality index.
        /// </summary>
        private bool Check_ScanParameter_ScanSetting(ScanSetting scanSetting) {
            IFeatureTable featureTable = _viewContext.Environment.FeatureTable;

            var scanMode       = scanSetting.RangeScanMode;
            // The resolution is normalized against the scan distance and compared as a step length
            // in meters, so every bound below is in meters per step.
            var stepHoriz      = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance).DistanceStep.Meters;

            // GetHighestResolution acts as the smallest permitted step and GetLowestResolution as
            // the largest. A step outside that closed range fails, and a step equal to either
            // bound passes.
            if ( stepHoriz < scanMode.GetHighestResolution() ) {
                // changing resolution is not allowed
                return false;
            }

            if ( stepHoriz > scanMode.GetLowestResolution() ) {
                // changing resolution is not allowed
                return false;
            }

            // check not 0mm8 resolution
            if ( !featureTable.HasResolution0mm8 ) {
                if (stepHoriz < 0.00156) {
                    // changing resolution is not allowed
                    return false;
                }

                // The vertical step is held to the same floor only when the feature table reports
                // custom resolution; otherwise only the horizontal step is limited.
                if ( featureTable.HasCustomResolution ) {
                    if ( featureTable.HasCustomResolution ) {
                        var stepVert = ScanSetting.GetNormalizedResolution( scanSetting.VerticalResolution, scanSetting.Distance).DistanceStep.Meters;
                        if ( stepVert < 0.00156 ) {
                            // changing resolution is not allowed
                            return false;
                        }
                    }
                }
            }

            // On fiber-laser devices each quality family is tied to one range mode. Outdoor types
            // always fail, Fast needs Standard, High_12 to High_20 need Short, High_30 to High_50
            // need Long, and Standard types need Full. Quality types not listed are unrestricted
            // here.
            if ( featureTable.HasFiberLaser ) {
                // Outdoor quality settings are not supported
                switch ( scanSetting.QualityType ) {
                    case QualityType.Outdoor_20_20Q:
                    case QualityType.Outdoor_20_30Q:
                    case QualityType.Outdoor_20_60Q:
                    case QualityType.Outdoor_25_20Q:
                    case QualityType.Outdoor_25_25Q:
                    case QualityType.Outdoor_40_40Q: {
                            return false;
                        }
                    case QualityType.Fast_30_20Q:
                    case QualityType.Fast_30_30Q:
                    case QualityType.Fast_30_60Q:
                    case QualityType.Fast_40_20Q:
                    case QualityType.Fast_40_30Q:
                    case QualityType.Fast_40_60Q: {
                            if ( scanMode != RangeScanMode.Standard ) {
                                return false;
                            }
                            break;
                        }
                    case QualityType.High_12_20Q:
                    case QualityType.High_15_20Q:
                    case QualityType.High_15_30Q:
                    case QualityType.High_20_20Q:
                    case QualityType.High_20_30Q:
                    case QualityType.High_20_60Q: {
                            if ( scanMode != RangeScanMode.Short )  {
                                return false;
                            }
                            break;
                        }
                    case QualityType.High_30_20Q:
                    case QualityType.High_30_30Q:
                    case QualityType.High_30_60Q:
                    case QualityType.High_40_20Q:
                    case QualityType.High_50_30Q:
                    case QualityType.High_50_60Q: {
                            if ( scanMode != RangeScanMode.Long ) {
                                return false;
                            }
                            break;
                        }

                    case QualityType.Standard_20_20Q:
                    case QualityType.Standard_20_30Q:
                    case QualityType.Standard_20_60Q:
                    case QualityType.Standard_30_20Q:
                    case QualityType.Standard_30_30Q:
                    case QualityType.Standard_30_60Q: {
                            if ( scanMode != RangeScanMode.Full ) {
                                return false;
                            }
                            break;
                        }
                    default:
                        break;
                }

                // Regardless of quality type, Long and Full modes may not use the Far reference
                // distance on fiber-laser devices.
                var rangeScanMode = scanMode;
                switch ( rangeScanMode ) {
                    case RangeScanMode.Long:
                    case RangeScanMode.Full:
                        if ( scanSetting.ResolutionReferenceDistance == ResolutionReferenceDistance.Far ) {
                            return false;
                        }

                        break;
                }
            }

            // Without a quality or sensitivity slider, the quality type, horizontal step and range
            // mode must yield error code zero.
            if ( !featureTable.HasQualityOrSensitivitySlider ) {
                int errorCode = QualityCalculations == null ? 0 : QualityCalculations.GetQualityIndex(scanSetting.QualityType, stepHoriz, scanMode );
                if ( errorCode != 0 ) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Mutates and returns the same instance. A null DefaultScanParameter is returned
        /// unchanged, which matters because CorrectScanParameters dereferences its argument without
        /// a null test.
        /// </summary>
        public ViewConfiguration CorrectViewConfiguration(ViewConfiguration viewConfiguration) {
            if ( viewConfiguration.DefaultScanParameter == null )
                return viewConfiguration;

            viewConfiguration.DefaultScanParameter = CorrectScanParameters( viewConfiguration.DefaultScanParameter );
            return viewConfiguration;
        }

        public ScanParameter CorrectScanParameters(ScanParameter scanParameters) {

            // Mirrors the first check: Overview under a Full or Long overview mode becomes
            // Standard, so the corrected parameters pass that rule.
            switch ( scanParameters.OverviewRangeScanMode ) {
                case RangeScanMode.Full:
                case RangeScanMode.Long:
                    if ( scanParameters.ActiveScanSetting == ScanSettingType.Overview ) {
                        scanParameters.ActiveScanSetting = ScanSettingType.Standard;
                    }
                    break;
            }

            // Each setting is corrected in place; the returned ScanParameter is the instance that
            // was passed in.
            CorrectScanSetting( scanParameters.StandardScanSetting );
            CorrectScanSetting( scanParameters.CustomScanSetting );
            CorrectScanSetting( scanParameters.DetailScanSetting ); 

            return scanParameters;
        }

        /// <summary>
        /// Applies the rules of Check_ScanParameter_ScanSetting in the same order but repairs the
        /// setting instead of rejecting it; nothing is returned.
        /// </summary>
        private void CorrectScanSetting(ScanSetting scanSetting) {
            IFeatureTable featureTable = _viewContext.Environment.FeatureTable;

            var scanMode = scanSetting.RangeScanMode;
            var stepHoriz = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance).DistanceStep.Meters;
            var highestResolution = scanMode.GetHighestResolution(); 
            // A step finer than the mode's highest resolution is set to that bound, and a step
            // coarser than its lowest resolution is set to that bound.
            if ( stepHoriz < highestResolution ) {
                scanSetting.SetResolution( highestResolution );
            }

            var lowestResolution = scanMode.GetLowestResolution();
            if ( stepHoriz > lowestResolution ) {
                 scanSetting.SetResolution( lowestResolution );
            }

            // check not smaller than 0mm8 resolution
            if ( !featureTable.HasResolution0mm8 ) {
                // Below the floor the resolution is reset to 0.05. The vertical test sits in the
                // else branch, so it runs only when the horizontal step was at or above the floor
                // and custom resolution is supported.
                if (stepHoriz < 0.00156) {
                    scanSetting.SetResolution( 0.05 );
                } else if ( featureTable.HasCustomResolution ) {
                    var stepVert = ScanSetting.GetNormalizedResolution( scanSetting.VerticalResolution, scanSetting.Distance).DistanceStep.Meters;

                    if (stepVert < 0.00156)
                    {
                        scanSetting.SetResolution( 0.05 );
                    }
                }
            }

            // A quality type that the check would reject is replaced with GetQualityType(0,
            // normalized resolution, current range mode). Outdoor types are always replaced; the
            // other families are replaced only when their range mode does not match.
            if ( featureTable.HasFiberLaser ) {
                switch ( scanSetting.QualityType ) {
                    case QualityType.Outdoor_20_20Q:
                    case QualityType.Outdoor_20_30Q:
                    case QualityType.Outdoor_20_60Q:
                    case QualityType.Outdoor_25_20Q:
                    case QualityType.Outdoor_25_25Q:
                    case QualityType.Outdoor_40_40Q:
                    {
                        var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                        scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                        break;
                    }
                    case QualityType.Fast_30_20Q:
                    case QualityType.Fast_30_30Q:
                    case QualityType.Fast_30_60Q:
                    case QualityType.Fast_40_20Q:
                    case QualityType.Fast_40_30Q:
                    case QualityType.Fast_40_60Q:
                    {
                        if ( scanMode != RangeScanMode.Standard )
                        {
                            var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                            scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                        }
                        break;
                    }
                    case QualityType.High_12_20Q:
                    case QualityType.High_15_20Q:
                    case QualityType.High_15_30Q:
                    case QualityType.High_20_20Q:
                    case QualityType.High_20_30Q:
                    case QualityType.High_20_60Q:
                    {
                        if ( scanMode != RangeScanMode.Short )
                        {
                            var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                            scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                        }
                        break;
                    }
                    case QualityType.High_30_20Q:
                    case QualityType.High_30_30Q:
                    case QualityType.High_30_60Q:
                    case QualityType.High_40_20Q:
                    case QualityType.High_50_30Q:
                    case QualityType.High_50_60Q:
                    {
                        if ( scanMode != RangeScanMode.Long )
                        {
                            var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                            scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                        }
                        break;
                    }

                    case QualityType.Standard_20_20Q:
                    case QualityType.Standard_20_30Q:
                    case QualityType.Standard_20_60Q:
                    case QualityType.Standard_30_20Q:
                    case QualityType.Standard_30_30Q:
                    case QualityType.Standard_30_60Q:
                    {
                        if ( scanMode != RangeScanMode.Full )
                        {
                            var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                            scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                        }
                        break;
                    }

                    default:
                        break;
                }

                // Far is replaced by Medium for Long and Full modes, which passes the
                // corresponding check.
                var rangeScanMode = scanMode;
                switch ( rangeScanMode ) {
                    case RangeScanMode.Long:
                    case RangeScanMode.Full:
                        if ( scanSetting.ResolutionReferenceDistance == ResolutionReferenceDistance.Far ) {
                            scanSetting.ResolutionReferenceDistance = ResolutionReferenceDistance.Medium;
                        }

                        break;
                }
            }

            if ( !featureTable.HasQualityOrSensitivitySlider )
            {
                // Recomputed because the SetResolution calls above may have changed the horizontal
                // resolution since stepHoriz was first read.
                stepHoriz = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance).DistanceStep.Meters;
                int errorCode = QualityCalculations == null ? 0 : QualityCalculations.GetQualityIndex(scanSetting.QualityType, stepHoriz, scanMode );

                // A nonzero error code replaces the quality type with the one GetQualityType
                // returns for the current resolution and range mode; the new type is not tested
                // again.
                if (errorCode != 0)
                {
                    // If standard is not allowed --> set best we have
                    var normalizedResolution = ScanSetting.GetNormalizedResolution( scanSetting.HorizontalResolution, scanSetting.Distance);
                    scanSetting.QualityType = QualityCalculations.GetQualityType(0, normalizedResolution, scanMode );
                }
            }
        }

    }
}

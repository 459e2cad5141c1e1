/*
 * Builds a read-only IScanResult from a core range scan result and the range scan activity that
 * produced it. The constructor copies identifiers, window angles and counts, then derives
 * resolution, quality or sensitivity, scan mode, environmental correction, range filter and status
 * through the helper methods. The settings family the factory reports for the scanner type decides
 * which settings get values: the quality family fills QualitySetting, the sensitivity family fills
 * SensitivitySetting and ScanMode, and settings outside the active family stay null. The static
 * converters map between integer indices, the internal enums and the public enums, and they throw
 * on any value they have no case for.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.ScannerAPI.Converters;
using Alrinor.Scanning.ScannerAPI.Data;
using System;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Mathematics;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class ScanResultImpl : IScanResult
    {
        #region Fields

        /// <summary>
        /// The three fields are stored before any Calculate helper runs, because those helpers read
        /// them instead of taking parameters.
        /// </summary>
        private readonly RangeScanResult _coreRangeScanResult;
        private readonly RangeScan _rangeScanActivity;
        private readonly ScannerType _scannerType;

        #endregion

        #region Properties

        /// <summary>
        /// Source: ScanResult
        /// </summary>
        public DateTime CreationDate { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ScanResolution Resolution { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ScanQuality? QualitySetting { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool Compensator { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double CenterAz { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double CenterEl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double DeltaAz { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double DeltaEl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int NumAz { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int NumScannedLines { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int NumEl { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public Guid ProjectId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public Guid ScanWorldId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; } //Result.SetupId

        public Guid Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public string Name { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ScanMode? ScanMode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public ScanSensitivity? SensitivitySetting { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Source: Result
        /// </summary>
        public bool HasEnvironmentalCorrection { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public IAtmosphericCorrection AtmosphericCorrection { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool DoubleScan { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double ResolutionInMm { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        
        /// <summary>
        /// Source: ConvertToResultStatus
        /// </summary>
        public ResultStatus Status { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        
        /// <summary>
        /// rangeFilter
        /// </summary>
        public IRangeFilter RangeFilter { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #endregion

        #region Construction

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScanResultImpl(RangeScanResult rangeScanResult, Activity rangeScanActivity, ScannerType scannerType)
        {
            _coreRangeScanResult = rangeScanResult;
            // The activity must be a RangeScan; any other Activity type makes this cast throw
            // InvalidCastException, and the object is never built.
            _rangeScanActivity = (RangeScan)rangeScanActivity;
            _scannerType = scannerType;

            CreationDate      = this._coreRangeScanResult.Begin;
            Compensator       = this._coreRangeScanResult.CompensatorState;
            CenterAz          = this._coreRangeScanResult.Window.Center.Az;
            CenterEl          = this._coreRangeScanResult.Window.Center.El;
            DeltaAz           = this._coreRangeScanResult.Window.DeltaAz;
            DeltaEl           = this._coreRangeScanResult.Window.DeltaEl;

            // The double-scan test uses a tolerance of 1e-06 on the result window's DeltaAz. When
            // it passes, the window comes from the activity; otherwise the result's own window is
            // kept.
            if (LinePosTransform.IsTargetAllDoubleScan(_coreRangeScanResult.Window.DeltaAz, 1e-06))
            {
                CenterAz = _rangeScanActivity.Window.Center.Az;
                CenterEl = _rangeScanActivity.Window.Center.El;
                DeltaAz = _rangeScanActivity.Window.DeltaAz;
                DeltaEl = _rangeScanActivity.Window.DeltaEl;
            }
            else
            {
                CenterAz = this._coreRangeScanResult.Window.Center.Az;
                CenterEl = this._coreRangeScanResult.Window.Center.El;
                DeltaAz = this._coreRangeScanResult.Window.DeltaAz;
                DeltaEl = this._coreRangeScanResult.Window.DeltaEl;
            }

            NumAz             = this._coreRangeScanResult.NumAz;
            NumScannedLines = this._coreRangeScanResult.NumScannedLines;
            NumEl             = this._coreRangeScanResult.NumEl;
            ProjectId         = this._coreRangeScanResult.ProjectId;
            ScanWorldId       = this._coreRangeScanResult.SetupId;
            Id                = this._coreRangeScanResult.Id;
            Name              = this._coreRangeScanResult.Name;
            // These calls must come after the fields are set. CalculateResolution also writes
            // ResolutionInMm as a side effect. Each of the three settings helpers asks the factory
            // for the settings family again.
            Resolution        = CalculateResolution();
            QualitySetting    = CalculateQualitySetting();
            SensitivitySetting = CalculateSensitivitySetting();
            ScanMode = CalculateScanMode();
            DoubleScan = this._coreRangeScanResult.DoubleScan;

            // When there is no environmental correction, HasEnvironmentalCorrection stays false
            // and AtmosphericCorrection stays null, so callers must handle a null correction.
            if (_coreRangeScanResult.EnvironmentalCorrection != null)
            {
                HasEnvironmentalCorrection = this._coreRangeScanResult.EnvironmentalCorrection.IsSignificant;
                this.AtmosphericCorrection = new AtmosphericCorrectionImpl(this._coreRangeScanResult);
            }

            this.RangeFilter = new RangeFilterImpl(_rangeScanActivity);

            // Status is set last. A state with no case in ConvertToResultStatus throws here and
            // aborts construction of the whole object.
            Status = ConvertToResultStatus(this._coreRangeScanResult.State);
        }
        #endregion

        #region Statics

        /// <summary>
        /// Maps the core result state to the public status. The three failure states, tilt failure,
        /// error and reconnect failure, all collapse into AbortedByError. WarningTiltOutOfRange
        /// gets its own AbortedByTiltOutOfRange, and any unlisted value throws
        /// ArgumentOutOfRangeException naming the parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ResultStatus ConvertToResultStatus(ResultState scanResultState)
        {
            switch (scanResultState)
            {
                case ResultState.Undefined:
                    return ResultStatus.None;

                case ResultState.Success:
                    return ResultStatus.Finished;

                case ResultState.Cancelled:
                    return ResultStatus.AbortedByUser;

                case ResultState.WarningTiltOutOfRange:
                    return ResultStatus.AbortedByTiltOutOfRange;

                case ResultState.AbortAfterTiltFailure:
                case ResultState.Error:
                case ResultState.AbortAfterReconnectFailure:
                    return ResultStatus.AbortedByError;

                default:
                    throw new ArgumentOutOfRangeException("scanResultState", scanResultState, null);
            }
        }

        /// <summary>
        /// This is a one-to-one mapping for the seven fixed resolutions only.
        /// ScanResolution.Custom, which CalculateResolution can produce, has no case, so it throws
        /// a plain Exception here, as any other unlisted value does.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ResolutionType ConvertToResolutionType(ScanResolution scanResolution)
        {
            switch (scanResolution)
            {
                case ScanResolution.Res50mmAt10m:
                    return ResolutionType.Res50mmAt10m;
                case ScanResolution.Res25mmAt10m:
                    return ResolutionType.Rest25mmAt10m;
                case ScanResolution.Res12mm5At10m:
                    return ResolutionType.Res12mm5At10m;
                case ScanResolution.Res6mm3At10m:
                    return ResolutionType.Res6mm3At10m;
                case ScanResolution.Res3mm1At10m:
                    return ResolutionType.Res3mm1At10m;
                case ScanResolution.Res1mm6At10m:
                    return ResolutionType.Res1mm6At10m;
                case ScanResolution.Res0mm8At10m:
                    return ResolutionType.Res0mm8At10m;

                default:
                    throw new Exception("Not supported");
            }
        }

        /// <summary>
        /// Index 0 maps to Res50mmAt10m and index 6 maps to Res0mm8At10m; for example, index 2
        /// gives Res12mm5At10m. CalculateResolution passes the same index it used on
        /// SupportedResolutionsTable, so an index outside 0 to 6 throws even if the table matched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScanResolution ConvertToScanResolution(int resolutionIdx)
        {
            switch (resolutionIdx)
            {
                case 0:
                    return ScanResolution.Res50mmAt10m;
                case 1:
                    return ScanResolution.Res25mmAt10m;
                case 2:
                    return ScanResolution.Res12mm5At10m;
                case 3:
                    return ScanResolution.Res6mm3At10m;
                case 4:
                    return ScanResolution.Res3mm1At10m;
                case 5:
                    return ScanResolution.Res1mm6At10m;
                case 6:
                    return ScanResolution.Res0mm8At10m;

                default:
                    throw new Exception("Not supported");
            }
        }

        /// <summary>
        /// This is the inverse of ConvertToResolutionType. Converting a value one way and back
        /// returns the starting value for all seven members.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScanResolution ConvertToScanResolution(ResolutionType resolutionType)
        {
            switch (resolutionType)
            {
                case ResolutionType.Res50mmAt10m:
                    return ScanResolution.Res50mmAt10m;
                case ResolutionType.Rest25mmAt10m:
                    return ScanResolution.Res25mmAt10m;
                case ResolutionType.Res12mm5At10m:
                    return ScanResolution.Res12mm5At10m;
                case ResolutionType.Res6mm3At10m:
                    return ScanResolution.Res6mm3At10m;
                case ResolutionType.Res3mm1At10m:
                    return ScanResolution.Res3mm1At10m;
                case ResolutionType.Res1mm6At10m:
                    return ScanResolution.Res1mm6At10m;
                case ResolutionType.Res0mm8At10m:
                    return ScanResolution.Res0mm8At10m;

                default:
                    throw new Exception("Not supported");
            }
        }

        /// <summary>
        /// Quality profiles 0 to 3 map to Quality1 to Quality4 in order.
        /// ConvertToQualityProfile(ScanQuality) is the exact inverse, so for example 2 gives
        /// Quality3 and Quality3 gives 2 again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScanQuality ConvertToScanQuality(int qualityProfile)
        {
            switch (qualityProfile)
            {
                case 0:
                    return ScanQuality.Quality1;
                case 1:
                    return ScanQuality.Quality2;
                case 2:
                    return ScanQuality.Quality3;
                case 3:
                    return ScanQuality.Quality4;

                default:
                    throw new Exception("Not supported");
            }
        }

        /// <summary>
        /// Profile 0 gives Normal, while both 1 and 2 give High. The reverse mapping sends High
        /// back to 1 only, so a round trip from profile 2 returns 1.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ScanSensitivity ConvertToScanSensitivity(int qualityProfile)
        {
            switch (qualityProfile)
            {
                case 0:
                    return ScanSensitivity.Normal;
                case 1:
                case 2:
                    return ScanSensitivity.High;

                default:
                    throw new Exception("Not supported");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConvertToQualityProfile(ScanQuality scanQuality)
        {
            switch (scanQuality)
            {
                case ScanQuality.Quality1:
                    return 0;
                case ScanQuality.Quality2:
                    return 1;
                case ScanQuality.Quality3:
                    return 2;
                case ScanQuality.Quality4:
                    return 3;

                default:
                    throw new Exception("Not supported");
            }
        }

        /// <summary>
        /// Only two sensitivities are mapped. Normal gives 0 and High gives 1, and any other value
        /// throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ConvertToQualityProfile(ScanSensitivity scanSensitivity)
        {
            switch (scanSensitivity)
            {
                case ScanSensitivity.Normal:
                    return 0;
                case ScanSensitivity.High:
                    return 1;

                default:
                    throw new Exception("Not supported");
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// ResolutionInMm scales AzResolution by 1000, so 0.0125 becomes 12.5, which matches the
        /// meter input GetQualityIndex assumes. The factory picks a table index for AzResolution.
        /// If the table entry at that index differs from AzResolution by more than 0.000001, the
        /// result is Custom. For example, an entry of 0.0125 against an AzResolution of 0.013
        /// differs by 0.0005, which gives Custom. An exact match is turned into the named
        /// resolution for that index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanResolution CalculateResolution()
        {
            ResolutionInMm = _rangeScanActivity.AzResolution * 1000;
            var qualityCalulations = QualityCalulationsFactory.Create(_scannerType);
            int resolutionIdx = qualityCalulations.GetResolutionIdx(_rangeScanActivity.AzResolution);

            double resInListOfSupportedResolutions = qualityCalulations.SupportedResolutionsTable[resolutionIdx];

            if (Math.Abs(resInListOfSupportedResolutions -_rangeScanActivity.AzResolution) > 0.000001)
            {
                return ScanResolution.Custom;
            }
            return ConvertToScanResolution(resolutionIdx);
        }
        /// <summary>
        /// Returns null unless the scanner belongs to the quality family. When it does, the index
        /// from GetQualityIndex must lie in 0 to 3, or ConvertToScanQuality throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanQuality? CalculateQualitySetting()
        {
            var setting = QualityCalulationsFactory.GetScanSettingsFamily(_scannerType);
            if (setting == ScanSettingsFamily.Quality)
            {
                var qualityIndex = GetQualityIndex();
                return ConvertToScanQuality(qualityIndex);
            }

            return null;
        }

        /// <summary>
        /// Returns null unless the scanner belongs to the sensitivity family. When it does, the
        /// index must be 0, 1 or 2, or ConvertToScanSensitivity throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanSensitivity? CalculateSensitivitySetting()
        {
            var setting = QualityCalulationsFactory.GetScanSettingsFamily(_scannerType);
            if (setting == ScanSettingsFamily.Sensitivity)
            {
                var qualityIndex = GetQualityIndex();
                return ConvertToScanSensitivity(qualityIndex);
            }

            return null;
        }

        /// <summary>
        /// The activity's angular step, measured in meters at the activity's Distance, is
        /// reprojected to a 10 m distance. This puts it on the same scale as the resolution names.
        /// That step, the result's Quality and the activity's scan mode are then passed to the
        /// scanner's quality calculation, which chooses the index.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int GetQualityIndex()
        {
            var qualityType = _coreRangeScanResult.Quality;

            // Both values are treated as meters, so AzResolution and Distance on the activity must
            // already be in meters.
            var ar = new AngularResolution(Distance.FromMeters(_rangeScanActivity.AzResolution), Distance.FromMeters(_rangeScanActivity.Distance));
            var calcuatedPoint = ar.ReprojectDistance(Distance.FromMeters(10.0));
            var resolutionTransfomedTo10m =  calcuatedPoint.DistanceStep.Meters ;

            int qualityIndex = QualityCalulationsFactory.Create(_scannerType).GetQualityIndex(qualityType, resolutionTransfomedTo10m, _rangeScanActivity.RangeScanMode); 
            return qualityIndex;
        }

        /// <summary>
        /// A scan mode exists only for the sensitivity family. For every other family it stays
        /// null, matching SensitivitySetting, so the two are either both set or both null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ScanMode? CalculateScanMode()
        {
            var scanFamily = QualityCalulationsFactory.GetScanSettingsFamily(_scannerType);

            if (scanFamily == ScanSettingsFamily.Sensitivity)
            {
                return EnumConverter.ConvertToScanMode(_rangeScanActivity.RangeScanMode);
            }

            return null;
        }

        #endregion
    }
}

/*
 * Maps a detail scan setting between the view's resolution and quality indices and the stored
 * resolution and quality values. It switches between two schemes according to the setting's
 * ResolutionReferenceDistance. RefDistance defers to the base class and its resolution table.
 * AtObject uses AtObjectQualityCalculations and a quality index offset from QualityType. Changing
 * the reference mode reads both indices under the old mode and reapplies them under the new one.
 * For AtObject, FindCorrectParameters and the public GetValidScanSettings both go through
 * GetParametersAtObject, which snaps the resolution, derives a quality and may run
 * ValidateParameters, a bounded loop that adjusts the setting until the validator reports Valid or
 * throws.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    public class DetailScanSettingTransformation : ScanSettingsTransformation
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public DetailScanSettingTransformation(ScanParameter scanParameter, IQualityCalulations calculations, DistanceUnit distanceUnit)
            : base(scanParameter, calculations, distanceUnit)
        {
            // Marks this instance as the detail variant; the base receives the whole
            // ScanParameter, and Settings and GetScanSetting below both select its
            // DetailScanSetting.
            this.ScanSettingType = Alrinor.Scanning.Measurement.ScanSettingType.DetailScanSetting;
        }

        public override int ResolutionIndex
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // The index is derived from the stored horizontal resolution alone, and the lookup
                // used depends on the reference mode, so the same resolution can give different
                // indices in the two modes.
                ResolutionReferenceDistance referenceDistance = this.ReferenceDistanceOption;

                return referenceDistance == ResolutionReferenceDistance.AtObject
                            ? AtObjectQualityCalculations.GetResolutionIndex(this.HorizontalResolution)
                            : Calculations.GetResolutionIdx(this.HorizontalResolution);
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The comparison goes through the mode-aware getter, so an index that already
                // matches the stored resolution leaves the settings untouched.
                if (value == this.ResolutionIndex)
                {
                    return;
                }

                this.HandleResolutionIndexSet(value);
            }
        }

        protected override ScanSetting Settings
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.ScanParameter.DetailScanSetting;
            }
        }
        #region  Public Methods

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override ScanSetting GetScanSetting(ScanParameter scanParameter)
        {
            return scanParameter.DetailScanSetting;
        }

        public override string ResolutionInfo
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // Any mode other than the two handled yields null, so consumers of this text must
                // cope with a missing value.
                switch (this.ReferenceDistanceOption)
                {
                    case ResolutionReferenceDistance.RefDistance:
                        return ResolutionAtDistanceInfoString(this.DistanceUnit, this.HorizontalResolution, 10);
                    case ResolutionReferenceDistance.AtObject:
                        return ResolutionAtObjectInfoString(this.DistanceUnit, this.HorizontalResolution);
                    default:
                        return null;
                }
            }
        }
        public sealed override ResolutionReferenceDistance ReferenceDistanceOption
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.ResolutionReferenceDistance;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // Returning early on an unchanged mode keeps the indices and the stored resolution
                // exactly as they are.
                if (value == this.Settings.ResolutionReferenceDistance)
                {
                    return;
                }

                // Both indices are captured before the mode changes because their getters
                // interpret the stored values by mode; reading them afterwards would translate the
                // old values through the new scheme.
                int resolutionIndex = this.ResolutionIndex;
                int qualityIndex = this.QualityIndex;
                this.Settings.ResolutionReferenceDistance = value;
                // HandleResolutionIndexSet is called directly instead of the ResolutionIndex
                // setter, because the setter's equality check, now made under the new mode, could
                // skip the write and leave the old resolution in place.
                this.HandleResolutionIndexSet(resolutionIndex);
                this.QualityIndex = qualityIndex;

            }
        }

        public override int QualityIndex
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                // In RefDistance mode the base class computes the index; in any other mode it is
                // the stored QualityType shifted by the fixed offset in GetIndexFromQualityType.
                return this.ReferenceDistanceOption == ResolutionReferenceDistance.RefDistance
                    ? base.QualityIndex
                    : GetIndexFromQualityType(this.Settings.QualityType);
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                if (this.ReferenceDistanceOption == ResolutionReferenceDistance.RefDistance)
                {
                    base.QualityIndex = value;
                }
                else
                {
                    // No range check is made here: any int becomes a QualityType by adding 6, so
                    // index 2 stores the enum value 8.
                    this.Settings.QualityType = GetQualityTypeFromIndex(value);
                }
            }
        }

        #endregion

        #region  Non Public Methods
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void HandleResolutionIndexSet(int value)
        {
            switch (this.ReferenceDistanceOption)
            {
                case ResolutionReferenceDistance.RefDistance:
                    // Clamps the index into the table's bounds before indexing
                    // SupportedResolutionsTable, so a value above MaxResolutionIndex selects the
                    // entry at MaxResolutionIndex. AtObject indices below are passed on unclamped,
                    // and any other mode changes nothing.
                    int idx = Math.Max(Math.Min(value, MaxResolutionIndex), MinResolutionIndex);
                    this.OnNewResolutionIndex(Calculations.SupportedResolutionsTable[idx]);
                    break;
                case ResolutionReferenceDistance.AtObject:
                    this.OnNewIndexAtObject(value);
                    break;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private void OnNewIndexAtObject(int value)
        {
            // The same resolution is written to both axes, giving equal horizontal and vertical
            // steps. Distance, resolution type, quality type, reference mode and range scan mode
            // are passed back unchanged.
            double res = AtObjectQualityCalculations.GetResolution(value);
            this.Settings.Change(this.Settings.Distance,
                                 res,
                                 res,
                                 this.Settings.ResolutionType,
                                 this.Settings.QualityType,
                                 this.Settings.ResolutionReferenceDistance,
                                 this.Settings.RangeScanMode,
                                 this.ScanSettingsIsActiveScanSettings());
            // Only ResolutionInfo is announced by this method, since its text is built from
            // HorizontalResolution.
            this.OnPropertyChanged("ResolutionInfo");
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected override ScanSetting FindCorrectParameters(ScanParameter copiedScanParameters,
                                                             ScanSetting copiedActiveScanSettings,
                                                             int requestedQualityIndex,
                                                             bool customSettings,
                                                             bool trace = true)
        {
            // The trace flag is forwarded only on the base path; the AtObject path traces its
            // messages regardless of it.
            return this.ReferenceDistanceOption == ResolutionReferenceDistance.AtObject
                    ? GetParametersAtObject(copiedScanParameters, copiedActiveScanSettings, requestedQualityIndex, customSettings)
                    : base.FindCorrectParameters(copiedScanParameters, copiedActiveScanSettings, requestedQualityIndex, customSettings, trace);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static ScanSetting GetParametersAtObject(ScanParameter scanParameter,
                                                           ScanSetting activeScanSettings,
                                                           int reqQualityIdx,
                                                           bool customSettings)
        {
            Tracer.TraceEvent(TraceEventType.Information, 0, "GetParameters");
            // Works on activeScanSettings in place: its resolution is snapped to the index that
            // AdjustResolutionIndex picks for the current resolution and distance, and that value
            // is written to both axes.
            var idx = AdjustResolutionIndex(activeScanSettings);
            activeScanSettings.VerticalResolution = AtObjectQualityCalculations.GetResolution(idx);
            activeScanSettings.HorizontalResolution = AtObjectQualityCalculations.GetResolution(idx);
            // The resolution is a step length at the setting's distance; res10m expresses the same
            // angular resolution as a step at 10 m, and the quality lookup below uses that step.
            var resolution = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(AtObjectQualityCalculations.GetResolution(idx)), Alrinor.Scanning.Distance.FromMeters(activeScanSettings.Distance));
            var res10m = resolution.ReprojectDistance(Alrinor.Scanning.Distance.FromMeters(10));
            var rangeScanMode = activeScanSettings.RangeScanMode;
            // A negative requested index means none was given, so one is derived from the stored
            // quality type, the 10 m step and the range scan mode.
            if (reqQualityIdx < 0)
            {
                reqQualityIdx = Calculations.GetQualityIndex(activeScanSettings.QualityType, res10m.DistanceStep.Meters, rangeScanMode);
            }
            // The requested index is checked against the resolution before it is turned into the
            // QualityType that is stored.
            int qualityIdx = VerifyQualityIndexVsResolution(reqQualityIdx, resolution, rangeScanMode, true);
            QualityType quality = Calculations.GetQualityType(qualityIdx, resolution, rangeScanMode);
            activeScanSettings.QualityType = quality;
            // With customSettings the result comes from validating scanParameter's detail setting,
            // which may throw; that object is returned in place of activeScanSettings.
            if (customSettings)
            {
                activeScanSettings = ValidateParameters(scanParameter);
                Tracer.TraceEvent(TraceEventType.Information, 0, "...CorrectParametersFound");
            }
            return activeScanSettings;
        }

        /// <summary>
        /// Repeats validate-then-adjust on the detail setting. The post-increment test lets the
        /// body run 21 times, with the counter going from 0 to 20, before the loop gives up.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static ScanSetting ValidateParameters(ScanParameter scanParameters, bool trace = true)
        {
            Tracer.TraceEvent(TraceEventType.Information, 0, "ValidateParameters...");
            ScanSetting dscanSetting = scanParameters.DetailScanSetting;
            var verticalQualityIndex = Calculations.GetQualityIndex(dscanSetting);
            ValidationStatus result;
            var currentElShooterCount = 0;

            do
            {
                result = Calculations.Validator.ValidateScanParameters(scanParameters, Alrinor.Scanning.Measurement.ScanSettingType.DetailScanSetting);

                if (trace)
                {
                    Tracer.TraceInformation("DetailScanParameters Validation Result = {0}", result);
                }

                // Valid ends the loop at once. The other flags are tested in priority order, so
                // each pass makes at most one adjustment.
                if (result.HasFlag(ValidationStatus.Valid))
                {
                    break;
                }

                // Resolution rejections first lower the quality while its index is above zero,
                // re-reading the index after each step. The resolution itself changes only at
                // index 0, and IncreaseResolution throws when no further step exists.
                if (result.HasFlag(ValidationStatus.HRes) || result.HasFlag(ValidationStatus.VRes))
                {
                    if (verticalQualityIndex > 0)
                    {
                        DecreaseQualityIndex(dscanSetting, trace);
                        verticalQualityIndex = Calculations.GetQualityIndex(dscanSetting);
                    }
                    else
                    {
                        IncreaseResolution(dscanSetting, trace);
                    }
                }
                else if (result.HasFlag(ValidationStatus.AzSpeed))
                {
                    // Speed limits are met by counting how many lines fit across the window's
                    // azimuth span at the current distance and resolution, then reducing the
                    // resolution to fit that line count; the elevation branch does the same with
                    // the vertical span.
                    double deltaAz = scanParameters.GetWindow(0.0).DeltaAz;
                    int maxAzLineCount = RangeScan.GetLineCount(dscanSetting.Distance, dscanSetting.HorizontalResolution, deltaAz);
                    ReduceResolution(dscanSetting, maxAzLineCount);
                }
                else if (result.HasFlag(ValidationStatus.ElSpeed))
                {
                    double deltaEl = scanParameters.GetWindow(0.0).DeltaEl;
                    int maxElLineCount = RangeScan.GetLineCount(dscanSetting.Distance, dscanSetting.VerticalResolution, deltaEl);
                    ReduceResolution(dscanSetting, maxElLineCount);
                }
                else if (result.HasFlag(ValidationStatus.ElAngle))
                {

                    /// Fit window to resolutions
                    scanParameters.StretchWindow(dscanSetting.Distance, dscanSetting.HorizontalResolution, dscanSetting.VerticalResolution, 0.0);
                }
            }
            while (currentElShooterCount++ < 20);

            // A loop that runs out without reaching Valid is logged and thrown with the last
            // status. Flags matched by none of the branches change nothing, so such a status
            // simply repeats until the limit.
            if (!result.HasFlag(ValidationStatus.Valid))
            {
                Tracer.TraceEvent(TraceEventType.Error, 0, "CalculateValidDetailScanSettings Failed: {0}", result);
                throw new Exception(String.Format("CalculateValidDetailScanSettings Failed: {0}", result));
            }

            return dscanSetting;
        }


        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void ReduceResolution(ScanSetting dscanSetting, int newLineCount)
        {
            // Both axes receive the same value, so an elevation speed problem also changes the
            // horizontal resolution.
            var maximalValidResolution = AtObjectQualityCalculations.GetMaximalValidResolution(dscanSetting.HorizontalResolution, newLineCount);
            dscanSetting.HorizontalResolution = maximalValidResolution;
            dscanSetting.VerticalResolution = maximalValidResolution;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void IncreaseResolution(ScanSetting dscanSetting, bool trace)
        {
            // Looks up the next valid resolution after the current horizontal one at this
            // distance. The 0.00002 tolerance compares doubles, so a result equal to the current
            // value up to rounding counts as no step.
            var newResolution = AtObjectQualityCalculations.GetNextValidResolution(dscanSetting.HorizontalResolution, dscanSetting.Distance);

            // The Maximal Resolution was reached. throw an exception
            if (Math.Abs(newResolution - dscanSetting.HorizontalResolution) < 0.00002)
            {
                throw new Exception("The Maximal Resolution has been reached!!");
            }
            dscanSetting.VerticalResolution = newResolution;
            dscanSetting.HorizontalResolution = newResolution;
            
            if(trace)
            {
                Tracer.TraceEvent(
                TraceEventType.Information,
                0,
                string.Format("Sensorboard declined resolution parameter: El speed to low -> new value: {0:F4}m@{1}m",
                    dscanSetting.VerticalResolution,
                    dscanSetting.Distance));
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static int AdjustResolutionIndex(ScanSetting activeScanSetting)
        {
            return AtObjectQualityCalculations.AdjustResolutionIndex(activeScanSetting.HorizontalResolution, activeScanSetting.Distance);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public static ScanSetting GetValidScanSettings(ScanParameter scanParameter, HxWindow selectedWindow, double distance)
        {
            // The window is applied and the distance set first, because the resolution snap and
            // the validation loop both read them. customSettings is always true here, so an
            // unsatisfiable request surfaces as an exception.
            scanParameter.SetCustomWindow(selectedWindow);
            ScanSetting dscanSetting = scanParameter.DetailScanSetting;
            dscanSetting.Distance = distance;
            // The quality index comes from the current quality type; a type whose value is below 6
            // gives a negative index, which makes GetParametersAtObject derive one instead.
            dscanSetting = GetParametersAtObject(scanParameter, dscanSetting, GetIndexFromQualityType(dscanSetting.QualityType), true);
            return dscanSetting;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static int GetIndexFromQualityType(QualityType qualityType)
        {
            // Inverse of GetQualityTypeFromIndex: a QualityType whose value is 9 gives index 3,
            // and index 3 maps back to 9.
            return (int)qualityType - 6;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static QualityType GetQualityTypeFromIndex(int index)
        {
            return (QualityType)(index + 6);
        }

        #endregion
    }
}

/*
 * Adjusts a user-defined scan setting until the device's validator accepts it.
 * FindCorrectParameters overrides the base version: it lets the base pick parameters first, then
 * runs GetValidatedCustomScanSettings for custom settings that are the active ones. That loop
 * validates the whole ScanParameter and applies one correction per pass to the CustomScanSetting
 * object it shares by reference, then revalidates. It gives up with an exception when no attempt
 * succeeds. The two speed fallbacks coarsen a resolution through GetIncreasedResolution, which
 * adds a fixed angular increment and reprojects it to the scan distance.
 */
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Diagnostics;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    
    public class CustomScanSettingTransformation : ScanSettingsTransformation
    {
        #region Constructor

        public CustomScanSettingTransformation(Alrinor.Scanning.Measurement.ScanParameter scanParameter, Alrinor.Scanning.Measurement.IQualityCalulations calculations, DistanceUnit distanceUnit)
            : base(scanParameter, calculations, distanceUnit)
        {
            // The validator is passed ScanSettingType on every pass below, so this value decides
            // which kind of setting is checked.
            ScanSettingType = Alrinor.Scanning.Measurement.ScanSettingType.Custom;
        }

        #endregion

        #region Overrides of ScanSettingTransformationBase

        protected override Alrinor.Scanning.Measurement.ScanSetting Settings
        {
            // Settings and GetScanSetting both point at CustomScanSetting: Settings on this
            // object's own ScanParameter, GetScanSetting on whatever parameter object is passed
            // in.
            get { return ScanParameter.CustomScanSetting; }
        }

        protected override Alrinor.Scanning.Measurement.ScanSetting GetScanSetting(Alrinor.Scanning.Measurement.ScanParameter scanParameter)
        {
            return scanParameter.CustomScanSetting;
        }

        public override Alrinor.Scanning.Measurement.ResolutionReferenceDistance ReferenceDistanceOption
        {
            get
            {
                // Custom settings always report this reference distance, and the empty setter
                // silently drops any assignment, so writing to the property has no effect.
                return Alrinor.Scanning.Measurement.ResolutionReferenceDistance.FullResolutionPerformance_10m;
            }
            set
            {}
        }

        protected override Alrinor.Scanning.Measurement.ScanSetting FindCorrectParameters(Alrinor.Scanning.Measurement.ScanParameter copiedScanParameters, Alrinor.Scanning.Measurement.ScanSetting copiedActiveScanSettings, int requestedQualityIndex, bool customSettings, bool trace = true)
        {
            // Target scan and target acquisition modes return the incoming setting untouched,
            // skipping both the base adjustment and custom validation.
            switch (copiedActiveScanSettings.RangeScanMode)
            {
                case Alrinor.Scanning.Measurement.RangeScanMode.TargetScan:
                case Alrinor.Scanning.Measurement.RangeScanMode.TargetAcquisition:
                    return copiedActiveScanSettings;
                default:
                    copiedActiveScanSettings = base.FindCorrectParameters(copiedScanParameters, copiedActiveScanSettings, requestedQualityIndex, customSettings, trace);
                    // Validation runs only for custom settings that are also the active ones. Its
                    // result replaces what the base returned and is the CustomScanSetting inside
                    // copiedScanParameters, not inside ScanParameter.
                    if (customSettings && ScanSettingsIsActiveScanSettings())
                    {
                        Tracer.TraceEvent(TraceEventType.Information, 0, "ValidateParameters...");
                        copiedActiveScanSettings = GetValidatedCustomScanSettings(copiedScanParameters, trace);
                        Tracer.TraceEvent(TraceEventType.Information, 0, "...CorrectParametersFound");
                    }
                    return copiedActiveScanSettings;
            }
        }

        #endregion

        #region copied from  TransformToMeasurementScanParameters

        private Alrinor.Scanning.Measurement.ScanSetting 
            GetValidatedCustomScanSettings(Alrinor.Scanning.Measurement.ScanParameter scanParameters, bool trace = true)
        {
            //Make a ref to the actual custom parameters.
            Alrinor.Scanning.Measurement.ScanSetting scanSetting = GetScanSetting(scanParameters);

            // Read before the loop and again on each pass, so the choice between lowering
            // quality and the speed fallbacks follows the quality index left by
            // DecreaseQualityIndex.
            int currentQualityIndex = Calculations.GetQualityIndex(scanSetting);


            if (ScanParameter == null)
                return null;

            ValidationStatus valstatus;
            int numberOfAttemps = 0;

            // Do-while with post-increment: the check sees 0 through 20, so the body and the
            // validator run at most 21 times. Each pass applies at most one correction, in the
            // priority order of the else-if chain.
            do
            {
                currentQualityIndex = Calculations.GetQualityIndex(scanSetting);
                valstatus = Calculations.Validator.ValidateScanParameters(scanParameters, ScanSettingType);
                if (trace)
                    Tracer.TraceInformation("CustomScanParameters Validation Result = {0}", valstatus);

                // HasFlag treats the status as a bit set, so once the Ok bits are present the loop
                // ends regardless of other flags.
                if (valstatus.HasFlag(ValidationStatus.Valid))
                {
                    break;
                }
                    

                if (valstatus.HasFlag(ValidationStatus.ResolutionError))
                {
                    // While the current quality index is above zero, each ResolutionError lowers
                    // the quality index. Only at index zero is the horizontal step coarsened
                    // instead; MaxSpeedError below does the same with the vertical step.
                    if (currentQualityIndex > 0)
                        DecreaseQualityIndex(scanSetting, trace);
                    else
                        SetVProChAzimuthSpeedToLow(scanSetting, trace);
                }
                else if (valstatus.HasFlag(ValidationStatus.MaxSpeedError))
                {
                    if (currentQualityIndex > 0)
                        DecreaseQualityIndex(scanSetting, trace);
                    else
                        SetVProChElevationSpeedToLow(scanSetting, trace);
                }
                else if (valstatus.HasFlag(ValidationStatus.HorLinesError))
                {
                    double currentDeltaAz = scanParameters.GetWindow(0.0).DeltaAz;
                    // Counts the lines needed for the window's azimuth span at the current
                    // horizontal step and distance, then replaces the step with
                    // GetMaximalAllowedResolution's value for that count. The vertical branch does
                    // the same with elevation.
                    int horLines = Data.RangeScan.GetLineCount(scanSetting.Distance, scanSetting.HorizontalResolution, currentDeltaAz);
                    double newResolution = GetMaximalAllowedResolution(scanSetting.HorizontalResolution, horLines);
                    scanSetting.HorizontalResolution = newResolution;
                }
                else if (valstatus.HasFlag(ValidationStatus.VertLinesError))
                {
                    double currentDeltaEl = scanParameters.GetWindow(0.0).DeltaEl;
                    int vertLines = Data.RangeScan.GetLineCount(scanSetting.Distance, scanSetting.VerticalResolution, currentDeltaEl);
                    double newResolution = GetMaximalAllowedResolution(scanSetting.VerticalResolution, vertLines);
                    scanSetting.VerticalResolution = newResolution;
                }
                else if (valstatus.HasFlag(ValidationStatus.DistanceError))
                {
                    if (trace)
                        Tracer.TraceInformation("CustomScanParameters Validation Result = {0}", valstatus);

                    // Stretches the scan window using this transformation's own Distance and
                    // resolution properties rather than scanSetting's fields. The setting itself
                    // is left unchanged in this pass.
                    scanParameters.StretchWindow(Distance, HorizontalResolution, VerticalResolution);
                    
                }
                
                
            } while (numberOfAttemps++ < 20);

            // Reached either by the break on Ok or by running out of attempts. In the second case
            // the last status is traced as an error and thrown, and any corrections already made
            // to scanSetting stay in place.
            if (!valstatus.HasFlag(ValidationStatus.Valid))
            {
                Tracer.TraceEvent(TraceEventType.Error, 0, "GetValidatedCustomScanSettings Failed: {0}", valstatus);
                throw new System.Exception(string.Format("GetValidatedCustomScanSettings Failed: {0}", valstatus));
            }

            return scanSetting;
        }

        private void 
            SetVProChElevationSpeedToLow(Alrinor.Scanning.Measurement.ScanSetting scanSetting, bool trace)
        {
           
			// Replaces the vertical step with one increment coarser at the same distance; the
			// trace prints it with four decimals, for example 0.0102m@20m.
			AngularResolution elStep = GetIncreasedResolution(scanSetting.VerticalResolution, scanSetting.Distance);

            scanSetting.VerticalResolution = elStep.DistanceStep.Meters;

            if (trace)
            Tracer.TraceEvent(TraceEventType.Information,0, string.Format("Sensorboard declined resolution parameter: El speed to low -> new value: {0:F4}m@{1}m", scanSetting.VerticalResolution, scanSetting.Distance));
            
        }

        private void 
            SetVProChAzimuthSpeedToLow(Alrinor.Scanning.Measurement.ScanSetting scanSetting, bool trace)
        {
            // Get the Step-sizes
			AngularResolution azStep = GetIncreasedResolution(scanSetting.HorizontalResolution, scanSetting.Distance);

            // Use the angle-based deltaAz
            scanSetting.HorizontalResolution = azStep.DistanceStep.Meters;

            if (trace)
            Tracer.TraceEvent(TraceEventType.Information,0,string.Format("Sensorboard declined resolution parameter: Az speed to low -> new value: {0:F4}m@{1}m", scanSetting.HorizontalResolution, scanSetting.Distance));
            
        }

        /// <summary>
        /// Worked example, taking the angle as step divided by distance: 10 mm at 20 m is 0.5 mrad.
        /// The increment of 0.1 mm at 10 m adds 0.01 mrad, giving 0.51 mrad. Reprojected to 20 m
        /// that is about 10.2 mm, before CheckResolutionLimit limits it.
        /// </summary>
        private AngularResolution 
            GetIncreasedResolution(double startStep, double startMeasDistance)
        {
            // The current step at its distance is expressed as an angular resolution, so steps
            // defined at different distances can be added.
            var resSettings = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(startStep), Alrinor.Scanning.Distance.FromMeters(startMeasDistance));

            // rangeadd from standard setting
            var resAdd = new AngularResolution(Alrinor.Scanning.Distance.FromMilliMeters(0.1), Alrinor.Scanning.Distance.FromMeters(10.0));

            // add to current res
            var resAddCombined = new AngularResolution(resSettings.AngleStep + resAdd.AngleStep);

            // The trace reports the combined step at 10 m, the distance the increment was defined
            // at, before it is reprojected to the measurement distance.
            Tracer.TraceEvent(TraceEventType.Information, 0, "AdjustScanSettingsForSB: => {0}",
                              resAddCombined.ReprojectDistance(Alrinor.Scanning.Distance.FromMeters(10.0)));
            //reproject angular resolution to the measurement distance
            resAddCombined = resAddCombined.ReprojectDistance(Alrinor.Scanning.Distance.FromMeters(startMeasDistance));

            // give back the limited values
            return CheckResolutionLimit(resAddCombined.DistanceStep.Meters, startMeasDistance, true);
        }

        #endregion
    }
}

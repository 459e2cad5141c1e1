/*
 * Wraps one ScanSetting of a ScanParameter as a bindable view model. Getters read the live
 * setting. The distance, resolution and quality setters edit a CloneT copy, correct it in
 * FindCorrectParameters and copy the result back in ApplyNewScanParameters. The correction clamps
 * both resolutions between the static limits and lowers the quality index while Calculations
 * yields QualityType9M. Derived classes choose the setting through Settings, GetScanSetting and
 * ScanSettingType. The constructor subscribes to the live setting's SettingsChanged, which is
 * passed on as PropertyChanged only while this setting is active, and Dispose removes that
 * subscription.
 */
namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    /// <summary>
    /// proxy class for the <see cref="Alrinor.Scanning.Measurement.ScanSetting"/> class
    /// </summary>
    /// <seealso cref="INotifyPropertyChanged"/>
    public abstract class ScanSettingsTransformation : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// all scan parameters and matching search settings trace information
        /// </summary>
        public static readonly TraceSource Tracer = new TraceSource("RESPARAM");

        /// <summary>
        /// Stored as a constant value of 10.0, the same figure used as the reference distance in
        /// meters of both static resolution limits below.
        /// </summary>
        protected const double DefaultResolutionDistance = 10.0;

        /// <summary>
        /// specifies which scan setting of the scan parameters is represented, no need for changes from outside
        /// </summary>
        protected ScanSettingType ScanSettingType;
        /// <summary>
        /// field for object that handles interaction between hardware and software
        /// </summary>
        protected readonly ScanParameter ScanParameter;
        /// <summary>
        /// field for specifying distant unit (f.e. <see cref="DistanceUnit.Meter"/>)
        /// </summary>
        protected readonly DistanceUnit DistanceUnit;

        /// <summary>
        /// limit of the finest allowed resolution
        /// </summary>
        protected static readonly AngularResolution HighResolutionLimit = new AngularResolution(Alrinor.Scanning.Distance.FromMilliMeters(0.4), Alrinor.Scanning.Distance.FromMeters(10.0));
        /// <summary>
        /// limit of the coarsest allowed resolution
        /// </summary>
        protected static readonly AngularResolution LowResolutionLimit = new AngularResolution(Alrinor.Scanning.Distance.FromMilliMeters(100.0), Alrinor.Scanning.Distance.FromMeters(10.0));

        /// <summary>
        /// Static, so it is shared by every instance. Each constructor call replaces it, and all
        /// static helpers in this class read the value set most recently.
        /// </summary>
        protected static IQualityCalulations Calculations;

        /// <summary>
        /// Guard that lets Dispose(bool) unsubscribe from SettingsChanged only once, so repeated
        /// Dispose calls do nothing.
        /// </summary>
        private bool disposed;

        /// <summary>
        /// Passed as the customSettings argument of FindCorrectParameters by every setter and by
        /// AvailableQualities.
        /// </summary>
        private bool letSensorBoardVerifyChanges;

        /// <summary>
        /// <see cref="INotifyPropertyChanged"/> implementation
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The live setting this instance represents, read by every getter. The constructor
        /// subscribes to its SettingsChanged event, so it must already be usable while the base
        /// constructor runs.
        /// </summary>
        protected abstract ScanSetting Settings { get; }

        /// <summary>
        /// Selects this instance's setting from any ScanParameter. It is applied both to CloneT
        /// copies, so edits stay off the live data, and to the live ScanParameter in
        /// ApplyNewScanParameters.
        /// </summary>
        protected abstract ScanSetting GetScanSetting(ScanParameter scanParameter);

        /// <summary>
        /// RecalculateScanParameters forces this to ResolutionReferenceDistance.Distance when
        /// switching to an extended range scan mode.
        /// </summary>
        public abstract ResolutionReferenceDistance ReferenceDistanceOption { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ScanSettingsTransformation(ScanParameter scanParameter, IQualityCalulations calculations, DistanceUnit distanceUnit)
        {
            this.ScanParameter = scanParameter;
            // Assigns the shared static field, so constructing any instance changes the
            // calculations used by all others.
            Calculations = calculations;
            this.DistanceUnit = distanceUnit;
            // Subscribing here ties this object's lifetime to the setting's event list until
            // Dispose removes the handler.
            this.Settings.SettingsChanged += this.OnScanSettingsChanged;
        }

        public bool LetSensorBoardVerifyChanges
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.letSensorBoardVerifyChanges;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.letSensorBoardVerifyChanges = value;
            }
        }

        /// <summary>
        /// updates the <see cref="ScanSettingsTransformation"/> for changes on runtime
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnScanSettingsChanged()
        {
            // Settings that are not the active one change silently. Bindings only refresh for the
            // setting the scanner currently uses.
            if (this.ScanSettingsIsActiveScanSettings())
            {
                this.OnPropertyChanged("ResolutionType");
                this.OnPropertyChanged("Distance");
                this.OnPropertyChanged("HorizontalResolution");
                this.OnPropertyChanged("VerticalResolution");
                this.OnPropertyChanged("QualityIndex");
                this.OnPropertyChanged("OverviewRangeScanMode");
                this.OnPropertyChanged("ResolutionInfo");
                this.OnPropertyChanged("ResolutionIndex");
                // AvailableQualities is raised as well, because its value is recomputed from the
                // current parameters on every read.
                this.OnPropertyChanged("AvailableQualities");
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected bool ScanSettingsIsActiveScanSettings()
        {
            // ScanSettingType is never assigned in this class, so a derived class must set it for
            // this comparison to match.
            return this.ScanSettingType == ScanParameter.ActiveScanSetting;
        }

        /// <summary>
        /// exposes the field <see cref="ScanSetting.ResolutionType"/>
        /// </summary>
        public ResolutionType ResolutionType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.ResolutionType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.Settings.ResolutionType = value;
            }
        }

        public double Distance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.Distance;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Returning here keeps the live settings untouched. No copy is made and nothing is
                // applied.
                if (value == 0) // 0 indicates error
                {
                    return;
                }

                // The edit happens on a CloneT copy of the whole ScanParameter, so the live data
                // only changes in one step through ApplyNewScanParameters after correction.
                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);
                settingsForChange.Distance = value;

                // Passing the current QualityIndex keeps the quality where the new distance allows
                // it. Otherwise VerifyQualityIndexVsResolution lowers it step by step.
                settingsForChange = this.FindCorrectParameters(paramsForChange, settingsForChange, this.QualityIndex, this.LetSensorBoardVerifyChanges);

                this.ApplyNewScanParameters(settingsForChange);
            }
        }

        public TaskType TaskType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.TaskType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // An unchanged task type returns early, so no parameters are re-applied.
                if (value == this.Settings.TaskType)
                {
                    return;
                }

                // The task type is written straight to the live setting before cloning, so the
                // clone already carries it. The values re-applied afterwards are the current ones,
                // and no correction step runs.
                this.Settings.TaskType = value;

                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);

                this.ApplyNewScanParameters(settingsForChange);
            }
        }

        public double VerticalResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.VerticalResolution;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == 0) // 0 indicates error
                {
                    return;
                }

                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);

                // Only the vertical value is replaced. FindCorrectParameters then clamps both
                // resolutions and derives the quality type from the corrected vertical resolution.
                settingsForChange.VerticalResolution = value;

                settingsForChange = this.FindCorrectParameters(paramsForChange, settingsForChange, this.QualityIndex, this.LetSensorBoardVerifyChanges);

                this.ApplyNewScanParameters(settingsForChange);
            }
        }

        public double HorizontalResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.Settings.HorizontalResolution;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value == 0) // 0 indicates error
                {
                    return;
                }

                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);

                // The horizontal value is clamped as well, but the quality check in
                // FindCorrectParameters uses the vertical resolution, so this change alone does
                // not lower the quality index.
                settingsForChange.HorizontalResolution = value;

                settingsForChange = this.FindCorrectParameters(paramsForChange, settingsForChange, this.QualityIndex, this.LetSensorBoardVerifyChanges);

                this.ApplyNewScanParameters(settingsForChange);
            }
        }

        public int MaxResolutionIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The index range depends on the range scan mode. Standard and Medium allow 0 to
                // 6, Long allows 3 to 6 and Short allows 3 to 5. Any other mode throws in both
                // this property and MinResolutionIndex.
                switch (this.Settings.RangeScanMode)
                {
                    case RangeScanMode.Standard:
                    case RangeScanMode.Medium:
                    case RangeScanMode.Long:
                        return 6;

                    case RangeScanMode.Short:
                        return 5;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public int MinResolutionIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Standard and Medium start at 0, Long and Short at 3. For Short the usable range
                // is therefore 3 to 5, for example.
                switch (this.Settings.RangeScanMode)
                {
                    case RangeScanMode.Standard:
                    case RangeScanMode.Medium:
                        return 0;
                    case RangeScanMode.Long:
                    case RangeScanMode.Short:
                        return 3;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyNewScanParameters(ScanSetting scanSetting)
        {
            Tracer.TraceEvent(TraceEventType.Information, 0, "Apply new parameters");

            // The target is the setting inside the live ScanParameter, not the corrected copy
            // passed in. Change receives all eight values at once, together with whether this
            // setting is the active one.
            var scanSettings = this.GetScanSetting(this.ScanParameter);
            scanSettings.Change(
                scanSetting.Distance,
                scanSetting.HorizontalResolution,
                scanSetting.VerticalResolution,
                scanSetting.ResolutionType,
                scanSetting.QualityType,
                scanSetting.ResolutionReferenceDistance,
                scanSetting.RangeScanMode,
                this.ScanSettingsIsActiveScanSettings());
        }

        public int AvailableQualities
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Works on a fresh copy every time it is read, so reading it never changes the
                // live settings.
                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);

                // Requests quality index 1 and returns the index that survives correction for the
                // current distance and resolutions. It is 1, or lower if Calculations yields
                // QualityType9M at index 1.
                settingsForChange = this.FindCorrectParameters(paramsForChange, settingsForChange, 1, this.LetSensorBoardVerifyChanges);

                return Calculations.GetQualityIndex(settingsForChange);
            }
        }

        public virtual int QualityIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Computed on each read from the live setting through Calculations. No value is
                // stored here.
                var matchingResultQualityIndex = Calculations.GetQualityIndex(this.Settings);
                return matchingResultQualityIndex;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                var paramsForChange = this.ScanParameter.CloneT();
                var settingsForChange = this.GetScanSetting(paramsForChange);

                // The requested value may come back lower: VerifyQualityIndexVsResolution
                // decrements it while Calculations returns QualityType9M for the corrected
                // vertical resolution.
                settingsForChange = this.FindCorrectParameters(paramsForChange, settingsForChange, value, this.LetSensorBoardVerifyChanges);

                this.ApplyNewScanParameters(settingsForChange);
            }
        }

        public virtual int ResolutionIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Derived from the horizontal resolution through Calculations, so it follows any
                // change of HorizontalResolution.
                return Calculations.GetResolutionIdx(this.HorizontalResolution);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Setting the index the current resolution already maps to does nothing, so no
                // Change call and no notification occur.
                if (value == this.ResolutionIndex)
                {
                    return;
                }

                // The index selects a resolution in meters from SupportedResolutionsTable. That
                // value becomes both the horizontal and the vertical resolution.
                this.OnNewResolutionIndex(Calculations.SupportedResolutionsTable[value]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnNewResolutionIndex(double res)
        {
            // Read before Change, so the quality index is taken from the settings as they were
            // before the new resolution.
            var initialQiOfActiveScanParam = this.QualityIndex;

            var currentResolutionAfterChange = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(res), Alrinor.Scanning.Distance.FromMeters(this.Settings.Distance));
            // Lowers that index until Calculations stops returning QualityType9M for the new
            // resolution at the current distance and range scan mode.
            var qualityIndex = VerifyQualityIndexVsResolution(initialQiOfActiveScanParam, currentResolutionAfterChange, this.Settings.RangeScanMode);

            // Unlike the property setters, this writes directly to the live Settings without a
            // copy and without the CheckResolutionLimit clamping. Resolution table values are
            // applied as they stand.
            this.Settings.Change(
                this.Settings.Distance,
                res,
                res,
                this.Settings.ResolutionType,
                Calculations.GetQualityType(qualityIndex, currentResolutionAfterChange, this.Settings.RangeScanMode),
                this.Settings.ResolutionReferenceDistance,
                this.Settings.RangeScanMode,
                this.ScanSettingsIsActiveScanSettings());

            // Raised explicitly here in addition to anything the SettingsChanged handler raises
            // for the active setting.
            this.OnPropertyChanged("ResolutionInfo");
        }

        public virtual string ResolutionInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Always uses the vertical resolution and the distance format, whatever the
                // ResolutionReferenceDistance. ResolutionInfoString uses the horizontal resolution
                // and switches on the reference distance.
                return ResolutionAtDistanceInfoString(this.DistanceUnit, this.VerticalResolution, this.Distance);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ResolutionInfoString(DistanceUnit distanceUnit, ScanSetting scanSetting)
        {
            switch (scanSetting.ResolutionReferenceDistance)
            {
                case ResolutionReferenceDistance.Object:
                    return ResolutionAtObjectInfoString(distanceUnit, scanSetting.HorizontalResolution);
                case ResolutionReferenceDistance.Distance:
                // Any reference distance other than Object, Distance included, falls back to the
                // resolution-at-distance format.
                default:
                    return ResolutionAtDistanceInfoString(distanceUnit, scanSetting.HorizontalResolution, scanSetting.Distance);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ResolutionAtDistanceInfoString(DistanceUnit distanceUnit, double resolution, double distance)
        {
            // Inputs are in meters. 39.370 converts meters to inches, and dividing by 12 gives
            // feet. For example, 0.006 m at 10 m gives "0.24in@33ft" for FeetUS and "6.0mm@10m"
            // for Meter. Units without a case throw NotImplementedException.
            switch (distanceUnit)
            {
                case DistanceUnit.FeetUS: // inch, feet(@), distance
                    return string.Format("{0:0.00}in@{1:F0}ft", resolution * 39.370, distance * 39.370 / 12);
                case DistanceUnit.FeetInt: // inch, feet (@), distance
                    return string.Format("{0:0.00}in@{1:F0}fi", resolution * 39.370, distance * 39.370 / 12);
                case DistanceUnit.Meter: // mm, meter(@), distance
                    return string.Format("{0:0.0}mm@{1:0.#}m", resolution * 1000, distance);
                default:
                    throw new NotImplementedException(distanceUnit.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ResolutionAtObjectInfoString(DistanceUnit distanceUnit, double resolution)
        {
            // Only the translated text is used after the @. The distance is not part of this
            // format, so 0.006 m in Meter gives "6mm@" followed by that text.
            var objectAtdetailScanResolutionTranslated = StringTable.Translate("Object@DetailScanResolution");
            switch (distanceUnit)
            {
                case DistanceUnit.FeetUS: // inch
                    return string.Format("{0:0.00}in@{1}", resolution * 39.370, objectAtdetailScanResolutionTranslated);
                case DistanceUnit.FeetInt: // inch, feet international
                    return string.Format("{0:0.00}in@{1}", resolution * 39.370, objectAtdetailScanResolutionTranslated);
                case DistanceUnit.Meter: // mm
                    return string.Format("{0:0}mm@{1}", resolution * 1000, objectAtdetailScanResolutionTranslated);
                default:
                    throw new NotImplementedException(distanceUnit.ToString());
            }
        }

        public QualityType QualityType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Checks the current index against the current vertical resolution and distance,
                // so the type returned is never QualityType9M unless the loop reaches that index.
                return this.QualityTypeFromIndex(this.QualityIndex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// by default, no restriction in unit conversion is enforced
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual ScanSetting FindCorrectParameters(ScanParameter copiedScanParameters, ScanSetting copiedActiveScanSettings, int requestedQualityIndex, bool customSettings, bool trace = true)
        {
            // Mutates and returns the same copy it receives, so callers must pass a clone and not
            // the live setting. Both resolutions are clamped against the copy's own distance, and
            // the quality type is then set from the requested index.
            Tracer.TraceEvent(TraceEventType.Information, 0, "GetParameters");

            // The clamped AngularResolution is kept, because its vertical value also feeds the
            // quality check below.
            var correctedResolutionVertical = this.CheckResolutionLimit(copiedActiveScanSettings.VerticalResolution, copiedActiveScanSettings.Distance, trace);
            copiedActiveScanSettings.VerticalResolution = correctedResolutionVertical.DistanceStep.Meters;

            var correctedResolutionHorizontal = this.CheckResolutionLimit(copiedActiveScanSettings.HorizontalResolution, copiedActiveScanSettings.Distance, trace);
            copiedActiveScanSettings.HorizontalResolution = correctedResolutionHorizontal.DistanceStep.Meters;

            var rangeScanMode = copiedActiveScanSettings.RangeScanMode;
            // The trace flag is passed on, so callers can suppress the quality adaptation messages
            // as well as the limit messages.
            var currentQualityIndex = VerifyQualityIndexVsResolution(requestedQualityIndex, correctedResolutionVertical, rangeScanMode, trace);
            var currentQualityType = Calculations.GetQualityType(currentQualityIndex, correctedResolutionVertical, rangeScanMode);

            copiedActiveScanSettings.QualityType = currentQualityType;

            return copiedActiveScanSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private QualityType QualityTypeFromIndex(int qualityIndexToCheck)
        {
            // Uses the live vertical resolution and distance, not any pending copy.
            var currentResolution = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(this.VerticalResolution), Alrinor.Scanning.Distance.FromMeters(this.Distance));
            var qualityIndex = VerifyQualityIndexVsResolution(qualityIndexToCheck, currentResolution, this.Settings.RangeScanMode);
            return Calculations.GetQualityType(qualityIndex, currentResolution, this.Settings.RangeScanMode);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static int VerifyQualityIndexVsResolution(int qualityIndex, AngularResolution resolution, RangeScanMode rangeScanMode, bool trace = true)
        {
            // Decrements the index by one per step until Calculations returns a type other than
            // QualityType9M. For example, if index 4 gives 9M and index 3 does not, the result is
            // 3, with one trace message per step.
            while (Calculations.GetQualityType(qualityIndex, resolution, rangeScanMode) == QualityType.QualityType9M)
            {
                qualityIndex -= 1;
                if (trace)
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "System declined resolution parameter: quality will be adapted");
                }
            }

            return qualityIndex;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static void DecreaseQualityIndex(ScanSetting scanSettings, bool trace)
        {
            // The next lower quality type comes from AtObjectQualityCalculations, using the
            // horizontal resolution and distance, and replaces the type on the setting passed in.
            scanSettings.QualityType = AtObjectQualityCalculations.GetNextLowerQualityType(Calculations, scanSettings.HorizontalResolution, scanSettings.Distance, scanSettings.QualityType, scanSettings.RangeScanMode);

            if (trace)
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, string.Format("Sensorboard declined WFD parameter: QualityIndex -> new value: {0}", Calculations.GetQualityIndex(scanSettings)));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected static double GetMaximalAllowedResolution(double distanceStep, int numberOfPoints)
        {
            // Scales the point count times the step by 65534. For example, 1000 points at a 0.01
            // step give 10 / 65534, about 0.000153.
            return (numberOfPoints * distanceStep) / 65534;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AngularResolution CheckResolutionLimit(double distanceStep, double distance, bool trace = true)
        {
            // Built from the step and distance in meters, so it can be compared with the static
            // limits through the AngularResolution operators.
            var currentResolution = new AngularResolution(Alrinor.Scanning.Distance.FromMeters(distanceStep), Alrinor.Scanning.Distance.FromMeters(distance));

            // The high limit is tested first. If it was applied, the low limit test below runs on
            // the replaced value.
            if (currentResolution >= HighResolutionLimit)
            {
                // with current distance, reproject lower limit of allowed resolution, if reached
                currentResolution = new AngularResolution(HighResolutionLimit).ReprojectDistance(currentResolution.Distance);
                if (trace)
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "System declined resolution parameter: highest allowed resolution value reached");
                }
            }

            if (currentResolution <= LowResolutionLimit)
            {
                // with current distance, reproject upper limit of allowed resolution, if reached
                currentResolution = new AngularResolution(LowResolutionLimit).ReprojectDistance(currentResolution.Distance);
                if (trace)
                {
                    Tracer.TraceEvent(TraceEventType.Information, 0, "System declined resolution parameter: lowest allowed resolution value reached ");
                }
            }

            return currentResolution;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RecalculateScanParameters(RangeScanMode newRangeScanMode)
        {
            // Runs first so the resolution already fits the new mode before the quality type is
            // chosen for it.
            this.CorrectResolution(newRangeScanMode);
            var normalizedResolution = ScanSetting.GetNormalizedResolution(this.Settings.HorizontalResolution, this.Settings.Distance);
            var qualityIndex = this.QualityIndex;
            var qualityType = Calculations.GetQualityType(qualityIndex, normalizedResolution, newRangeScanMode);

            // Unlike VerifyQualityIndexVsResolution, this loop stops at index 0, so the type can
            // remain QualityType9M if index 0 still yields it.
            while (qualityType == QualityType.QualityType9M && qualityIndex > 0)
            {
                qualityIndex--;
                qualityType = Calculations.GetQualityType(qualityIndex, normalizedResolution, newRangeScanMode);
            }

            this.Settings.QualityType = qualityType;

            // Extended modes only keep the resolution-at-distance reference. Other modes leave
            // ReferenceDistanceOption as it was.
            if (newRangeScanMode.IsExtendedMode())
            {
                this.ReferenceDistanceOption = ResolutionReferenceDistance.Distance;
            }

            // The mode is written last, after the quality and the reference distance have been
            // prepared for it. The four notifications below then refresh the bound values.
            this.Settings.RangeScanMode = newRangeScanMode;
            this.OnPropertyChanged("QualityIndex");
            this.OnPropertyChanged("MaxResolutionIndex");
            this.OnPropertyChanged("MinResolutionIndex");
            this.OnPropertyChanged("ResolutionInfo");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CorrectResolution(RangeScanMode rangeScanMode)
        {
            // The resolution is normalized with the current distance, and the mode's bounds are
            // then compared in meters.
            var normalizedResolution = ScanSetting.GetNormalizedResolution(this.Settings.HorizontalResolution, this.Settings.Distance);
            // Here the "highest" resolution is the smallest step allowed. A smaller step raises
            // it, and a larger step than the lowest resolution lowers it.
            var highestAllowedResolution = rangeScanMode.GetHighestResolution();
            // Read once, so both checks compare the original value. For example, with bounds 0.001
            // and 0.05, a step of 0.0005 is set to 0.001 and the second test (0.0005 > 0.05) is
            // false.
            var currentResolutionMeters = normalizedResolution.DistanceStep.Meters;

            if (currentResolutionMeters < highestAllowedResolution)
            {
                this.Settings.SetResolution(highestAllowedResolution);
            }

            var lowestAllowedResolution = rangeScanMode.GetLowestResolution();

            if (currentResolutionMeters > lowestAllowedResolution)
            {
                this.Settings.SetResolution(lowestAllowedResolution);
            }
        }

        /// <summary>
        /// deactivate events etc.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            this.Dispose(true);
            // GC.SuppressFinalize tells the runtime not to run a finalizer for this object after
            // explicit disposal.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// deactivate events etc.
        /// </summary>
        /// <param name="disposing"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
            {
                return;
            }

            // Removes the handler added in the constructor, so the setting no longer holds this
            // object or triggers its notifications.
            this.Settings.SettingsChanged -= this.OnScanSettingsChanged;

            this.disposed = true;
        }
    }
}

/*
 * Edits a scan project's environmental correction on a private clone, so the stored settings stay
 * unchanged until the user confirms with OnCont. The input properties (temperature, pressure,
 * ground height, user-defined ppm) clamp their values into fixed ranges and then recompute the
 * derived ppm values. Temperature and pressure feed AtmosphericCorrectionInPpm. Ground height
 * feeds HeightCorrectionInPpm, which is combined with the user-defined value into
 * GeometricCorrectionInPpm. Each derived setter raises its own change notification, and the
 * atmospheric and geometric ones also notify ApplyScaleFactor. OnCont commits the clone to
 * CurrentEnvironmentalCorrection and the scan store only when it differs, then pops the panel.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Runtime.CompilerServices;

    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    public class ScaleFactorVM : ViewModelBase, IAtmosphericCorrection, IGeometricCorrection
    {
        #region Fields

        /// <summary>
        /// Local variable, temporary evaluate result.
        /// </summary>
        private readonly EnvironmentalCorrection local;

        /// <summary>
        /// Local variable, temporary evaluate result.
        /// </summary>
        private double heightCorrectionInPpm;

        /// <summary>
        /// True if the geometric ppm tab is shown
        /// </summary>
        private bool showGeometricPpm = true;

        #endregion

        /// <summary>
        /// Initializes a new instance of the ScaleFactorVM class.
        /// </summary>
        /// <param name="context">The view context.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ScaleFactorVM(IViewContext context)
            : base(context)
        {
            // The constructor works on a clone, so every later setter changes only this copy.
            // Leaving the panel without OnCont leaves CurrentEnvironmentalCorrection as it was.
            // The clone must exist before the two Update calls, because they read their inputs
            // through properties backed by local.
            this.local = this.CurrentEnvironmentalCorrection.CloneT();
            // This fills AtmosphericCorrectionInPpm from the cloned temperature and pressure, so
            // the display matches those inputs from the start.
            this.UpdateAtmosphericCorrectionInPpm();
            // This sets HeightCorrectionInPpm, and its setter cascades into UpdateGeometricPpm, so
            // GeometricCorrectionInPpm is derived as well. If the computed value equals the
            // field's initial 0 within 1e-6, the setter returns early and no geometric
            // recalculation happens here.
            this.UpdateHeightCorrectionInPpm();
            // The selection is derived from the cloned ApplyToScans flag (true gives
            // ScansAndTargets, false gives Targets). The setter writes this same mapping back, so
            // the flag is left unchanged.
            this.GeometricPpmApplication = this.local.ApplyToScans ? GeometricPpmApplication.ScansAndTargets : GeometricPpmApplication.Targets;
        }

        #region IAtmosphericCorrection

        /// <summary>
        /// Gets or sets Temperature in degrees Celsius.
        /// </summary>
        public double TemperatureInGradC
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.TemperatureInGradC;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The tolerance check compares the raw incoming value with the stored clamped
                // value. An out-of-range input that clamps to the current value is therefore still
                // processed again. A NaN input never passes this check, because any comparison
                // with NaN is false.
                if (Math.Abs(this.local.TemperatureInGradC - value) < 1e-6)
                {
                    return;
                }

                // The temperature is clamped to the range -20 to 50; for example 55 becomes 50 and
                // -25 becomes -20. The atmospheric ppm is then recomputed before this property's
                // notification is raised.
                this.local.TemperatureInGradC = PostProcessTemperature(value);
                UpdateAtmosphericCorrectionInPpm();
                OnPropertyChanged("TemperatureInGradC");
            }
        }

        /// <summary>
        /// Gets or sets Pressure in millibar("PSI / 14.50377").
        /// </summary>
        public double PressureInMilliBar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.PressureInMilliBar;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.local.PressureInMilliBar - value) < 1e-6)
                {
                    return;
                }

                // The pressure is clamped to the range 600 to 1060; for example 1100 becomes 1060
                // and 550 becomes 600.
                this.local.PressureInMilliBar = PostProcessPressure(value);
                UpdateAtmosphericCorrectionInPpm();
                OnPropertyChanged("PressureInMilliBar");
            }
        }

        
        #endregion IAtmosphericCorrection

        #region IGeometricCorrection

        /// <summary>
        /// Gets or sets Ground height in meters.
        /// </summary>
        public double GroundHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.GroundHeight;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.local.GroundHeight - value) < 1e-6)
                {
                    return;
                }

                // The height is clamped to the range -2000 to 4000. NaN passes through unchanged
                // and marks the height as unset, and the height correction then counts as 0.
                this.local.GroundHeight = PostProcessHeight(value);
                this.UpdateHeightCorrectionInPpm();
                this.OnPropertyChanged("GroundHeight");
            }
        }

        /// <summary>
        /// Gets or sets User defined geometric correction in PPM.
        /// </summary>
        public double UserDefGeometricCorrectionInPpm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.UserDefGeometricCorrectionInPpm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.local.UserDefGeometricCorrectionInPpm - value) < 1e-6)
                {
                    return;
                }

                // The user value is clamped to ±1000 ppm, and NaN is kept to mean "no user
                // contribution". The combined geometric ppm is then rebuilt from it.
                this.local.UserDefGeometricCorrectionInPpm = PostProcessGeometricPpm(value);
                this.UpdateGeometricPpm();  
                this.OnPropertyChanged("UserDefGeometricCorrectionInPpm");
            }
        }

        /// <summary>
        /// Gets or sets Atmospheric correction in PPM (PartsPerMillion).
        /// </summary>
        public double AtmosphericCorrectionInPpm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.AtmosphericCorrectionInPpm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.local.AtmosphericCorrectionInPpm - value) < 1e-6)
                {
                    return;
                }

                // This value is stored without clamping. Any later temperature or pressure change
                // recalculates it and overwrites a value set directly here.
                this.local.AtmosphericCorrectionInPpm = value;
                this.OnPropertyChanged("AtmosphericCorrectionInPpm");
                // ApplyScaleFactor depends on the whole correction object, so it is re-announced
                // whenever a derived ppm value changes.
                this.OnPropertyChanged("ApplyScaleFactor");
            }
        }

        /// <summary>
        /// Gets or sets Geometric correction in PPM (PartsPerMillion).
        /// </summary>
        public double HeightCorrectionInPpm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Unlike the other values, the height correction lives only in this view model and
                // is not stored in local. The clone carries just GroundHeight and the combined
                // GeometricCorrectionInPpm.
                return this.heightCorrectionInPpm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.heightCorrectionInPpm - value) < 1e-6)
                {
                    return;
                }

                this.heightCorrectionInPpm = value;
                // The combined geometric ppm is recomputed here because it is the sum of this
                // value and the user-defined part.
                this.UpdateGeometricPpm();
                this.OnPropertyChanged("HeightCorrectionInPpm");
            }
        }

        /// <summary>
        /// Gets or sets Geometric correction in PPM (PartsPerMillion).
        /// </summary>
        public double GeometricCorrectionInPpm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.GeometricCorrectionInPpm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (Math.Abs(this.local.GeometricCorrectionInPpm - value) < 1e-6)
                {
                    return;
                }

                // As with the atmospheric value, a later change to GroundHeight or
                // UserDefGeometricCorrectionInPpm rebuilds this value and replaces a directly set
                // one.
                this.local.GeometricCorrectionInPpm = value;
                this.OnPropertyChanged("GeometricCorrectionInPpm");
                this.OnPropertyChanged("ApplyScaleFactor");
            }
        }

        /// <summary>
        /// Gets a value indicating whether Apply to all scans or Apply to all scans only.
        /// </summary>
        public bool ApplyToScans
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.local.ApplyToScans;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                // No change notification is raised here. The flag is only changed through the
                // GeometricPpmApplication setter, which raises its own notification.
                this.local.ApplyToScans = value;
            }
        }

        
        #endregion ICorrectionInfo

        #region others

        /// <summary>
        /// Gets a value indicating whether it enabled to perform atmospheric or geometric corrections.
        /// </summary>
        public override bool ApplyScaleFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This is true whenever the working copy differs from
                // EnvironmentalCorrection.LsaCorrection, as decided by that type's Equals.
                return !this.local.Equals(EnvironmentalCorrection.LsaCorrection);
            }
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether showGeometricPpm.
        /// </summary>
        public bool ShowGeometricPpm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.showGeometricPpm;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.showGeometricPpm == value)
                {
                    return;
                }

                this.showGeometricPpm = value;
                OnPropertyChanged("ShowGeometricPpm");
            }
        }

        /// <summary>
        /// Gets or sets Remember scans and targets checkbox.
        /// </summary>
        public GeometricPpmApplication GeometricPpmApplication
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.geometricPpmApplication;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this.geometricPpmApplication == value)
                {
                    return;
                }

                this.geometricPpmApplication = value;
                // This keeps the persisted flag in step with the selection: ScansAndTargets gives
                // true, and every other value gives false.
                this.ApplyToScans = this.GeometricPpmApplication == GeometricPpmApplication.ScansAndTargets;
                this.OnPropertyChanged("GeometricPpmApplication");
            }
        }

        #region Commands predicate handlers

        /// <summary>
        /// Can the sender call OnSetPpmToZero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanSetPpmToZero()
        {
            // The predicate is unconditional, so the reset command is always enabled.
            return true;
        }

        /// <summary>
        ///  Sets the ppm to zero.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSetPpmToZero()
        {
            if (!this.OnCanSetPpmToZero())
            {
                return;
            }

            // Each value goes through its public setter, so clamping and recalculation run as for
            // user input. The resulting atmospheric ppm comes from ScaleFactorCalculator for 12
            // and 1013.25.
            this.TemperatureInGradC = 12;
            this.PressureInMilliBar = 1013.25;
            // NaN turns the height correction into 0. If it was already 0, the
            // HeightCorrectionInPpm setter returns early, so the next line is what then refreshes
            // the geometric ppm.
            this.GroundHeight = double.NaN;
            // With both geometric inputs NaN, UpdateGeometricPpm yields the height correction
            // alone, which is 0, so GeometricCorrectionInPpm ends at 0.
            this.UserDefGeometricCorrectionInPpm = double.NaN;
        }

        /// <summary>
        /// Can the sender call OnCont.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            // The predicate is unconditional, so the guard below never returns early.
            return true;
        }

        /// <summary>
        /// Saves values and update scanstore.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            if (!this.OnCanCont())
            {
                return;
            }

            // The store is written only when the working copy actually differs from the current
            // correction, so confirming without edits causes no store update.
            if (!this.local.Equals(this.CurrentEnvironmentalCorrection))
            {
                this.CurrentEnvironmentalCorrection = this.local;
                // The scan store update is keyed by the current project's id.
                this.ScanStore.Update(this.CurrentProject.Id, this.CurrentEnvironmentalCorrection);
            }

            // The panel is popped in both cases, whether or not anything was saved.
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Switch to GeometricPpm tab when it is collapsed and vice versa.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnSwitchGeometricPpmTab()
        {
            // This flips the flag, and the tab name below follows the new value.
            this.ShowGeometricPpm = this.ShowGeometricPpm ? false : true;
            this.TabName = this.ShowGeometricPpm ? "GeometricPpm" : "GeometricScale";
        }

        #endregion

        

        #region private methods

        /// <summary>
        /// Updates the AtmosphericCorrectionInPpm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateAtmosphericCorrectionInPpm()
        {
            // Humidity is not editable on this panel, so a constant 60 is always passed to the
            // calculation.
            const double HumidityFixed = 60;
            // The scanner's wavelength is converted from nanometres to micrometres before the
            // calculation; for example 1000 nm becomes 1.0.
            double waveLengthFixed = FeatureTableHelper.Get(Environment.ScannerType).LaserWavelengthInNanoMeter / 1000.0;

            // Assigning through the property raises change notifications for
            // AtmosphericCorrectionInPpm and ApplyScaleFactor when the result changes by at least
            // 1e-6.
            this.AtmosphericCorrectionInPpm = ScaleFactorCalculator.CalculateAtmosphericCorrectionInPpm(this.TemperatureInGradC, this.PressureInMilliBar, HumidityFixed, waveLengthFixed);
        }

        /// <summary>
        /// Updates the HeightCorrectionInPpm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateHeightCorrectionInPpm()
        {
            // An unset (NaN) ground height contributes 0 ppm instead of being passed to the
            // calculator.
            this.HeightCorrectionInPpm = double.IsNaN(this.GroundHeight) ? 0.0 : ScaleFactorCalculator.CalculateGeometricCorrectionInPpm(this.GroundHeight);
        }

        /// <summary>
        /// Updates the GeometricCorrectionInPpm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateGeometricPpm()
        {
            // This combines the two geometric parts. For example, a height correction of 2.5 and a
            // user value of 1.0 give 3.5, while a NaN user value gives 2.5 alone.
            this.GeometricCorrectionInPpm = double.IsNaN(this.UserDefGeometricCorrectionInPpm) ? this.HeightCorrectionInPpm : this.HeightCorrectionInPpm + this.UserDefGeometricCorrectionInPpm;
        }

        /// <summary>
        /// Checks the temperature bounds.
        /// </summary>
        /// <param name="value">Temperature</param>
        /// <returns>Posrt-processed temperature</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PostProcessTemperature(double value)
        {     
            // Both comparisons are false for NaN, so a NaN temperature is returned unchanged; the
            // same holds for the other PostProcess methods.
            if (value > 50.0)
            {
                return 50.0;
            }

            if (value < -20.0)
            {
                return -20.0;
            }

            return value;
        }

        /// <summary>
        /// Checks the pressure bounds.
        /// </summary>
        /// <param name="value">Pressure</param>
        /// <returns>Posrt-processed pressure</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PostProcessPressure(double value)
        {
            if (value > 1060.0)
            {
                return 1060.0;
            }

            if (value < 600.0)
            {
                return 600.0;
            }

            return value;
        }

        /// <summary>
        /// Checks the height bounds.
        /// </summary>
        /// <param name="value">Height</param>
        /// <returns>Posrt-processed height</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PostProcessHeight(double value)
        {
            // Letting NaN through here is what allows OnSetPpmToZero to clear the ground height.
            if (value > 4000.0)
            {
                return 4000.0;
            }

            if (value < -2000.0)
            {
                return -2000.0;
            }

            return value;
        }

        /// <summary>
        /// Checks the geometric ppm bounds.
        /// </summary>
        /// <param name="value">Geometric ppm</param>
        /// <returns>Posrt-processed geometric ppm</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double PostProcessGeometricPpm(double value)
        {
            // The bounds are symmetric at ±1000 ppm; for example -1200 becomes -1000.
            if (value > 1000.0)
            {
                return 1000.0;
            }

            if (value < -1000.0)
            {
                return -1000.0;
            }

            return value;
        }
        #endregion

        /// <summary>
        /// This is the backing field for GeometricPpmApplication. It holds the enum's default value
        /// until the constructor assigns the selection derived from local.ApplyToScans.
        /// </summary>
        private GeometricPpmApplication geometricPpmApplication;
    }
}

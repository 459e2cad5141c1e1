namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Linq;

    /// <summary>
    /// Shows the calculation result of a setup on a known backsight.
    /// </summary>
    public sealed class KnownBacksightResultVM : SingleBackSightResultVM
    {
        private double targetHeight;
        private double instrumentHt;

        /// <summary>
        /// Initializes a new instance of the <see cref="KnownBacksightResultVM"/> class.
        /// </summary>
        public KnownBacksightResultVM(IViewContext context) : base(context)
        {
            this.TabName = "TargetList";
        }

        /// <summary>
        /// Gets or sets the target height.
        /// </summary>
        public double TargetHeight
        {
            get => this.targetHeight;

            set
            {
                if (Math.Abs(this.targetHeight - value) < 0.001)
                {
                    return;
                }

                this.targetHeight = value;
                this.Result.ChangeTargetHeight(this.Result.Backsights[0].Target.Id, this.targetHeight);
                this.OnPropertyChanged(nameof(KnownBacksightResultVM.TargetHeight));
                this.OnPropertyChanged(nameof(this.DeltaHeight));
            }
        }

        /// <summary>
        /// Gets or sets the instrument height.
        /// </summary>
        public double InstrumentHt
        {
            get => this.instrumentHt;

            set
            {
                if (Math.Abs(this.instrumentHt - value) < 0.001)
                {
                    return;
                }

                this.instrumentHt = value;
                this.Result.ChangeInstrumentHeight(this.instrumentHt);
                this.OnPropertyChanged(nameof(KnownBacksightResultVM.InstrumentHt));
                this.OnPropertyChanged(nameof(this.DeltaHeight));
            }
        }

        /// <summary>
        /// Gets the delta northing.
        /// </summary>
        public double DeltaNorthing
        {
            get
            {
                try
                {
                    return this.TestNoNull(() => this.Result.Backsights[0].Delta.Northing);
                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Gets the delta easting.
        /// </summary>
        public double DeltaEasting
        {
            get
            {
                try
                {
                    return this.TestNoNull(() => this.Result.Backsights[0].Delta.Easting);
                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Gets the delta height.
        /// </summary>
        public double DeltaHeight
        {
            get
            {
                try
                {
                    return this.TestNoNull(() => this.Result.Backsights[0].Delta.Height);
                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Gets the delta Hz distance.
        /// </summary>
        public double DeltaHzDistance
        {
            get
            {
                try
                {
                    return this.TestNoNull(() => this.Result.Backsights[0].DeltaHorizontalDistance);
                }
                catch
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Initializes the setup.
        /// </summary>
        public override void Init(Data.CalculateSetupResult result, Data.Setup oldSetup)
        {
            base.Init(result, oldSetup);
            this.TargetHeight = this.Result.Backsights[0].Target.Height;
            if (this.Result.Setup != null)
            {
                this.InstrumentHt = this.Result.Setup.HeightOverPoint;
            }
        }

        /// <summary>
        /// Redos the activity.
        /// </summary>
        /// <param name="setupDefinitonVm">The setup definition vm.</param>
        /// <param name="resultViewModel">The result view model.</param>
        protected internal override void RedoActivity(SetupDefinitonVM setupDefinitonVm, SetupResultVM resultViewModel)
        {
            if (this.IsInTraverse)
            {
                var target = setupDefinitonVm.DefinedTargetScans.Single();
                target.LoadScan(this.ScanStore);
                setupDefinitonVm.TargetHeight = this.TargetHeight;
                setupDefinitonVm.InstrumentHeight = this.InstrumentHt;
                this.CheckCompensatorAndDoAction(setupDefinitonVm.OnExecuteSetup);
                return;
            }

            base.RedoActivity(setupDefinitonVm, resultViewModel);
        }

        /// <summary>
        /// Called when [pop panel].
        /// </summary>
        /// <param name="refusePopping">if set to <c>true</c> [refuse popping].</param>
        public override void OnPopPanel(ref bool refusePopping)
        {
            base.OnPopPanel(ref refusePopping);

            if (this.QuitButton)
            {
                return;
            }

            if (this.IsInTraverse)
            {
                this.Configuration.TraverseLastInstrumentHeight = this.InstrumentHt;
                this.Configuration.TraverseLastTargetHeight = this.TargetHeight;

                this.Context.SaveConfiguration();
            }
        }

        /// <summary>
        /// Toggles whether the selected backsight is used for the calculation and recalculates the setup.
        /// </summary>
        public void OnChangeUse()
        {
            if (!this.OnCanChangeUse())
            {
                return;
            }

            try
            {
                this.SelectedBacksight.UsedForCalculation = !this.SelectedBacksight.UsedForCalculation;

                if (this.Result.CalculateSetupResultState == Data.CalculateSetupResultState.Initial)
                {
                    return;
                }

                this.Result.Recalculate(
                    0,
                    this.Result.Backsights.Select(d => d.Scan).ToArray(),
                    this.Result.Backsights.Select(d => d.OrgCoordinates).ToArray());

                // Necessary for Table View
                this.OnPropertyChanged("Points");
                this.OnPropertyChanged("PointNames");
                this.OnPropertyChanged(nameof(this.Result));
            }
            catch (Exception ex)
            {
                this.MessageBoxOk("Error", "Setup recalculation failed ({0})", MessageBoxImage.Warning, null, ex.Message);
            }
        }

        /// <summary>
        /// tells if current point can be used
        /// </summary>
        /// <returns></returns>
        public bool OnCanChangeUse()
        {
            if (this.SelectedBacksight == null)
            {
                return false;
            }

            if (this.Result.Setup == null)
            {
                return false;
            }

            // Point is not usable as no Point has been found
            if (!this.SelectedBacksight.UsedForCalculation && this.SelectedBacksight.MeasuredCenter == null)
            {
                return false;
            }

            // Using a point that has been found is always possible
            if (!this.SelectedBacksight.UsedForCalculation)
            {
                return true;
            }

            // At least one point must stay in use
            return this.Result.Backsights.Count(e => e.UsedForCalculation) > 1;
        }
    }
}

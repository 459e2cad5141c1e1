/*
 * Edits the setup-related settings on a working copy. The constructor copies them from
 * Configuration, the bound properties change only that copy, and OnCont writes them back and
 * saves. Leaving the panel any other way goes through OnPopPanel, which compares the copy with
 * Configuration; when anything differs, it refuses the pop and asks whether to discard. Confirming
 * sets suspendCancelControl and pops again, so that pass skips the comparison.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;

    using Alrinor.Scanning.Control;

    public class SetupConfigurationVM : ViewModelBase
    {
        /// <summary>
        /// Set only by the discard confirmation. Once true, OnPopPanel no longer checks for changes
        /// or refuses popping.
        /// </summary>
        private bool suspendCancelControl = false;
        private bool setupReminder = false;
        private bool stdSetupReminder = false;
        private bool setupTwoFaces = false;
        /// <summary>
        /// These limits and check flags are all overwritten from Configuration in the constructor,
        /// so the initializers hold only until then.
        /// </summary>
        private double resectionAzLimit = 0.001;
        private double resectionXYLimit = 0.015;
        private double resectionZLimit = 0.015;
        private bool knonwBSXYCheck = true;
        private double knownBSXYLimit = 0.015;
        private bool knownBSZCheck = true;
        private double knownBSZLimit = 0.015;

        public SetupConfigurationVM(IViewContext context)
            : base(context)
        {
            // Reads the stored configuration once. Later edits touch only this view model's fields
            // until OnCont copies them back.
            var viewConfig = Configuration;
            SetupReminder = viewConfig.SetupReminder;
            SetupTwoFaces = viewConfig.SetupTwoFaces;
            ResectionAzLimit = viewConfig.ResectionAzLimit;
            ResectionXYLimit = viewConfig.ResectionXYLimit;
            ResectionZLimit = viewConfig.ResectionZLimit;
            KnonwBSXYCheck = viewConfig.KnonwBSXYCheck;
            KnownBSXYLimit = viewConfig.KnownBSXYLimit;
            KnownBSZCheck = viewConfig.KnownBSZCheck;
            KnownBSZLimit = viewConfig.KnownBSZLimit;
        }

        public override void OnPopPanel(ref bool refusePopping)
        {
            if (suspendCancelControl)
                return;

            var viewConfig = Configuration;
            // Booleans are compared exactly and doubles with a 1e-10 tolerance, so a limit typed
            // back to its stored value counts as unchanged.
            var hasChanges = viewConfig.SetupReminder != SetupReminder;
            hasChanges |= (viewConfig.SetupTwoFaces != SetupTwoFaces);
            hasChanges |= Math.Abs(viewConfig.ResectionAzLimit - ResectionAzLimit) > 1e-10;
            hasChanges |= Math.Abs(viewConfig.ResectionXYLimit - ResectionXYLimit) > 1e-10;
            hasChanges |= Math.Abs(viewConfig.ResectionZLimit - ResectionZLimit) > 1e-10;
            hasChanges |= viewConfig.KnonwBSXYCheck != KnonwBSXYCheck;
            hasChanges |= Math.Abs(viewConfig.KnownBSXYLimit - KnownBSXYLimit) > 1e-10;
            hasChanges |= viewConfig.KnownBSZCheck != KnownBSZCheck;
            hasChanges |= Math.Abs(viewConfig.KnownBSZLimit - KnownBSZLimit) > 1e-10;

            if (!hasChanges)
                return;

            // Runs only on a yes answer. The flag is raised before popping so that this method
            // lets that pop through.
            Action yesAction = () => { this.suspendCancelControl = true; PanelStack.Pop(); };

            MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", yesAction);
            // The pop is refused now whatever the answer will be; the panel is left only through
            // yesAction.
            refusePopping = true;
        }

        /// <summary>
        /// Each setter returns early when the value is unchanged, so PropertyChanged fires only on
        /// real edits.
        /// </summary>
        public bool SetupReminder
        {
            get { return this.setupReminder; }
            set
            {
                if (this.setupReminder == value)
                    return;
                this.setupReminder = value;
                OnPropertyChanged("SetupReminder");
            }
        }

        public bool StdSetupReminder
        {
            get { return this.stdSetupReminder; }
            set
            {
                if (this.stdSetupReminder == value)
                    return;
                this.stdSetupReminder = value;
                OnPropertyChanged("StdSetupReminder");
            }
        }

        public bool SetupTwoFaces
        {
            get { return this.setupTwoFaces; }
            set
            {
                if (this.setupTwoFaces == value)
                    return;
                this.setupTwoFaces = value;
                OnPropertyChanged("SetupTwoFaces");
            }
        }

        public double ResectionAzLimit
        {
            get { return this.resectionAzLimit; }
            set
            {
                // Differences under 1e-10 count as no change, so neither the field nor any binding
                // is updated.
                if (Math.Abs(this.resectionAzLimit - value) < 1e-10)
                    return;
                this.resectionAzLimit = value;
                OnPropertyChanged("ResectionAzLimit");
            }
        }

        public double ResectionXYLimit
        {
            get { return this.resectionXYLimit; }
            set
            {
                if (Math.Abs(this.resectionXYLimit - value) < 1e-10)
                    return;
                this.resectionXYLimit = value;
                OnPropertyChanged("ResectionXYLimit");
            }
        }

        public double ResectionZLimit
        {
            get { return this.resectionZLimit; }
            set
            {
                if (Math.Abs(this.resectionZLimit - value) < 1e-10)
                    return;
                this.resectionZLimit = value;
                OnPropertyChanged("ResectionZLimit");
            }
        }

        public bool KnonwBSXYCheck
        {
            get { return this.knonwBSXYCheck; }
            set
            {
                if (this.knonwBSXYCheck == value)
                    return;
                this.knonwBSXYCheck = value;
                OnPropertyChanged("KnonwBSXYCheck");
            }
        }

        public double KnownBSXYLimit
        {
            get { return this.knownBSXYLimit; }
            set
            {
                // This limit is compared exactly, so even a difference below 1e-10 stores the
                // value and raises PropertyChanged.
                if (this.knownBSXYLimit == value)
                    return;
                this.knownBSXYLimit = value;
                OnPropertyChanged("KnownBSXYLimit");
            }
        }

        public bool KnownBSZCheck
        {
            get { return this.knownBSZCheck; }
            set
            {
                if (this.knownBSZCheck == value)
                    return;
                this.knownBSZCheck = value;
                OnPropertyChanged("KnownBSZCheck");
            }
        }

        public double KnownBSZLimit
        {
            get { return this.knownBSZLimit; }
            set
            {
                if (Math.Abs(this.knownBSZLimit - value) < 1e-10)
                    return;
                this.knownBSZLimit = value;
                OnPropertyChanged("KnownBSZLimit");
            }
        }

        /// <summary>
        /// Configuration is updated before the pop, so any comparison in OnPopPanel after this
        /// point finds no differences and does not ask the user.
        /// </summary>
        public void OnCont()
        {
            Configuration.SetupReminder = SetupReminder;
            Configuration.SetupTwoFaces = SetupTwoFaces;
            Configuration.ResectionAzLimit = ResectionAzLimit;
            Configuration.ResectionXYLimit = ResectionXYLimit;
            Configuration.ResectionZLimit = ResectionZLimit;
            Configuration.KnonwBSXYCheck = KnonwBSXYCheck;
            Configuration.KnownBSXYLimit = KnownBSXYLimit;
            Configuration.KnownBSZCheck = KnownBSZCheck;
            Configuration.KnownBSZLimit = KnownBSZLimit;
            Context.SaveConfiguration();

            PanelStack.Pop();
        }
    }
}

/*
 * Backs a panel where the user names targets and picks them for measurement. It keeps a list of
 * selectable target names that starts as the project's point names minus the station point, and it
 * fills in the next unique name from the configured prefix after each pick. Text typed into the
 * name box is only checked until it is committed as the target name. Going back from the panel
 * asks the user to confirm when defined target scans would be discarded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
	using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
	public class TargetDefinitionVM : TargetDefinitionVMBase
	{
		#region Variables

		/// <summary>
		/// Set once typed text is pending, so validation checks that text rather than the committed
		/// name; cleared by UpdateTargetName.
		/// </summary>
		private bool valueon;
		/// <summary>
		/// Set once the user confirms discarding, so the Pop that follows is allowed through.
		/// </summary>
		private bool back;
		private string targetText;
		private string targetid;
		private ObservableCollection<string> targetNames;
		private TargetScanListItem targetScan;

		#endregion
		#region Constructor
        public TargetDefinitionVM(IViewContext context, ScanParameter scanParameters, Setup currentSetup,
			IEnumerable<RangeScanResult> rangeScanResults = null) : base(context)
		{
			_scanParameter = scanParameters;

			// _scanParameter is already assigned before these checks, so a throw here leaves that
			// field set.
			if (CurrentProject == null) throw new ArgumentNullException("project");
			if (currentSetup == null) throw new ArgumentNullException("currentSetup");

			CurrentSetup = currentSetup;

			RangeScanResults = rangeScanResults == null ? new BindingList<RangeScanResult>().ToList() : rangeScanResults.ToList();
			// Goes through the setter, which can build TargetNames and set a generated TargetName
			// before the fallback list below is created.
			TargetIdPrefix = (Configuration.TargetIdPrefix ?? string.Empty).Trim();
			if (TargetNames == null)
			{
				TargetNames = new ObservableCollection<string>(PointNames.Where(e => !e.Equals(CurrentSetup.StationPoint.Name)));
			}
		}
		#endregion
		#region Properties

		public string TargetIdPrefix
		{
            get { return targetid; }

			set
			{
                if (value == targetid) return;
				// Runs before targetid is updated, so during the regeneration TargetIdPrefix still
				// returns the old prefix.
				OnTargetIdPrefixChanged(value);
                targetid = value;
			}
		}

		public string TargetNameText
		{
			private get { return targetText; }
			set
			{
				if (targetText == value) return;
                targetText = value;
                valueon = true;
			}
		}

		public override string TargetName
		{
			get
			{
				return base.TargetName;
			}
			set
			{
                if (base.TargetName == value) return;
                var temp = base.TargetName;
			    // The previous name is dropped from the list only if it is neither a project point
			    // nor the id of a defined scan, so unused generated names do not pile up.
			    if (!string.IsNullOrEmpty(temp)) RemoveOldEntry(temp);
			    base.TargetName = value;
                OnPropertyChanged("TargetName");
			}
		}

        void RemoveOldEntry(string temp)
        {
            if (PointNames.Contains(temp)) return;
            if (DefinedTargetScans.Any(e => e.Target.Id == temp)) return;
            TargetNames.Remove(temp);
            OnPropertyChanged("TargetNames");
			
        }

		public ObservableCollection<string> TargetNames
		{
			get { return targetNames; }
			set
			{
                if (targetNames == value) return;
				targetNames = value;
				OnPropertyChanged("TargetNames");
			}
		}

		public override TargetScanListItem SelectedTargetScan
		{
			get
			{
                return targetScan;
			}
			set
			{
				if (targetScan == value) return;
                targetScan = value;

				OnPropertyChanged("SelectedTargetScan");
			}
		}

		public override string PanelInfo
		{
			get
			{
				return "Target Definition";
			}
		}

		public override string CommandScanButtonText
		{
			get
			{
				return "Meas";
			}
		}

		#endregion
		#region Methods

		public override bool OnCanPickTarget()
		{
            // Pending typed text takes precedence over the committed name.
            var targetName = valueon ? TargetNameText : TargetName;
			if (string.IsNullOrEmpty(targetName))
			{
				StatusText = StringTable.Translate("Please specify a target ID!@StatusBar");
				return false;
			}

            if (!IsValidName(targetName))
			{
				StatusText = StringTable.Translate("Invalid characters in target ID!@StatusBar");
				return false;
			}
            StatusText = null;

			// A scan pick needs at least one range scan result.
			if (TargetPickSource == TargetPickSource.Scan)
			{
                if (RangeScanResults == null || !RangeScanResults.Any()) return false;
			}

            // Video image picks also need the scanner state flags for the connected sensor and the
            // initialized camera; all other sources pass at this point.
            return TargetPickSource != TargetPickSource.VideoImage || ScannerState.CheckFlag(ScanControlState.SensorConnected | ScanControlState.CameraInitialized);
		}

        public void OnConfig()
		{
            var vm = new TargetIdConfigVM(Context);
            // When the config panel closes, KioskOnConfigExit rereads the prefix, and a changed
            // non-blank prefix yields a new name.
            PanelStack.Push(vm, KioskOnConfigExit);
		}

        protected override void OnEditTargetScanCompleted(EditTargetDefinitionVM vm)
		{
			base.OnEditTargetScanCompleted(vm);

			// Keeps the type and height fields in line with the edited scan only when that scan's
			// target is the current name.
			if (SelectedTargetScan != null
				&& SelectedTargetScan.Target.Id == TargetName)
			{
				TargetTypeH = TargetTypes.FirstOrDefault(e => e.Name == SelectedTargetScan.Target.TypeName);
				TargetHeight = SelectedTargetScan.Target.Height;
			}
		}

		protected override void OnTargetPickedCompleted(Vector guessCenter)
		{
			base.OnTargetPickedCompleted(guessCenter);

			CreateUniqueTargetName(Configuration.TargetIdPrefix);
		}

		protected override void OnTargetPickedCompleted(ObservableCollection<TargetScanListItem> definedTargetScans)
		{
			base.OnTargetPickedCompleted(definedTargetScans);
            // The ids of defined scans are added to the list so they can be chosen again.
            AddTargetNames(definedTargetScans);
			CreateUniqueTargetName(Configuration.TargetIdPrefix);
            // A new pick resets the confirmation, so the next back action prompts again.
            back = false;
		}

        private void OnTargetIdPrefixChanged(string targetNamePrefix)
        {
            // A blank prefix leaves the current name in place.
            if (string.IsNullOrEmpty(targetNamePrefix.Trim())) return;
            CreateUniqueTargetName(targetNamePrefix);
        }

        private void AddTargetNames(IEnumerable<TargetScanListItem> items)
        {
            foreach (var item in items)
            {
                var id = item.Target.Id;
                if (!TargetNames.Contains(id))
                    TargetNames.Add(item.Target.Id);
            }
            OnPropertyChanged("TargetNames");
        }

        private void CreateUniqueTargetName(string targetNamePrefix)
        {
            var uniqueName = FindUniqueName(targetNamePrefix);
            if (string.IsNullOrEmpty(uniqueName)) return;

            // Needed when called from the constructor, before the fallback list has been built;
            // names are distinct and sorted.
            if (TargetNames == null)
            {
                TargetNames = new ObservableCollection<string>(PointsInProject.Select(e => e.Name)
                    .Where(e => !e.Equals(CurrentSetup.StationPoint.Name)).Distinct().OrderBy(e => e));
            }
            TargetNames.Add(uniqueName);
			OnPropertyChanged("TargetNames");
            // Setting the name last lets the setter remove the old name if it is unused.
            TargetName = uniqueName;
		}

		private string FindUniqueName(string targetNamePrefix)
		{
			if (string.IsNullOrEmpty(targetNamePrefix))
				return string.Empty;
			var namesInProject = DefinedTargetScans.Select(e => e.Target.Id).ToList();
			namesInProject.AddRange(PointNames);
			// The names to avoid are the defined scan ids plus the point names.
			return Naming.GenerateUniqueName(targetNamePrefix, namesInProject);
		}
		
		protected override Target GetTargetFromDefinedScans(string value)
		{
			Target target = null;
			if (DefinedTargetScans != null)
			{
				var existingScan = DefinedTargetScans.FirstOrDefault(e => e.Target.Id == value);
				if (existingScan != null)
				{
					target = existingScan.Target;
				}
			}
			return target;
		}

		public override void OnEndKeyboardEdit()
		{
			UpdateTargetName();
		}

		public void UpdateTargetName()
		{
            // With no typed text, a generated name is used instead; an empty prefix gives an empty
            // string and nothing is committed.
            var basevalue = string.IsNullOrEmpty(targetText)? FindUniqueName(TargetIdPrefix)
                :targetText;
            // Whitespace-only text is not committed, but the pending flag is still cleared below.
            if (!string.IsNullOrEmpty(basevalue.Trim())) {
				if (!TargetNames.Contains(basevalue))
				{
                    TargetNames.Add(basevalue);
                    OnPropertyChanged("TargetNames");
				}

                TargetName = basevalue;

			}
            valueon = false;
        }
        #endregion

        private void KioskOnConfigExit() {
            TargetIdPrefix = Configuration.TargetIdPrefix.Trim();
        }

        public override void OnPopPanel(ref bool refusePopping)
        {  
            // Without the return button, the base class decides.
            if (!ReturnButton) {
                base.OnPopPanel(ref refusePopping);
                return;
            }
            // Popping goes ahead without a prompt after confirmation, or when there are no defined
            // scans to lose.
            if (back) return;
            if (!DefinedTargetScans.Any()) return;
            Action action = ContinuePopping;

            MessageBoxYesNo("Changes will be discarded.", "Do you really want to continue?", action, null);
            // Popping is refused until the user answers; a yes runs ContinuePopping, whose Pop
            // comes back here with back set.
            refusePopping = true;
        }

        private void ContinuePopping() {
            back = true;
            PanelStack.Pop();
        }

	}
}

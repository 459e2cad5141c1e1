/*
 * Lets the user edit the name, height and target type of each target scan in a selectable list.
 * The constructor wraps each scan in an EditItem, matched by name to a configured target type. The
 * view properties read and write the selected item, and they raise change notifications again when
 * the selection moves. Edits stay on the items until OnSave. Saving runs only when no two items
 * share a name and at least one item differs from its scan. Each changed item then has the view
 * model replace its scan in DefinedTargetScans with a rebuilt one, and the panel is popped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    public class EditTargetDefinitionVM : CollectionViewModelBase<EditTargetDefinitionVM.EditItem>
    {
        #region Properties

        public bool IsEditable
        {
            get { return true; }
        }
        public bool CanSeeOldName
        {
            get { return false; }
        }
        #endregion

        public EditTargetDefinitionVM(IViewContext context, IEnumerable<TargetScan> definedTargetScans, TargetScan selectedTargetScan, IEnumerable<string> pointNames)
            : base(context)
        {
            if (definedTargetScans == null) 
                throw new ArgumentNullException("definedTargetScans");

            if (pointNames == null) 
                throw new ArgumentNullException("pointNames");

            // Materializes the sequence once, because it is used both for the observable
            // collection and for building the items.
            var tss = definedTargetScans as IList<TargetScan> ?? definedTargetScans.ToList();

            DefinedTargetScans = new ObservableCollection<TargetScan>(tss);

            // TargetTypes reloads the configuration on every access, so this runs once per scan.
            // The type is null when no configured type has the scan target's TypeName, and
            // HeightEdit is then false.
            var items = tss.Select(ts =>
                new EditItem(this, ts, TargetTypes.FirstOrDefault(t => t.Name == ts.Target.TypeName))).ToArray();

            TargetNames = pointNames;
            // The initial selection is the item whose scan Id equals the given scan's Id, or none
            // if there is no match. SingleOrDefault throws if two items share that Id.
            Init(items, items.SingleOrDefault(x => x.TargetScan.Id == selectedTargetScan.Id));
        }

        public IEnumerable<string> TargetNames { get; set; }

        public ObservableCollection<TargetScan> DefinedTargetScans { get; private set; }

        /// <summary>
        /// Every property that reads SelectedItem is re-raised so that bindings pick up the newly
        /// selected item's values.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            OnPropertyChanged("TargetType");
            OnPropertyChanged("CanChangeTargetHeight");
            OnPropertyChanged("TargetName");
            OnPropertyChanged("TargetTxt");
            OnPropertyChanged("TargetHeight");
            OnPropertyChanged("CanSeeOldName");
            OnPropertyChanged("TargetNameO");
            base.OnSelectedItemChanged();
        }

        public List<TargetType> TargetTypes
        {
            get { return Configuration.GetTargetTypes(); }
        }

        public bool CanChangeTargetHeight
        {
            get { return SelectedItem.HeightEdit; }
        }

        private bool HasError
        {
            // True when any name occurs more than once, using default string equality. For
            // example, names A, B, A group into A with a count of 2, so the result is true.
            get { return Items.GroupBy(e => e.Name).Any(e => e.Count() > 1); }
        }

        public string TargetName
        {
            get { return SelectedItem.Name; }
            set
            {
                if (SelectedItem.Name == value) return;
                var was = CanSeeOldName;
                SelectedItem.Name = value;
                // The status bar is recomputed after every rename. "OnCanSave" is raised as a
                // property name so that a bound save command re-queries whether it can run.
                StatusText = HasError ? StringTable.Translate("TargetIdDuplicate@StatusBar") : StringTable.Translate("Ready@StatusBar");              
                OnPropertyChanged("OnCanSave");
                OnPropertyChanged("TargetName");
                if (was != CanSeeOldName) OnPropertyChanged("CanSeeOldName");              
            }
        }

        public string TargetTxt
        {
            get { return TargetName; }
            // Null and unchanged values are ignored. Other values go through TargetName, so the
            // duplicate check and the notifications still happen.
            set { if (value != null && TargetName!=value) TargetName = value; }
        }

        public double TargetHeight
        {
            get { return SelectedItem.Height; }
            set { SelectedItem.Height = value;
            OnPropertyChanged("TargetHeight");
            }
        }

        public TargetType TargetType
        {
            get { return SelectedItem.TargetType; }
            set
            {
                // Changing the type can change HeightEdit, so CanChangeTargetHeight is raised as
                // well.
                SelectedItem.TargetType = value;
                OnPropertyChanged("TargetType");
                OnPropertyChanged("CanChangeTargetHeight");
            }
        }

        public void OnSave()
        {
            if (OnCanSave())
            {
                foreach (var item in Items.Where(e => e.Changed))
                    item.Save();
                PanelStack.Pop();
            }
        }

        public bool OnCanSave()
        {
            // Saving needs both conditions: no duplicate names, and at least one item that differs
            // from its original scan.
            if (!HasError)
                return Items.Any(e => e.Changed);
            return false;
        }

       public TargetScan SelectedTargetScan()
        {
            return SelectedItem.TargetScan;
        }

       internal void UpdateTargetScan(EditItem e)
       {
           var ts = e.TargetScan;
           // The edited name and height are combined with the chosen type's name, fit type,
           // diameter and offset.
           var t = new Target(e.Name, e.TargetType.Name, e.TargetType.FitType, e.TargetType.Diameter, e.Height, e.TargetType.TargetOffset);
           // Face, guess center and Id are copied from the old scan. The environmental correction
           // is the current one, not the one the old scan held.
           var tsNew= new TargetScan(t, ts.Face, ts.GuessCenter, ts.Id, CurrentEnvironmentalCorrection);
           // Replacing the scan at its index keeps the list order. If the scan is not in the
           // collection, the collection is left as it is.
           var index = DefinedTargetScans.IndexOf(e.TargetScan);
           if(index>=0) DefinedTargetScans[index] = tsNew;
       }

        #region DisableAll Properties
        /// <summary>
        /// Gets the Old Designation
        /// </summary>
        public string TargetNameO
        {
            get { return SelectedItem.OName; }
        }

        /// <summary>
        /// name cannot change
        /// </summary>
        public bool IsReadOnlyName
        {
            get { return true; }
        }


        public bool IsReadOnlyTType
        {
            get { return true; }
        }
        #endregion
        #region EditItem

        /// <summary>
        /// Holds editable copies of one scan's name, height and type. The TargetScan itself is not
        /// modified, and Changed compares the edits against it.
        /// </summary>
        public class EditItem : IEditItem, IEditAllow
        {
            public EditItem(EditTargetDefinitionVM parent, TargetScan targetScan, TargetType targetType)
            {
                _parent = parent;
                TargetScan = targetScan;
                var target = targetScan.Target;
                Name = target.Id;
                Height = target.Height;
                TargetTypeO = targetType;
                TargetType = targetType;
            }

            private EditTargetDefinitionVM _parent;

            public TargetScan TargetScan { get; private set; }

            public string Name { get; set; }

            public bool NameEdit
            {
                get 
                {
                    return true;
                }
            }

            public double Height { get; set; }

            public bool HeightEdit
            {
                get
                {
                    var type = TargetType;
                    // Height is editable only when the type is known and either has a default
                    // height of 0 or is of class SphereVariableSize.
                    return type != null && (type.DefaultHeight == 0 || type.Class == TargetClass.SphereVariableSize);
                }
            }

            public TargetType TargetTypeO { get; private set; }

            public TargetType TargetType { get; set; }

            public bool TargetTypeEdit
            {
                get { return true; }
            }

            public bool Changed
            {
                get
                {
                    // An item counts as changed when its name differs from the original Id or its
                    // height differs by more than 1e-4. It also counts as changed when its type
                    // differs by name, or when exactly one of the two types is null. For example,
                    // heights 0.10000 and 0.10005 count as unchanged.
                    return !string.Equals(Name, TargetScan.Target.Id) || Math.Abs(Height - TargetScan.Target.Height) > 1e-4 || (!ReferenceEquals(TargetType, TargetTypeO) && (TargetType == null || TargetTypeO == null || TargetType.Name != TargetTypeO.Name));
                }
            }

            public void Save()
            {
                _parent.UpdateTargetScan(this);
                return;
            }

            public string OName
            {
                get { return TargetScan.Target.Id; }
            }


            public bool AllEdit
            {
                get { throw new NotImplementedException(); }
            }

            public bool AnnyEdit
            {
                get { throw new NotImplementedException(); }
            }

            /// <summary>
            /// This is the scan's Id, the same value the constructor uses to find the initial
            /// selection.
            /// </summary>
            public Guid Guid { get { return TargetScan.Id; } }
        }
        #endregion

    }
}

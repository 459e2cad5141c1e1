/*
 * Builds editable wrappers, one per backsight target item, each tied to the target type named by
 * its item and to edit permissions from IBacksightEditCheck. A wrapper holds working copies of
 * name, type and height and reports Changed against the item's stored values. Its Save passes
 * itself and the item back through the owning list to the save callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
    #region class EditList
    class EditList : List<IEditItem>
    {

        #region constructor

        public EditList(IBacksightEditCheck allow,
            IEnumerable<BacksightTargetItem> collection,
            IEnumerable<TargetType> targetTypes,
            Action<IEditItem, BacksightTargetItem> EditItemSave)
        {
            // Target types are copied to an array once, so each item's lookup does not enumerate
            // targetTypes again.
            var buf = targetTypes.ToArray();
            foreach (var i in collection)
            {
                var temp = i;
                // Single throws unless exactly one target type has the item's TypeName, so an
                // unknown or repeated type name stops construction.
                Add(new EditItem(this, temp, buf.Single(
                    p => p.Name == temp.Value.Target.TypeName), allow.CanEdit(i)));
            }
            this.EditItemSave = EditItemSave;
        }
        

        #endregion
        #region public function

        public IEditItem GetItem(BacksightTargetItem item)
        {
            // Looks up wrappers by the item's PickId; Single throws when no wrapper has that id or
            // several do.
            return this.Single(p=>p.Guid == item.PickId);
        }

        internal void OnEditItemSave(IEditItem item, BacksightTargetItem target)
        {
            // The callback is copied to a local before the null check; a null callback makes Save
            // do nothing.
            var handler = EditItemSave;
            if (handler != null)
                handler(item, target);
        }
        
        #endregion
        #region privat data
        readonly Action<IEditItem, BacksightTargetItem> EditItemSave;
        #endregion
        #region class EditItem

        class EditItem : IEditItem
        {
            #region constructor

            public EditItem(EditList owner, BacksightTargetItem item, TargetType baseType, IEditAllow allow)
            {
                this.Owner = owner;
                this.Item = item;
                // The working name starts from NameXaml, while Changed compares the name with
                // Target.Id.
                name = item.NameXaml;
                oTargetType = baseType;
                TargetType = baseType;
                Height = item.Target.Height;
                this.Allow = allow;
            }

            #endregion
            #region public properties

            public string Name { get { return name; } set { name = value; } }

            public double Height { get { return height; } set { height = value; } }
            public TargetType TargetType { get { return targetType; }
                set { targetType = value; }             
            }
            
            #region IEditItem Members

            public bool Changed
            {
                get
                {
                    // Height counts as changed only beyond 0.0001: 1.50005 against a stored 1.5 is
                    // unchanged, while 1.5002 is changed. The type is compared by Id against the
                    // type found at construction.
                    return Name != Item.Target.Id  || TargetType.Id != oTargetType.Id ||
                        Math.Abs(Height - Item.Target.Height) > 0.0001;
                }
            }
            
            #endregion


            #region IEditAllow Members

            public Guid Guid { get { return Item.PickId; } }

            public void Save()
            {
                Owner.OnEditItemSave(this, Item);
            }
            public string OName { get { return Item.NameXaml; } }
            public bool NameEdit { get { return Allow.NameEdit; } }

            public bool HeightEdit
            {
                get
                {
                    // Height is editable only when allowed, a type is set, and that type has
                    // DefaultHeight 0 or is spherical. A non-spherical type with DefaultHeight 0.1
                    // therefore blocks height edits.
                    return Allow.HeightEdit && TargetType != null &&
                        (TargetType.DefaultHeight == 0 || TargetType.Class == TargetClass.Spherical);
                }
            }

            public bool TargetTypeEdit
            {
                get
                {
                    return Allow.TargetTypeEdit;
                }
            }

            public bool AllEdit
            {
                get
                {
                    return Allow.AllEdit;
                }
            }

            public bool AnnyEdit
            {
                get
                {
                    return Allow.AnnyEdit;
                }
            }

            #endregion
            #endregion
            #region privat data
            string name; double height;
            readonly BacksightTargetItem Item;
            /// <summary>
            /// oTargetType is fixed at construction as the baseline for Changed; targetType is the
            /// editable copy shown through TargetType.
            /// </summary>
            readonly TargetType oTargetType;
            TargetType targetType;
            readonly IEditAllow Allow;
            readonly EditList Owner;
            #endregion
        }

        #endregion
    }

    #endregion
}

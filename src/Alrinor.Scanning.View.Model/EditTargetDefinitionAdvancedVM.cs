/*
 * Backs an editing panel for a list of target definitions. The base collection holds the items and
 * the current selection, and each per-target property reads or writes the selected item directly.
 * Changing the selection re-raises change notifications for those properties and rebuilds the list
 * of names the selected item may take. Edits mark items as changed, and saving writes back only
 * those items before closing the panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
	public class EditTargetDefinitionAdvancedVM : CollectionViewModelBase<IEditItem>
	{
		/// <summary>
		/// Snapshot of the candidate names, copied into an array at construction so each selection
		/// change filters the same fixed set.
		/// </summary>
		private readonly string[] nameChoices;

		private IEnumerable<string> targetNames;

		public bool IsEditable
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public EditTargetDefinitionAdvancedVM(IViewContext context, IEnumerable<IEditItem> definedList, IEditItem selected, IEnumerable<string> nameItems)
			: base(context)
		{
			this.nameChoices = nameItems.ToArray<string>();
			this.Init(definedList, selected);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void OnSelectedItemChanged()
		{
			base.OnSelectedItemChanged();
			base.OnPropertyChanged("TargetHeight");
			base.OnPropertyChanged("TargetName");
			base.OnPropertyChanged("TargetNameO");
			base.OnPropertyChanged("TargetType");
			base.OnPropertyChanged("CanSeeOldName");
			base.OnPropertyChanged("IsReadOnlyName");
			base.OnPropertyChanged("CanChangeTargetHeight");
			base.OnPropertyChanged("IsReadOnlyTType");
			// Offers the selected item's own name first, then each candidate not already used by
			// any item, and Union drops duplicates. Example: candidates A, B, C, items named A and
			// D, with D selected, gives D, B, C. SelectedItem must be non-null here.
			this.TargetNames = (from e in new string[]
			{
				base.SelectedItem.Name
			}.Union(from e in this.nameChoices
			where Enumerable.All<IEditItem>(this.Items, (IEditItem e2) => e2.Name != e)
			select e)
			select e).ToArray<string>();
			base.OnPropertyChanged("TargetNames");
		}

		public string TargetNameO
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.SelectedItem.OName;
			}
		}

		public string TargetName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.SelectedItem.Name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Returning on an unchanged value avoids a redundant change notification.
				if (base.SelectedItem.Name == value)
				{
					return;
				}
				bool canSeeOldName = this.CanSeeOldName;
				base.SelectedItem.Name = value;
				base.OnPropertyChanged("TargetName");
				if (canSeeOldName != this.CanSeeOldName)
				{
					base.OnPropertyChanged("CanSeeOldName");
				}
			}
		}

		public string TargetTxt
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.TargetName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		public List<TargetType> TargetTypes
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.Configuration.GetTargetTypes();
			}
		}

		public TargetType TargetType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.SelectedItem.TargetType;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Compares by reference, so assigning a different but equal instance still counts
				// as a change. CanChangeTargetHeight is raised as well, so bindings re-read it
				// after a type change.
				if (object.ReferenceEquals(base.SelectedItem.TargetType, value))
				{
					return;
				}
				base.SelectedItem.TargetType = value;
				base.OnPropertyChanged("TargetType");
				base.OnPropertyChanged("CanChangeTargetHeight");
			}
		}

		public double TargetHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.SelectedItem.Height;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (base.SelectedItem.Height == value)
				{
					return;
				}
				base.SelectedItem.Height = value;
				base.OnPropertyChanged("TargetHeight");
			}
		}

		public IEnumerable<string> TargetNames
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.targetNames;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.targetNames = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool OnCanSave()
		{
			// Enables saving as soon as any item, not just the selected one, reports changes.
			return Enumerable.Any<IEditItem>(this.Items, (IEditItem e) => e.Changed);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void OnSave()
		{
			// Writes back only the changed items, then pops this panel off the stack, so the panel
			// closes straight after saving.
			foreach (IEditItem editItem in 
				from e in this.Items
				where e.Changed
				select e)
			{
				editItem.Save();
			}
			this.PanelStack.Pop();
		}

		public bool CanSeeOldName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return false;
			}
		}

		public bool IsReadOnlyName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Inverted, because the item reports whether the name may be edited while the view
				// binds to whether it is locked.
				return !base.SelectedItem.NameEdit;
			}
		}

		public bool IsReadOnlyTType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return !base.SelectedItem.TargetTypeEdit;
			}
		}

		public bool CanChangeTargetHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return base.SelectedItem.HeightEdit;
			}
		}
	}
}

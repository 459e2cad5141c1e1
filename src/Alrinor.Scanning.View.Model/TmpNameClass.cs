/*
 * Runs one target picking step on behalf of a master object. TargetPickingBegin pushes a
 * SetupTargetPickingVM onto the cam-ori panel stack. When that panel is popped, this class takes
 * over its return value and, if picking ended with a list or a scan, its non-empty defined target
 * scans. Then it calls the completion action once. Name requests and the cam-ori view model are
 * passed through to the master.
 */
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
	internal class TmpNameClass : ICamOriTempName, INewTempName
	{
		private readonly SetupTargetListVM.IOnWork old;

		private SetupTargetPickingVM pickingVM;

		private Action completedAction;

		private readonly ICamOriVM camOriVM;

		private readonly ICamOriTempName master;

		private TargetPickSource targetPickSource;

		private ERetVal returnValue;

		private BacksightTargetItems definedTargetScans;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TmpNameClass(ICamOriTempName master, SetupTargetListVM.IOnWork old, BacksightTargetItems defined = null)
		{
			this.master = master;
			this.camOriVM = master.GetICamOriVm;
			// Without a given list, a new one bound to the environment's scan store is created, so
			// DefinedTargetScans starts out set.
			this.DefinedTargetScans = (defined ?? new BacksightTargetItems(master.GetICamOriVm.Environment.ScanStore));
			this.old = old;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void TargetPickingBegin(TargetType type, double height, Action action)
		{
			// Until the picking panel is popped, Return reports JustReturn.
			this.Return = ERetVal.JustReturn;
			this.completedAction = action;
			this.pickingVM = new SetupTargetPickingVM(this, this.old, this.DefinedTargetScans, null);
			this.pickingVM.TargetType = type;
			this.pickingVM.TargetHeight = height;
			// PickTargetListCompletedFromLiveImage runs when the picking panel is popped from the
			// stack.
			this.camOriVM.PanelStack.Push(this.pickingVM, new Action(this.PickTargetListCompletedFromLiveImage));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void PickTargetListCompletedFromLiveImage()
		{
			this.Return = this.pickingVM.Return;
			bool justReturned;
			switch (this.Return)
			{
			case ERetVal.JustReturn:
				justReturned = true;
				break;
			case ERetVal.ReturnTakeList:
			case ERetVal.ReturnScan:
				justReturned = false;
				break;
			default:
				// Any other return value throws here, before the completion action runs.
				throw new ArgumentOutOfRangeException();
			}
			// A choice that comes back with an empty list keeps the earlier list, so a plain
			// return or an empty pick never replaces the defined targets.
			if (!justReturned && this.pickingVM.DefinedTargetScans.Count >= 1)
			{
				this.DefinedTargetScans = this.pickingVM.DefinedTargetScans;
			}
			this.PickTargetListCompleted();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void PickTargetListCompleted()
		{
			Action action = this.completedAction;
			// The field is cleared before the call, so the action runs at most once per
			// TargetPickingBegin even if completion is reached again.
			this.completedAction = null;
			if (action == null)
			{
				return;
			}
			action();
		}

		public TargetPickSource TargetPickSource
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.targetPickSource;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (this.targetPickSource == value)
				{
					return;
				}
				this.targetPickSource = value;
				// The change is raised on the cam-ori view model, whose bindings show the pick
				// source, not on this object.
				this.camOriVM.OnPropertyChanged("TargetPickSource");
			}
		}

		public ERetVal Return
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.returnValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.returnValue = value;
			}
		}

		public BacksightTargetItems DefinedTargetScans
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.definedTargetScans;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.definedTargetScans = value;
			}
		}

		public ICamOriVM GetICamOriVm
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.camOriVM;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string GetNewTempName()
		{
			// The master's INewTempName creates the name, so all pickers under one master draw
			// from the same source.
			return this.master.GetINewTempName.GetNewTempName();
		}

		public INewTempName GetINewTempName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.master.GetINewTempName;
			}
		}
	}
}

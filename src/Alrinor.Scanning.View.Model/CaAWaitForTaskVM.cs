/*
 * A waiting-screen view model for the Check & Adjust sequence that works out its title, status
 * text and panel visibility from the current Check & Adjust state. The constructor gives the base
 * an empty title and then assigns the state, whose setter fills in the translated title. It also
 * stores the scanning target names and joins the activity group's member names with commas. The
 * Show properties are recomputed on every read from the stored names and state, and quitting
 * returns to the main menu unless OnCanQuit refuses.
 */
namespace Alrinor.Scanning.View.Model
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Alrinor.Scanning.Data;

	public class CaAWaitForTaskVM : WaitForTaskVM
	{
		private CaAState currentCaAState;
		private string scanningTargetNames;
		private string batchTargetNames;
		public CaAWaitForTaskVM(IViewContext context, CaAState currentCheckAndAdjustState, ActivityGroup activityGroup = null, string scanningTargetNames = null)
			: base(context, string.Empty, activityGroup)
		{
			try
			{
				this.CurrentCaAState = currentCheckAndAdjustState;
				this.ScanningTargetNames = scanningTargetNames;
				// Null when no group is given; for members A, B and C the result is "A,B,C".
				this.BatchTargetNames = activityGroup != null ? string.Join(",", activityGroup.Members.Select(m => m.Name)) : null;

				// string.Join adds no trailing separator, so this only trims when the last member
				// name is empty or itself ends with a comma, and then just one character is
				// removed.
				if (!String.IsNullOrEmpty(BatchTargetNames) && BatchTargetNames.EndsWith(","))
				{
					BatchTargetNames = BatchTargetNames.Remove(BatchTargetNames.Length - 1, 1);//trim last coma
				}
			}
			catch (Exception ex)
			{
				ViewModelBase.TraceException(ex);
			}
		}

		public CaAState CurrentCaAState
		{
			get
			{
				return this.currentCaAState;
			}
			set
			{
				try
				{
					// StatusText is only set for Evaluate and SaveResults; the scanning states
					// keep whatever status text was there before.
					switch (value)
					{
						case CaAState.S1ScanningTargets:
						case CaAState.S1RescanningHeTargets:
							this.Title = StringTable.Translate("Scanning Targets on Station 1@TitleBar");
							break;
						case CaAState.S2ScanningResectionTargets:
						case CaAState.S2ScanningRemainingTargets:
							this.Title = StringTable.Translate("Scanning Targets on Station 2@TitleBar");
							break;
						case CaAState.Evaluate:
							this.Title = StringTable.Translate("Calculating Check & Adjust Parameters@TitleBar");
							this.StatusText = StringTable.Translate("Calculating@StatusBar");
							break;
						case CaAState.SaveResults:
							this.Title = StringTable.Translate("Saving Check & Adjust Parameters@TitleBar");
							this.StatusText = StringTable.Translate("Saving@StatusBar");
							break;
						default:
							this.Title = string.Empty;
							break;
					}
				}
				catch (Exception ex)
				{
					ViewModelBase.TraceException(ex);
				}

				// Stored after the try block, so the state still changes even if translating the
				// title throws.
				this.currentCaAState = value;
			}
		}

		/// <summary>
		/// Hook for derived screens to block quitting; this base version never blocks.
		/// </summary>
		public virtual bool OnCanQuit()
		{
			return true;
		}

		public virtual void OnQuit()
		{
			try
			{
				if (!this.OnCanQuit())
				{
					return;
				}

				this.BackToMainMenu();
			}
			catch (Exception ex)
			{
				ViewModelBase.TraceException(ex);
			}
		}


		public string ScanningTargetNames
		{
			get
			{
				return this.scanningTargetNames;
			}
			set
			{
				// Strings compare by value, so assigning an equal value raises no notification.
				if (this.scanningTargetNames == value)
				{
					return;
				}

				this.scanningTargetNames = value;
				this.OnPropertyChanged("ScanningTargetNames");
			}
		}


		public string BatchTargetNames
		{
			get
			{
				return this.batchTargetNames;
			}
			set
			{
				if (this.batchTargetNames == value)
				{
					return;
				}

				this.batchTargetNames = value;
				this.OnPropertyChanged("BatchTargetNames");
			}
		}

		public bool ShowBatchTargetNames
		{
			get
			{
				// Names are hidden while calculating or saving, even when they are set.
				return !String.IsNullOrWhiteSpace(this.batchTargetNames) && this.batchTargetNames.Length > 0 &&
					this.CurrentCaAState != CaAState.Evaluate && this.CurrentCaAState != CaAState.SaveResults;
			}
		}

		public bool ShowScanningTargetNames
		{
			get
			{
				return !String.IsNullOrWhiteSpace(this.scanningTargetNames) && this.scanningTargetNames.Length > 0
					&& this.CurrentCaAState != CaAState.Evaluate && this.CurrentCaAState != CaAState.SaveResults;
			}
		}

		public bool ShowEstimatedTimeLeft
		{
			get
			{
				// True in every state except Evaluate and SaveResults, including states that the
				// title switch maps to an empty title.
				return this.CurrentCaAState != CaAState.Evaluate && this.CurrentCaAState != CaAState.SaveResults;
			}
		}

		public bool ShowStationName
		{
			get
			{
				return this.CurrentCaAState != CaAState.Evaluate && this.CurrentCaAState != CaAState.SaveResults;
			}
		}
	}
}

/*
 * Shows the result of a setup calculation and lets the user inspect or edit the backsight target
 * scans, recalculate, and then store or discard the setup. Init must be called first to bind the
 * activity group, the setup activity and the result, and it resets the state to Unknown. Leaving
 * the panel while the state is Unknown is refused and replaced by a yes/no prompt that routes to
 * storing or discarding. Closing the edit dialog recalculates the result and copies the backsight
 * targets back to the group's scan activities. Storing asks for confirmation when any used
 * backsight exceeds the configured accuracy limits.
 */
using System;
using System.Linq;

using Alrinor.Scanning.Data;
using Alrinor.Scanning.View.Infrastructure;

namespace Alrinor.Scanning.View.Model
{
	public abstract class CaASetupResultVM : SetupResultVM
	{
		#region Constructor
		protected CaASetupResultVM( IViewContext context )
			: base( context )
		{
		}

		public void Init( ActivityGroup activityGroup, CalculateSetup activity, CaACalculateSetupResult result )
		{
			try
			{
				ActivityGroup = activityGroup;
				SetupActivity = activity;
				Result = result;
				State = SetupResultVMState.Unknown;
				// Backsights without a measured center are excluded from the calculation up front.
				foreach ( Backsight bs in result.Backsights )
					if ( null == bs.MeasuredCenter )
						bs.UsedForCalculation = false;
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}

		#endregion Constructor

		#region Properties
		public ActivityGroup ActivityGroup { get; protected set; }
		public CalculateSetup SetupActivity { get; protected set; }
		#endregion Properties

		#region Methods
		public override void OnPopPanel( ref bool refusePopping )
		{
			try
			{
				// Only the undecided state blocks popping; store and discard set a state before
				// calling Pop, so their own Pop goes through.
				if ( this.State == SetupResultVMState.Unknown )
				{
					refusePopping = true;

					MessageBoxYesNo( "Confirmation", "Do you want to save the results?",
						this.OnStoreSetup, this.OnDiscardSetup );
				}
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}
		#endregion Methods

		#region CaA
		public CaAState CaACurrState
		{
			get { return CaAApplication.CurrentCaAState; }
			set
			{
				// The value lives in shared application state, so change notification fires only
				// when it actually changes.
				if ( CaAApplication.CurrentCaAState == value )
					return;
				CaAApplication.CurrentCaAState = value;
				OnPropertyChanged( "CaACurrState" );
			}
		}

		public void OnViewBackSight()
		{
			try
			{
				if ( !OnCanViewBackSight() )
					return;
				TargetViewerVM dialog = new TargetViewerVM( this.Context,
					this.Result.Backsights.Select( ( Backsight bs ) => { return bs.Scan; } ),
					this.SelectedBacksight.Scan );
				PanelStack.Push( dialog );
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}

		public bool OnCanViewBackSight()
		{
			if ( null == Result || null == SelectedBacksight || null == SelectedBacksight.Scan )
				return false;
			return true;
		}

		public void OnEditTargetResult()
		{
			try
			{
				if ( !OnCanEditTargetResult() )
					return;
				TargetScanResult[] backSightScans = this.Result.Backsights.Select( bs => bs.Scan ).ToArray();
				// Target IDs are captured before editing so the callback can tell, index by index,
				// which backsights got a different target.
				string[] originalTargetIDs = backSightScans.Select( scan => scan.Target.Id ).ToArray();

				EditTargetResultVM dialog = new EditTargetResultVM( this.Context, backSightScans, 
					this.SelectedBacksight.Scan, true );
				PanelStack.Push( dialog, () => { this.OnTargetResultsEdited( dialog.ChangedResults.Any(), originalTargetIDs ); } );
				UpdateStatusText();
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}

		public bool OnCanEditTargetResult()
		{
			return Result.Backsights.Length > 0;
		}

		private void OnTargetResultsEdited( bool resultsChanged, string[] originalTargetIds )
		{
			try
			{
				if ( resultsChanged )
				{
					TargetScanResult[] bsReult = Result.Backsights.Select( ( b ) => { return b.Scan; } ).ToArray();
					Coordinate[] CooArray = new Coordinate[Result.Backsights.Length];
					// For these four methods, a backsight with an unchanged target ID keeps its
					// original coordinates; otherwise the coordinate comes from the project point
					// with the same name. For example, if backsight 1 changed from target A to B,
					// entry 1 becomes point B's current coordinate, or stays null if no point is
					// named B. For other methods every entry stays null.
					if ( Result.Setup.Method == SetupMethod.AutoSetup || Result.Setup.Method == SetupMethod.Resection || Result.Setup.Method == SetupMethod.Resection6Parameter || Result.Setup.Method == SetupMethod.KnownBacksight)
					{
						Point[] points = null;
						for ( int i = 0; i < Result.Backsights.Length; i++ )
						{
							if ( bsReult [ i ].Target.Id == originalTargetIds [ i ] )
								CooArray [ i ] = Result.Backsights [i].OrgCoordinates;
							else
							{
								// Project points are loaded at most once, and only when some
								// target changed.
								if ( points == null )
									points = this.ScanStore.GetPoints ( this.CurrentProject.Id );
								var pM = points.FirstOrDefault ( ( Point e0 ) => { return e0.Name == bsReult [ i ].Target.Id; } );
								if ( null != pM )
									CooArray[i] = pM.CurrentCoordinate;
							}
						}
					}
					Result.Recalculate( SetupActivity.UserDefinedOrientation, bsReult, CooArray );
					OnPropertyChanged( "Result" );
				}
				// Runs even without changes: each TargetScan activity whose Id matches a backsight
				// scan's ActivityId takes that backsight's target.
				foreach ( var member in ActivityGroup.Members )
				{
					TargetScan scan = member.Activity as TargetScan;
					if ( null != scan )
					{
						Backsight backsight = Result.Backsights.FirstOrDefault( ( bs ) => { return bs.Scan.ActivityId == scan.Id; } );
						if ( null != backsight )
							scan.Target = backsight.Target;
					}
				}
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}

		public override void OnStoreSetup()
		{
			try
			{
				if ( !OnCanStoreSetup() )
					return;
				bool lowAccuracy = false;
				// Only backsights used for calculation count; one exceeding either the height
				// limit or the horizontal distance limit is enough to trigger the prompt.
				lowAccuracy = lowAccuracy | Result.Backsights.Where(
					( Backsight e ) => { return e.UsedForCalculation; } ).Any(
					( Backsight e ) => { return e.Delta.Height > this.Configuration.ResectionZLimit; } );
				lowAccuracy = lowAccuracy | Result.Backsights.Where(
					( Backsight e ) => { return e.UsedForCalculation; } ).Any(
					( Backsight e ) => { return e.Delta.HorizontalDistance > this.Configuration.ResectionXYLimit; } );

				Action storeAction = () =>
				{
					this.State = SetupResultVMState.SaveSetup;
					this.PanelStack.Pop();
				};
				// Declining passes no action, so the state stays Unknown and the panel remains
				// open.
				if ( lowAccuracy )
				{
					this.MessageBoxYesNo( "Confirmation", "Configured setup accuracy not achieved!\nDo you want to store the setup anyway?",
						storeAction, null );
				}
				else
					storeAction();
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}

		public override bool OnCanStoreSetup()
		{
			// Storing requires a result for the current project that succeeded without a
			// calculation error.
			if ( null == Result )
				return false;
			if ( null == Result.Setup || Result.Setup.ProjectId != CurrentProject.Id )
				return false;

			if ( Result.State != ResultState.Success )
				return false;

			if ( Result.CalculateSetupResultState == CalculateSetupResultState.ErrorDuringCalculation )
				return false;
			return true;
		}

		/// <summary>
		/// Hook for derived classes, called after the edit dialog is pushed; the base does nothing.
		/// </summary>
		protected virtual void UpdateStatusText()
		{
		}
		public override void OnDiscardSetup()
		{
			try
			{
				State = SetupResultVMState.DiscardSetup;
				PanelStack.Pop();
			}
			catch ( Exception x )
			{
				TraceException( x );
			}
		}
		#endregion CaA
	}
}

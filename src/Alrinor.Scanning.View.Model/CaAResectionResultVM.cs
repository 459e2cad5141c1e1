/*
 * Provides the view model for a resection setup result screen, built on CaASetupResultVM. It maps
 * the selected result tab to a toolbar number, and exposes the used backsights as plot points with
 * matching names. It also handles the redo, add and change-use actions on the selected backsight
 * and cycles the sigma and resection result views. Changing a backsight's usage recalculates
 * Result from every backsight's scan and original coordinates, then raises change notifications so
 * the plot and status text refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Windows;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    public class CaAResectionResultVM : CaASetupResultVM
    {
		/// <summary>
		/// Toolbar used for the Sigma tab when the method is Resection6Parameter;
		/// OnChangeResultView sets it to 1 when switching to Carthesian and to 2 when switching to
		/// Polar.
		/// </summary>
		private int _activeResultViewIndex = 1;

		//-----------------------------------------------------------------------------------
		// Constructor
		//-----------------------------------------------------------------------------------
		public CaAResectionResultVM (IViewContext context) :
			base (context)
		{
			// Listens to its own change notifications so that a new TabName also updates
			// ToolBarNr.
			PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyChanged);
		}


		//----------------------------------------------------------------------------------------------------
		// IResultTableVM
		//----------------------------------------------------------------------------------------------------
		public override void TabIdToToolbar(int id, ref int toolBar, ref int toolLevel)
		{
			// The base value stays in place for any tab name not listed below.
			base.TabIdToToolbar(id, ref toolBar, ref toolLevel);

			// Chooses by the current TabName rather than by id; this mapping must stay identical
			// to the one in OnPropertyChanged.
			switch (TabName)
			{
				case "StnCoords":	toolBar = 0;	break;
				case "Sigma":		if (Result.Setup.Method == SetupMethod.Resection6Parameter)	toolBar = _activeResultViewIndex;
									else												toolBar = 0;
									break;
				case "TargetList":	toolBar = 3;	break;
				case "Plot":		toolBar = 0;	break;
			}
		}

		//----------------------------------------------------------------------------------------------------
		// reinitiate gui on changed selected tab (result)
		//----------------------------------------------------------------------------------------------------
		private void OnPropertyChanged (Object source, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// if this is an event caused by a result screen
			if (e.PropertyName == "TabName")
			{
				// Same tab-to-toolbar mapping as TabIdToToolbar, applied to ToolBarNr so the shown
				// toolbar follows the tab.
				switch (TabName)
				{
					case "StnCoords":	ToolBarNr = 0;	break;
					case "Sigma":		if (Result.Setup.Method == SetupMethod.Resection6Parameter)	ToolBarNr = _activeResultViewIndex;
										else												ToolBarNr = 0;
										break;
					case "TargetList":	ToolBarNr = 3;	break;
					case "Plot":		ToolBarNr = 0;	break;
				}
			}
		}

		//----------------------------------------------------------------------------------------------------
		// Plot
		//----------------------------------------------------------------------------------------------------
		public IEnumerable<Point> Points
		{
			get
			{
                // A deferred query that is evaluated again on each enumeration, so it reflects the
                // current UsedForCalculation flags after a change-use notification.
                return from p in Result.Backsights
                       where p.UsedForCalculation
				       && p.MeasuredDistance != null
				       select new Point (p.MeasuredDistance.Easting, p.MeasuredDistance.Northing);
			}
		}
		/// <summary>
		/// Uses the same filter and order as Points, so the i-th name labels the i-th plotted
		/// point; change both filters together.
		/// </summary>
		public IEnumerable<string> PointNames
		{
			get
			{
                return from p in Result.Backsights
				   where p.UsedForCalculation
				   && p.MeasuredDistance != null
                   select p.Target.Id;
			}
		}
        //----------------------------------------------------------------------------------------------------
        // REDO bind to button action in xaml via command/controller
        //----------------------------------------------------------------------------------------------------
        public Backsight RedoBacksight { get; protected set; }

        public void OnRedo()
        {
            try
            {
                if (OnCanRedo() == false)
                {
                    return;
                }

                // The backsight is stored before the state change so it is available to whatever
                // handles RedoActivityGroup.
                RedoBacksight = SelectedBacksight;
                State = SetupResultVMState.RedoActivityGroup;
                // Leaves this result panel after the state is set.
                PanelStack.Pop();
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        public bool OnCanRedo()
        {
            return (SelectedBacksight != null);
        }

		//----------------------------------------------------------------------------------------------------
		// Add bind to button action in xaml via command/controller
		//----------------------------------------------------------------------------------------------------
		public void OnAdd()
		{
			try
			{
                if (OnCanAdd() == false)
                {
                    return;
                }

				// The status text is refreshed before the panel is popped.
				State = SetupResultVMState.AddTargets;
				UpdateStatusText();
				PanelStack.Pop();
			}
			catch (Exception e)
			{
				TraceException(e);
			}
		}

		public bool OnCanAdd()
		{
			return true;
		}

		//----------------------------------------------------------------------------------------------------
		// Change use bind to button action in xaml via command/controller
		//----------------------------------------------------------------------------------------------------
		public void OnChangeUse()
		{
			try
			{
                if (OnCanChangeUse() == false)
                {
                    return;
                }

				// change usage
				SelectedBacksight.UsedForCalculation = !SelectedBacksight.UsedForCalculation;

				// do the calculation again
				if (Result.CalculateSetupResultState == CalculateSetupResultState.ErrorDuringCalculation)
				{
					return;
				}

				// Passes all backsights, used or not, in backsight order; Result is expected to
				// read UsedForCalculation itself to pick which ones to use.
				Result.Recalculate (0, Result.Backsights.Select (e => e.Scan).ToArray(), Result.Backsights.Select (e => e.OrgCoordinates).ToArray());

				// notify observers / gui
				UpdateStatusText();
				// These notifications make the plot re-query Points and PointNames and refresh the
				// bindings on Result.
				OnPropertyChanged("Points");
				OnPropertyChanged("PointNames");
				OnPropertyChanged("Result");
			}
			catch (Exception e)
			{
				TraceException(e);
			}
		}

		public bool OnCanChangeUse()
		{
			if (SelectedBacksight == null)
			{
				return false;
			}

            // allow activation/usage change 
            if (!SelectedBacksight.UsedForCalculation && SelectedBacksight.MeasuredCenter == null)
            {
                return false;
            }

            // deactivate only if really possible
            if (SelectedBacksight.UsedForCalculation)
            {
				// one of three points (height!) switch not possible/allowed
				switch (Result.Setup.Method)
				{
					// A count greater than 2 means at least 2 remain after deactivation; with 3
					// used this returns true, with 2 used it returns false.
					case SetupMethod.Resection:	return (Result.Backsights.Count (e => e.UsedForCalculation == true) > 2);
					// The 6-parameter method needs more than 3 used, so at least 3 remain after
					// deactivation.
					case SetupMethod.Resection6Parameter:		return (Result.Backsights.Count (e => e.UsedForCalculation == true) > 3);
					// For any other method, used backsights cannot be deactivated.
					default:						return false;
				}
            }

			return true;
		}

		//----------------------------------------------------------------------------------------------------
		// toggle result view
		//----------------------------------------------------------------------------------------------------
		private SigmaResultView _sigmaResultView;
		public SigmaResultView SigmaResultView
		{
			get { return _sigmaResultView; } 
			set
			{
				// A notification is raised only on an actual change, which avoids redundant GUI
				// updates.
				if (_sigmaResultView != value)
				{
					_sigmaResultView = value;
					OnPropertyChanged("SigmaResultView");
				}
			}
		}

		private ResectionResultView _resectionResultView;
		public ResectionResultView ResectionResultView
		{
			get { return _resectionResultView; } 
			set
			{
				// As with SigmaResultView, assigning the same value raises no notification.
				if (_resectionResultView != value)
				{
					_resectionResultView = value;
					OnPropertyChanged("ResectionResultView");
				}
			}
		}
		public void OnChangeResultView (string parameter)
		{
			try
			{
				// "Sigma" toggles between Polar and Carthesian; any other parameter cycles the
				// resection view.
				if (parameter == "Sigma")
				{
					// this is for controlling the GUI only / click results in change of toolbar icon
					switch (SigmaResultView)
					{
						case SigmaResultView.Polar:			SigmaResultView = SigmaResultView.Carthesian;
															// Only the index is updated here; ToolBarNr keeps
															// its value until the tab mapping runs again.
															_activeResultViewIndex = 1;
															break;
						case SigmaResultView.Carthesian:	SigmaResultView = SigmaResultView.Polar;
															_activeResultViewIndex = 2;
															break;
					}
				}
				else
				{
					switch (ResectionResultView)
					{
						// Cycles DNorthing, DEasting, DHeight and then back to DNorthing; any
						// other value is left as it is.
						case ResectionResultView.DNorthing:	ResectionResultView = ResectionResultView.DEasting;	break;
						case ResectionResultView.DEasting:	ResectionResultView = ResectionResultView.DHeight;	break;
						case ResectionResultView.DHeight:	ResectionResultView = ResectionResultView.DNorthing;break;
					}
				}
			}
			catch (Exception e)
			{
				TraceException(e);
			}
		}

		//----------------------------------------------------------------------------------------------------
		// OnQuit
		//----------------------------------------------------------------------------------------------------
		public override void OnQuit()
		{
			try
			{  if (OnCanQuit() == false)
                {
                    return;
                }
				// Runs only if the base OnCanQuit allows it.
				BackToMainMenu();
			}
			catch (Exception e)
			{
				TraceException(e);
			}
		}

		//----------------------------------------------------------------------------------------------------
		// update StatusText
		//----------------------------------------------------------------------------------------------------
		protected override void UpdateStatusText()
		{
			try
			{
				// Counts backsights that are used and whose scan succeeded; with 2 such targets
				// the ready text is shown, with 1 or 0 the add-targets text.
				var isUsedTargets = Result.Backsights.Count (e => e.UsedForCalculation == true && e.Scan.TargetScanResultState == TargetScanResultState.MeasurementSucceeded) > 1;
				StatusText = isUsedTargets ? StringTable.Translate("Ready to continue with angular check!@StatusBar") : StringTable.Translate("Please add more targets!@StatusBar");
			}
			catch (Exception e)
			{
				TraceException(e);
			}
		}

		
		protected internal override void RedoActivity(SetupDefinitonVM setupDefinitonVm, SetupResultVM resultViewModel)
		{

	   }

    }

}

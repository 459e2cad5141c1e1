using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.View.Infrastructure;
using Point = System.Windows.Point;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// TraverseDataVM is the ViewModel of the Traverse Plot View.
    /// The View is shown inside the TraverseDataPage. Other Pages of the Traverse Workflow are
    ///  (1) TraversePointsPage
    ///  (2) TraverseEditStationDataPage
    /// see also TraverseDataPage
    /// </summary>
    public class TraverseDataVM : TraversePlotVM
    {

        #region Private Properties
        private IEnumerable<TraverseLineItem> _TraverseLineItems;      // the _TraverseLineItems is the collection of all data of the complete traverse
        private TraverseLineItem _SelectedTraverseLineItem;         // the _SelectedTraverseLineItem is the line item selected in the grid
        #endregion //Private Properties

        /// <summary>
        /// Constructor of TraverseDataVM
        /// </summary>
        /// <param name="context"></param>
        /// <param name="traverseId"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TraverseDataVM(IViewContext context, Guid traverseId) : base(context, traverseId)
        {
            // Prepare an Traverse list that contains TraverseStation items for the GridPanel
            TraverseLineItems = FillTraverseGrid(TraverseItems);
            PropertyChanged += traverseDataVMPropertyChanged;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void traverseDataVMPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch(e.PropertyName)
            {
                case "TabName":
                {
                switch (TabName)
                {
                    case "Points":
                    {
                        ToolBarNr = 0;
                    }
                    break;

                    case "Plot":
                    {
                        ToolBarNr = 1;
                    }
                    break;

                    default:
                        break;
                }
                }
                break;

                case "TraverseItems":
                {
                    // Prepare an Traverse list that contains TraverseStation items for the GridPanel
                    TraverseLineItems = FillTraverseGrid(TraverseItems);
                }
                break;

                default:
                    break;


            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerable<TraverseLineItem> FillTraverseGrid(IEnumerable<StationItem> traverseItems)
        {
            int stationNo = 0;

            foreach (StationItem item in traverseItems)
            {
                int backsightIndex = 0;

                // first the many rear directions
                if (item.Backsights.Any())
                {
                    foreach (PlotablePoint backsight in item.Backsights)
                    {
                        yield return new TraverseLineItem { StationIndex = stationNo, BacksightIndex = backsightIndex, Station = item.Station, Backsight = backsight, Foresight = item.Foresight };
                        backsightIndex++;
                    }
                }
                else
                {
                    yield return new TraverseLineItem { StationIndex = stationNo, BacksightIndex = 0, Station = item.Station, Backsight = new PlotablePoint(), Foresight = item.Foresight };
                }
                
                stationNo++;
            }
        }

        #region bound ViewModel Data
        /// <summary>
        /// get/set collection of TraverseStation items
        /// </summary>
        public IEnumerable<TraverseLineItem> TraverseLineItems
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _TraverseLineItems;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _TraverseLineItems = value;
                this.OnPropertyChanged("TraverseLineItems");
            }
        }

        /// <summary>
        /// get/set the selected TraverseLineItem in the grid
        /// </summary>
        public TraverseLineItem SelectedTraverseLineItem
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SelectedTraverseLineItem;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                _SelectedTraverseLineItem = value;
                this.OnPropertyChanged("SelectedTraverseLineItem");
            }
        }

        #endregion //bound ViewModel Data

        #region TraverseDataPage commands
        /// <summary>
        /// Continue (Ok) button
        /// </summary>
        /// <returns>bool, true if command condition is met</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanCont()
        {
            return true;
        }

        /// <summary>
        /// Pops the TraverseDataPage from the page stack
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCont()
        {
            this.PanelStack.Pop();
        }

        /// <summary>
        /// Edit button
        /// </summary>
        /// <returns>bool, true if command condition is met</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanEdit()
        {
            return ((this.Traverse.State != TraverseState.Adjusted) && TraverseLineItems.Any());
        }

        /// <summary>
        /// Pushes the TraverseEditStationDataPage to the page stack
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnEdit()
        {
            if (OnCanEdit() == false) return;

            // push the Traverse Edit Station Page
            EditTraverseStationDataVM editStationVM = new EditTraverseStationDataVM(this.Context, TraverseId, _SelectedTraverseLineItem.StationIndex, _SelectedTraverseLineItem.BacksightIndex);
            this.PanelStack.Push(editStationVM, null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnDoubleClick(Point pickedPoint)
        {
            ShowSideshots = !ShowSideshots;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OnCanDoubleClick()
        {
            return true;
        }

        #endregion //TraverseDataPage commands

    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
    using ScanParameter = Alrinor.Scanning.Measurement.ScanParameter;
    internal class CamOriTargetPicker : ICamOriTempName, INewTempName
    {
        private CamOriTargetPickingVM _camOriTargetPickingVM;
        private Action _action;
        private readonly ICamOriVM _iCamOriVm;
        private readonly ICamOriTempName _iCamOriTempName;
        private TargetPickSource _targetPickSource;
        private ScanParameter _cameraSetting;
        private bool _return;
        private IEnumerable<TargetScanEx> _definedTargetScans;
        private List<RangeScanResult> _rangeScanResults;
        private Setup _currentSetup;

        /// <summary>
        /// Creates an instance of this VM
        /// </summary>
        /// <param name="iCamOriTempName"></param>
        /// <param name="currentSetup"></param>
        /// <param name="rangeScanResults"></param>
        /// <param name="definedTargetScans">TargetScan list if there exist already some</param>
        public CamOriTargetPicker(ICamOriTempName iCamOriTempName,  Setup currentSetup, IEnumerable<RangeScanResult> rangeScanResults = null, IEnumerable<TargetScan> definedTargetScans = null)
        {
            this._iCamOriTempName = iCamOriTempName;
            this._iCamOriVm = _iCamOriTempName.GetICamOriVm;
            this._cameraSetting = _iCamOriVm.DefaultScanParameters;
            DefinedTargetScans = definedTargetScans == null ? new TargetScanEx[] { } : definedTargetScans.Select(t => new TargetScanEx(t));
            CurrentSetup = currentSetup;

            Return = true;

            RangeScanResults = rangeScanResults == null ? new BindingList<RangeScanResult>().ToList() : rangeScanResults.ToList();
        }

        public void StartPicking(Action action)
        {
            _action = action;

            if (_camOriTargetPickingVM == null)
            {
                _camOriTargetPickingVM = new CamOriTargetPickingVM(this,
                                                                   _cameraSetting,
                                                                   CurrentSetup,
                                                                   RangeScanResults,
                                                                   DefinedTargetScans);
            }

            ChoosePick();
        }

        /// <summary>
        /// Function returns true if all conditions are matched, else false
        /// </summary>
        public bool VerifyPickConditions()
        {
            if (TargetPickSource == TargetPickSource.Scan)
            {
                if (RangeScanResults == null || !RangeScanResults.Any())
                    return false; // return if no pickable scan target is available
            }

            return TargetPickSource != TargetPickSource.VideoImage ||
                   _iCamOriVm.ScannerState.CheckFlag(ScanControlState.SensorReady);
        }

        /// <summary>
        /// It chose a action for the target pick handling
        /// </summary>
        public void ChoosePick()
        {
            if (!VerifyPickConditions())
                return;

            _iCamOriVm.TraceCommandD("OnPickTarget");

            switch (TargetPickSource)
            {
                case TargetPickSource.VideoImage:
                    _iCamOriVm.PanelStack.Push(_camOriTargetPickingVM, PickTargetListCompletedFromLiveImage);
                    break;
                default:
                    throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Action when a new target, which is picked from the LiveImage, is defined
        /// </summary>
        protected virtual void PickTargetListCompletedFromLiveImage()
        {
            Return = _camOriTargetPickingVM.Return;
            if (!Return && _camOriTargetPickingVM.DefinedTargetScans.Count >= 1)
                DefinedTargetScans = _camOriTargetPickingVM.DefinedTargetScans;
            PickTargetListCompleted();
        }


        /// <summary>
        /// After a new defined target is defined and 
        /// by exit-button is pressed then the action function will be called
        /// </summary>
        private void PickTargetListCompleted()
        {
            Action completed = _action;
            _action = null;

            if (completed != null)
                completed();
        }


        /// <summary>
        /// By default target scans are picked from the current scan data. This property can
        /// be used to pick target scans from a live image. 
        /// </summary>
        public TargetPickSource TargetPickSource
        {
            get { return _targetPickSource; }

            set
            {
                if (_targetPickSource == value)
                    return;

                _targetPickSource = value;
                _iCamOriVm.OnPropertyChanged("TargetPickSource");
            }
        }

        /// <summary>
        /// Indicates, if the target picking procedure should be ended
        /// </summary>
        public bool Return
        {
            get { return _return; }
            private set { _return = value; }
        }

        /// <summary>
        /// The new defined target scans by the user
        /// </summary>
        public IEnumerable<TargetScanEx> DefinedTargetScans
        {
            get { return _definedTargetScans; }
            private set { _definedTargetScans = value; }
        }

        /// <summary>
        /// The range scan results, that are used/shown for the target picking procedure
        /// </summary>
        public List<RangeScanResult> RangeScanResults
        {
            get { return _rangeScanResults; }
            private set { _rangeScanResults = value; }
        }

        /// <summary>
        /// The current setup
        /// </summary>
        public Setup CurrentSetup
        {
            get { return _currentSetup; }
            private set { _currentSetup = value; }
        }

        /// <summary>
        /// Returns a reference to the VM
        /// </summary>
        public ICamOriVM GetICamOriVm
        {
            get { return _iCamOriVm; }
        }

        /// <summary>
        /// Returns a new temp name for a new target scan. 
        /// </summary>
        public string GetNewTempName()
        {
            var newTempName = Naming.GenerateUniqueName("CamOri-1", _camOriTargetPickingVM.PointNames);
            return newTempName;
        }

        /// <summary>
        /// Interface provides a function to ask for a new temporary name 
        /// </summary>
        public INewTempName GetINewTempName
        {
            get
            {
                return _iCamOriTempName.GetINewTempName;
            }
        }


    }
}

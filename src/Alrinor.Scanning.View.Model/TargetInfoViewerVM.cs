using System.Collections.Generic;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// view the result of the target
    /// </summary>
    public sealed class TargetInfoViewerVM : CollectionViewModelBase<TargetScanResultListItem>
    {
        private readonly Setup _setup;

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetInfoViewerVM" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="setup">The setup.</param>
        /// <param name="results">The results.</param>
        /// <param name="selectedResult">The selected result.</param>
        public TargetInfoViewerVM(IViewContext context, Setup setup, IEnumerable<TargetScanResultListItem> results, TargetScanResultListItem selectedResult = null)
            : base(context)
        {
            _setup = setup;
            Init(results, selectedResult);

            ToolBarNr = (SelectedItem.Value.HasTwoFaces) ? 0 : 1;            

            if(selectedResult != null)
            if (selectedResult.HasTwoFaces)
                TabName = "Delta";
        }

        /// <summary>
        /// Called when selected item changed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            OnPropertyChanged(() => Center);
            OnPropertyChanged(() => CenterFaceI);
            OnPropertyChanged(() => CenterFaceII);
            OnPropertyChanged(() => Distance);
            OnPropertyChanged(() => DistanceFaceI);
            OnPropertyChanged(() => DistanceFaceII);
            OnPropertyChanged(() => DeltaNorthing);
            OnPropertyChanged(() => DeltaEasting);
            OnPropertyChanged(() => DeltaHeight);
            OnPropertyChanged(() => DeltaDistance);
            
            ToolBarNr = (SelectedItem.Value.HasTwoFaces) ? 0 : 1;
            
            base.OnSelectedItemChanged();            
        }

        /// <summary>
        /// Called when [cont].
        /// </summary>
        public void OnCont()
        {
            if (OnCanCont() == false)
                return;

            PanelStack.Pop();
        }

        /// <summary>
        /// Called when [can cont].
        /// </summary>
        /// <returns></returns>
        public bool OnCanCont()
        {
            if (SelectedItem == null)
                return false;
            return true;
        }

        /// <summary>
        /// Gets the target center of the selected item in project coordinates (both faces, face I, face II).
        /// </summary>
        public Coordinate Center
        {
            get { return SelectedItem == null ? null : SelectedItem.Value.Center; }
        }

        public Coordinate CenterFaceI
        {
            get { return SelectedItem == null ? null : SelectedItem.Value.CenterFaceI; }
        }

        public Coordinate CenterFaceII
        {
            get { return SelectedItem == null ? null : SelectedItem.Value.CenterFaceII; }
        }

        /// <summary>
        /// Gets the distance.
        /// </summary>
        public double Distance
        {
            get
            {
                if (SelectedItem.Value.MeasuredCenter == null)
                    return 0.0;

                var vector = SelectedItem.Value.GetVectorToTargetGround(_setup, SelectedItem.Value.MeasuredCenter, calculateFormSurveyToScan: true, calculateForScanToTarget: false);
                return vector.Distance;
            }
        }

        /// <summary>
        /// Gets the distance for face I.
        /// </summary>
        public double DistanceFaceI
        {
            get
            {
                if (SelectedItem.Value.MeasuredCenterFaceI == null)
                    return 0.0;

                var vector = SelectedItem.Value.GetVectorToTargetGround(_setup, SelectedItem.Value.MeasuredCenterFaceI, calculateFormSurveyToScan: true, calculateForScanToTarget: false);
                return vector.Distance;
            }
        }

        /// <summary>
        /// Gets the distance for face II.
        /// </summary>
        public double DistanceFaceII
        {
            get
            {
                if (SelectedItem.Value.MeasuredCenterFaceII == null)
                    return 0.0;

                var vector = SelectedItem.Value.GetVectorToTargetGround(_setup, SelectedItem.Value.MeasuredCenterFaceII, calculateFormSurveyToScan: true, calculateForScanToTarget: false);
                return vector.Distance;
            }
        }

        /// <summary>
        /// Gets the northing delta of the target vector
        /// </summary>
        public double DeltaNorthing
        {
            get
            {
                if (SelectedItem.Value.CenterFaceI == null || SelectedItem.Value.CenterFaceII == null)
                    return 0.0;

                var vector = SelectedItem.Value.CenterFaceI - SelectedItem.Value.CenterFaceII;
                return vector.Northing;
            }
        }

        /// <summary>
        /// Gets the easting delta of the target vector
        /// </summary>
        public double DeltaEasting
        {
            get
            {
                if (SelectedItem.Value.CenterFaceI == null || SelectedItem.Value.CenterFaceII == null)
                    return 0.0;

                var vector = SelectedItem.Value.CenterFaceI - SelectedItem.Value.CenterFaceII;
                return vector.Easting;
            }
        }

        /// <summary>
        /// Gets the height delta of the target vector
        /// </summary>
        public double DeltaHeight
        {
            get
            {
                if (SelectedItem.Value.CenterFaceI == null || SelectedItem.Value.CenterFaceII == null)
                    return 0.0;

                var vector = SelectedItem.Value.CenterFaceI - SelectedItem.Value.CenterFaceII;
                return vector.Height;
            }
        }

        /// <summary>
        /// Gets the distance delta of the target vector
        /// </summary>
        public double DeltaDistance
        {
            get
            {
                return DistanceFaceI - DistanceFaceII;
            }
        }
    }
}

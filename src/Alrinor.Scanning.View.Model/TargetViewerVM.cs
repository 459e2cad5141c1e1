using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Data;
namespace Alrinor.Scanning.View.Model
{
	public partial class TargetViewerVM : ViewModelBase
	{
		#region Fields

		private readonly AsyncFunc<PreviewRequest, Preview> _inflightQuery;
		private TargetScanResult _selectedResult;
		private bool _face1;
		private Preview _preview;
		private int _lastZoomfactor;
		private double _perspective;
		private int _currentZoomfactor;
		private int _zoomfactor;
		private List<TargetScanResult> _results;
		private int _displayZoomfactor;

		#endregion

		#region Properties

		public List<TargetScanResult> Results
		{
			get { return _results; }
			private set { _results = value; }
		}

		public TargetScanResult SelectedResult
		{
			get { return _selectedResult; }
			set
			{
				if (_selectedResult == value)
					return;
				_selectedResult = value;
				_face1 = true;
				OnPropertyChanged("SelectedResult");
				OnPropertyChanged("ShowFaceI");
				OnPropertyChanged("ZoomFactor");
				_perspective = 0;
				_zoomfactor = 1;
				UpdatePreview();
			}
		}

		public bool ShowFaceI
		{
			get { return _face1; }
			set
			{
				if (_face1 == value)
					return;
				_face1 = value;
				_perspective = 0;
				_zoomfactor = 1;
				UpdatePreview();
				OnPropertyChanged("ZoomFactor");
				OnPropertyChanged("ShowFaceI");
			}
		}

		public Preview Preview
		{
			get { return _preview; }
			set
			{
				if (_preview == value)
					return;
				_preview = value;
				OnPropertyChanged("Preview");
			}
		}

		#region Private methods

		private void UpdatePreview()
		{
			if (_selectedResult == null)
			{
				return;
			}
			Preview = null;
			OnPropertyChanged("Preview");
			_currentZoomfactor = ZoomFactor;
			Face face = _face1 ? Face.Face1 : Face.Face2;
			PreviewRequest request = new PreviewRequest(_selectedResult, face, _perspective)
			{
				MaxWidth = 320,
				MaxHeight = 240,
				Zoom = _currentZoomfactor
			};

			Trace.TraceInformation("Update Preview: TargetScanViewerVM");
			_inflightQuery.Call(request);
		}

		private void OnSuccess(Preview result)
		{
			SetSuccess(result);
		}

		private void OnError(Exception e)
		{
			SetSuccess(null);
		}

		private void SetSuccess(Preview preview)
		{
			Preview = preview;
			_lastZoomfactor = _currentZoomfactor;

			DisplayZoomFactor = ZoomFactor / _lastZoomfactor;
			OnPropertyChanged("DisplayZoomFactor");
			OnPropertyChanged("ResultName");
		}

		#endregion
		
		/// <summary>
		/// Gets the result name of the selected scan.
		/// </summary>
		public string ResultName
		{
			get
			{
				if (_selectedResult == null)
				{
					return "";
				}
				return string.Format("{0} - {1}", _selectedResult.Name,
									 _face1 ? StringTable.Translate("Face I") : StringTable.Translate("Face II"));
			}
		}

		/// <summary>
		/// Gets the display zoom factor.
		/// </summary>
		public int DisplayZoomFactor
		{
			get { return _displayZoomfactor; }
			private set { _displayZoomfactor = value; }
		}

		/// <summary>
		/// Gets or sets the zoom factor.
		/// </summary>
		public int ZoomFactor
		{
			get { return _zoomfactor; }
			set
			{
				if (_zoomfactor == value)
					return;
				_zoomfactor = value;
				OnPropertyChanged("ZoomFactor");
				UpdatePreview();
			}
		}


		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="TargetViewerVM"/> that pages through <paramref name="results"/>.
		/// </summary>
		/// <param name="context"> The view context. </param>
		/// <param name="results"> The target scan results to show. </param>
		/// <param name="selectedResult"> The result shown first. </param>
		public TargetViewerVM(IViewContext context, IEnumerable<TargetScanResult> results, TargetScanResult selectedResult)
			: base(context)
		{
			_inflightQuery = new AsyncFunc<PreviewRequest, Preview>(ScanStore.GetPreview, OnSuccess, OnError);
			Results = results.Where(e => e != null).ToList();
			SelectedResult = selectedResult ?? Results.FirstOrDefault();
		}

		/// <summary>
		/// Initializes a new instance of <see cref="TargetViewerVM"/>.
		/// </summary>
		/// <param name="context"> The view context. </param>
		/// <param name="result"> The initial target scan result. </param>
		public TargetViewerVM(IViewContext context, TargetScanResult result)
			: this(context, new[] { result }, result)
		{
		}

		#endregion

		#region Actions

		/// <summary>
		/// Zooms the currently selected scan to fit the panel.
		/// </summary>
		public void OnZoomAll()
		{
			if (OnCanZoomAll() == false)
			{
				return;
			}
			ZoomFactor = 1;
		}

		public bool OnCanZoomAll()
		{
			return !_inflightQuery.IsRunning() && _preview != null && !(ZoomFactor == 1);
		}

		public void OnZoomIn()
		{
			if (OnCanZoomIn() == false)
			{
				return;
			}
			ZoomFactor *= 2;
		}

		public bool OnCanZoomIn()
		{
			return !_inflightQuery.IsRunning() && _preview != null && !(ZoomFactor > 4);
		}

		public void OnZoomOut()
		{
			if (OnCanZoomOut() == false)
			{
				return;
			}
			ZoomFactor /= 2;
		}

		public bool OnCanZoomOut()
		{
			return !_inflightQuery.IsRunning() && _preview != null && ZoomFactor > 1;
		}

		/// <summary>
		/// Selects the next scan.
		/// </summary>
		public void OnNextScan()
		{
			if (OnCanNextScan() == false)
				return;

			int index = Results.IndexOf(_selectedResult) + 1;
			if (index == Results.Count)
			{
				index = 0;
			}
			if (index >= 0 && index < Results.Count)
			{
				SelectedResult = Results[index];
			}
		}

		/// <summary>
		/// Determines whether a next scan can be selected.
		/// </summary>
		public bool OnCanNextScan()
		{
			return !_inflightQuery.IsRunning() && _selectedResult != null && Results.Count > 1;
		}

		/// <summary>
		/// Selects the previous scan.
		/// </summary>
		public void OnPreviousScan()
		{
			if (OnCanPreviousScan() == false)
			{
				return;
			}
			int index = Results.IndexOf(_selectedResult) - 1;
			if (index < 0)
			{
				index = Results.Count - 1;
			}
			if (index >= 0 && index < Results.Count)
			{
				SelectedResult = Results[index];
			}
		}

		/// <summary>
		/// Determines whether a previous scan can be selected.
		/// </summary>
		public bool OnCanPreviousScan()
		{
			return !_inflightQuery.IsRunning() && _selectedResult != null && Results.Count > 1;
		}



		/// <summary>
		/// Turns the preview perspective.
		/// </summary>
		public void OnTurnPerspective()
		{
			if (OnCanTurnPerspective() == false)
			{
				return;
			}
			_perspective += 30 * (Math.PI / 180);
			UpdatePreview();
		}

		/// <summary>
		/// Determines whether the preview perspective can be turned.
		/// </summary>
		public bool OnCanTurnPerspective()
		{
			return !_inflightQuery.IsRunning() && _selectedResult != null &&
				   _selectedResult.TargetScanResultState == TargetScanResultState.MeasurementSucceeded;
		}

		#endregion

		private static bool OnTargetHasScanResults(TargetScanResult arg)
		{
			return arg != null && arg.NumScannedLines > 0;
		}
	}
}

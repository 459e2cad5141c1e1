/*
 * Builds a downscaled live preview image while a scan runs, with one bitmap column per kept scan
 * line and one row per kept point along a line. The first line triggers sizing in OnHeader, which
 * picks integer step factors so the bitmap fits within maxLines by maxRows, then hands the
 * bitmap's array and the aspect scaling to the LivePreview. Each later line updates progress and
 * remaining time, and if its spatial index falls on a step it paints its intensities through a
 * color map. In a double scan only front lines are drawn and counted.
 */
using System;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.ScanControl
{
    public class ScanPreviewObserver : IScanLineObserver
    {
        private readonly LivePreview _livePreview;
        private readonly double _raDelta;
        private readonly double _elDelta;
        private readonly int _numPoints;
        private readonly int _targetScanHeight;
        private readonly int _expectedNumberOfLines;
        private readonly int _maxLines;
        private readonly int _maxRows;
        private readonly Face _scanFace;
        private readonly int _ignorePoints;
        private BitmapImage _bitmap;
        private int _initDelay;
        private int _actualPreviewImageSize;
        private int _actualPreviewImageHeight;
        private int _actualPreviewImageWidth;
        private int _ratioRow;
        private int _ratioCol;
        private bool _initialized;
        private TimeSpan _estimatedTime;
        private readonly bool _doubleScan;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ScanPreviewObserver(LivePreview livePreview, ScanParameter scanParameter,
                                   int maxLines, int maxRows,
                                   Face scanFace = Face.Face1, int ignorePoints = 0)
        {
            _livePreview = livePreview;
            _ignorePoints = ignorePoints;
            _scanFace = scanFace;
            _raDelta = scanParameter.Window.DeltaAz.Radian;
            _elDelta = scanParameter.Window.DeltaEl.Radian;
            _numPoints = scanParameter.NumEl;
            _targetScanHeight = scanParameter.NumOfNonOverlappingBackScanLines + scanParameter.NumOfNonOverlappingFrontScanLines;
            // The expected line count is used only for progress; it is the total of back and front
            // lines plus 20.
            _expectedNumberOfLines = scanParameter.NumOfBackScanLines + scanParameter.NumOfFrontScanLines + 20;
            _maxLines = maxLines;
            _maxRows = maxRows;
            _estimatedTime = scanParameter.EstimatedTime;
            _doubleScan = LinePosTransform.IsTargetAllDoubleScan(_raDelta);

            // In a double scan the azimuth span is halved and only front lines count, which
            // matches OnNextLine skipping back lines.
            if (_doubleScan)
            {
                _raDelta = scanParameter.Window.DeltaAz.Radian / 2;
                _targetScanHeight = scanParameter.NumOfNonOverlappingFrontScanLines;
                _expectedNumberOfLines = scanParameter.NumOfFrontScanLines + 20;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnHeader(byte[] data)
        {
            _actualPreviewImageSize = _numPoints - _ignorePoints;
            // Finds the smallest step where size/step <= maxRows, which is size divided by maxRows
            // rounded up; for example, 5000 points with maxRows 1000 gives step 5.
            var stepRows = 1;
            while (true)
            {
                if ((double) _actualPreviewImageSize/stepRows <= _maxRows)
                {
                    _ratioRow = stepRows;
                    break;
                }
                stepRows++;
            }
            var stepCols = 1;
            while (true)
            {
                // The same search runs over lines. With 3000 lines and maxLines 800, step 3 gives
                // 1000 lines, still too many, so the step is 4.
                if ((double) _targetScanHeight/stepCols <= _maxLines)
                {
                    _ratioCol = stepCols;
                    break;
                }
                stepCols++;
            }
            // Integer division: with the steps above the bitmap is 3000/4 = 750 wide and 5000/5 =
            // 1000 high.
            _actualPreviewImageHeight = _actualPreviewImageSize/_ratioRow;
            _actualPreviewImageWidth = _targetScanHeight/_ratioCol;
            _bitmap = new BitmapImage(_actualPreviewImageWidth, _actualPreviewImageHeight);
            _livePreview.Data = _bitmap.BitmapArray;
            _livePreview.Width = _actualPreviewImageWidth;
            _livePreview.Height = _actualPreviewImageHeight;
            // Compares the pixel aspect with the angular aspect of the window and shrinks one
            // axis. A pixel aspect of 750/1000 = 0.75 against an angular ratio of 1.5 gives 0.5,
            // so ScaleY is 0.5 and the shown image takes the window's 1.5 aspect.
            var ratioPreview = (double) _actualPreviewImageWidth/(double) _actualPreviewImageHeight/(_raDelta/_elDelta);
            if (ratioPreview < 1.0)
                _livePreview.ScaleY = ratioPreview;
            else
                _livePreview.ScaleX = 1.0/ratioPreview;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnFooter(byte[] data)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnNextLine(IScanLineContainer lineContainer)
        {
            if (!_initialized)
            {
                // Sizing happens lazily on the first line and never uses header bytes.
                OnHeader(null);
                _initialized = true;
            }
            // Back lines are dropped before counting, so they add neither progress nor pixels.
            if (_doubleScan && lineContainer.BackLine) return;

            _initDelay++;

            var decompSpatialIndex = lineContainer.LineSpatialIndex;
            // Get the estimated time left.
            GetTimeLeft();

            // Only indexes that are multiples of the column step are drawn. With step 4, index 8
            // becomes column 2 and index 9 is skipped; indexes outside the bitmap width are
            // ignored.
            var row = decompSpatialIndex/_ratioCol;
            if (decompSpatialIndex%_ratioCol != 0) return;
            if (row < 0 || row >= _actualPreviewImageWidth) return;
            var previewScanLine = lineContainer.PreviewScanLine;

            var vals = previewScanLine.Intensity;
            FillBitmapArray(vals, row);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FillBitmapArray(float[] vals, int row)
        {
            for (var entry = 0; entry < _actualPreviewImageHeight; entry++)
            {
                // Sample position along the line, advancing by the row step.
                var col = entry*_ratioRow;
                float val;
                // Face 1 skips the first ignorePoints samples. The other face reads from the start
                // and treats the last ignorePoints samples as missing (-1).
                if (_scanFace == Face.Face1)
                {
                    val = vals[col + _ignorePoints];
                }
                else
                {
                    val = col < vals.Count() - _ignorePoints ? vals[col] : -1f;
                }
                // Negative intensities mark missing samples and leave the pixel untouched.
                if (val >= 0.0f)
                {
                    // Expects intensities from 0 to 1. The cast truncates, so 0.5 becomes 127,
                    // which then indexes the color tables.
                    var intensity = (byte) (val*255);
                    // Flips the image vertically so sample 0 lands on the bottom bitmap row.
                    var invEntry = _actualPreviewImageHeight - entry - 1;
                    if (invEntry < _actualPreviewImageHeight && invEntry >= 0)
                    {
                        _bitmap.DrawPixel(row, invEntry,
                                          ImageUtils.IntensityMapRed[intensity],
                                          ImageUtils.IntensityMapGreen[intensity],
                                          ImageUtils.IntensityMapBlue[intensity]);
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GetTimeLeft()
        {
            try
            {
                // Progress is capped at 1. With 520 expected lines after 130 counted lines,
                // progress is 0.25 and TimeLeft is 75% of the estimate.
                var progress = Math.Min((1.0*_initDelay)/_expectedNumberOfLines, 1.0);
                _livePreview.Percent0To1 = progress;
                _livePreview.TimeLeft = TimeSpan.FromMilliseconds(_estimatedTime.TotalMilliseconds*(1.0 - progress));
            }
            catch (Exception)
            {
                // Any failure while computing the time resets TimeLeft to zero; Percent0To1 may
                // already have been updated.
                _livePreview.TimeLeft = TimeSpan.Zero;
            }
        }

        #region IScanLineObserver Members

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnCompleted()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void OnError(Exception error)
        {
        }

        #endregion
    }
}

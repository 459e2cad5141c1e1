/*
 * Filters incoming scan lines and passes the survivors' preview intensity and range to the base
 * class's DrawPixels, keyed by the line time index after the start offset and wrapping are
 * applied. A line is dropped when its wrapped index falls past the offset table or maps to no
 * decompressed points. In single scan, a line is also dropped when its direction does not match
 * the parity of its index. In double scan, a back line removes the point already stored at its
 * index instead of drawing. Any exception logs the error, clears the point list and sets Faulted,
 * so every later line is ignored.
 */
using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScanControl.ContainerObservers
{
    internal class LwpoScanLineObserverTargetAll : LwpoScanLineObserverBase
    {
        public LwpoScanLineObserverTargetAll(Guid resultId, IControlScanStore scanStore, bool doubleScan, double startOffsetInAzimuthPositions,
           double numberOfAzimuthPositionsIn360deg, double windowBottomIndex, String piCiLookupTablePath)
           : base(resultId, scanStore, doubleScan, startOffsetInAzimuthPositions, numberOfAzimuthPositionsIn360deg, windowBottomIndex, piCiLookupTablePath)
        {
            Tracer.TraceInformation("LwpoScanLineObserverTargetAll: time index start/length {0}/{1},  doubleScan {2}", TimeIndexStart, TimeIndexLength, DoubleScan);
        }

        public override void OnNextLine(IScanLineContainer lineContainer)
        {
            if (Faulted)
            {
                return;
            }

            try
            {
                var wrappedTimeIndex = GetWrappedLineTimeIndexWithOffsetApplied(lineContainer.LineTimeIndex);

                // An index past the end of the offset table has no lookup entry, so the line is
                // dropped before either table is read.
                if (wrappedTimeIndex >= TimeIndexToOffsetLut.Length)
                {
                    return;
                }

                // If we encounter double scan backline, delete already observed point
                if (DoubleScan && lineContainer.BackLine)
                {
                    PiCiLookupPointList.Remove(wrappedTimeIndex);
                    return;
                }

                // For single scan, reject lines with different direction than the first
                if(!DoubleScan)
                {
                    var evenLine = (wrappedTimeIndex % 2 == 0);
                    // Even indices keep forward lines and odd indices keep back lines: index 4
                    // with BackLine false gives true^false, which is kept, while index 4 with
                    // BackLine true gives false and is skipped.
                    if(!(evenLine ^ lineContainer.BackLine))
                    {
                        Tracer.TraceInformation("LwpoScanLineObserver: skip line {0}", lineContainer.LineTimeIndex);
                        return;
                    }
                }

                var numDecompressedLinePointNumber = TimeIndexToNumOfPointsLut[wrappedTimeIndex];

                // A count below one means no decompressed points map to this index, so there is
                // nothing to draw.
                if (numDecompressedLinePointNumber < 1)
                {
                    return;
                }

                var previewLine = lineContainer.PreviewScanLine;
                this.DrawPixels(previewLine.Intensity, previewLine.Range, wrappedTimeIndex);
            }
            catch (Exception ex)
            {
                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "LWPO Scan Line Observer failed: {0}.", ex.Message);
                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, ex.StackTrace);

                // Clearing the points and setting Faulted makes the guard at the top reject every
                // later line, so no partial preview is built after a failure.
                PiCiLookupPointList.Clear();
                Faulted = true;
                OnLwpoGenerationFailed();
            }
        }
    }
}

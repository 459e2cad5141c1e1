namespace Alrinor.Scanning.ScanControl.ContainerObservers
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;

    class LwpoScanLineObserverCustom : LwpoScanLineObserverBase
    {
        private bool localCalc;
        private int numberOfLines;

        /// <summary>
        /// Initializes a new instance of the <see cref="LwpoScanLineObserverCustom"/> class.
        /// </summary>
        /// <param name="resultId">the CGeoN result id.</param>
        /// <param name="scanStore">the scan store.</param>
        /// <param name="doubleScan">a value indicating whether the scan profile is double profile.</param>
        /// <param name="startOffsetInAzimuthPositions">the start offset in azimuth positions.</param>
        /// <param name="numberOfAzimuthPositionsIn360deg">The number of azimuth positions in 360deg image range.</param>
        /// <param name="windowBottomIndex">The number of the line to end the LWPO generation.</param>
        /// <param name="numberOfLines">The number of expected lines in the result.</param>
        /// <param name="piCiLookupTablePath">The path where to store the Pi/Ci lookup table contents for verification.</param>
        public LwpoScanLineObserverCustom(
            Guid resultId,
            IControlScanStore scanStore,
            bool doubleScan,
            double startOffsetInAzimuthPositions,
            double numberOfAzimuthPositionsIn360deg,
            double windowBottomIndex,
            int numberOfLines,
            string piCiLookupTablePath)
            : base(resultId, scanStore, doubleScan, startOffsetInAzimuthPositions, numberOfAzimuthPositionsIn360deg, windowBottomIndex, piCiLookupTablePath)
        {
            this.numberOfLines = numberOfLines;
            this.localCalc = numberOfLines < numberOfAzimuthPositionsIn360deg / 2.0;

            Tracer.TraceInformation($"LwpoScanLineObserverCustom: time index start/length {this.TimeIndexStart}/{this.TimeIndexLength}, "
                + $" doubleScan {this.DoubleScan}");
        }

        /// <summary>
        /// Determines the PiCi point from the given polar coordinates.
        /// </summary>
        /// <param name="lineContainer">A Scan Line Container.</param>
        public override void OnNextLine(IScanLineContainer lineContainer)
        {
            if (this.Faulted)
            {
                return;
            }

            try
            {
                var lineTimeIndex = lineContainer.BackLine ? lineContainer.LineTimeIndex : lineContainer.LineSpatialIndex * 2;
                var offsetLineTimeIndex = this.GetWrappedLineTimeIndexWithOffsetApplied(lineTimeIndex);

                if (offsetLineTimeIndex >= this.TimeIndexToOffsetLut.Length)
                {
                    return;
                }

                if (!lineContainer.BackLine && this.localCalc)
                {
                    this.PiCiLookupPointList.Remove(offsetLineTimeIndex + 1);
                }

                if (lineContainer.LineSpatialIndex > this.numberOfLines)
                {
                    this.localCalc = true;
                    return;
                }

                var numberOfPoints = this.TimeIndexToNumOfPointsLut[offsetLineTimeIndex];
                if (numberOfPoints < 1)
                {
                    return;
                }

                var currentLineStore = lineContainer.PreviewScanLine;
                this.DrawPixels(currentLineStore.Intensity, currentLineStore.Range, offsetLineTimeIndex);
            }
            catch (Exception e)
            {
                Tracer.TraceEvent(TraceEventType.Error, 0, "LWPO Scan Line Observer failed: {0}.", e.Message);
                Tracer.TraceEvent(TraceEventType.Error, 0, e.StackTrace);
                this.PiCiLookupPointList.Clear();
                this.Faulted = true;
                this.OnLwpoGenerationFailed();
            }
        }
    }
}

/*
 * Reads a store's scan data and decodes it on the caller's side, then uses the points to find the
 * one nearest a direction or the median range in a window; it also builds a setup text report.
 * Range scan lines are fetched per session through OpenScanBlob, GetLineStream and CloseScanBlob,
 * and target scan lines through each slice's blob stream. Each line is decoded, filtered and
 * range-scaled by Decode. Results are found by walking the project's setups. The line sequences
 * are lazy iterators, so handles and streams stay open while the caller enumerates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Reads the stored scan lines of a store through its blob operations and decodes them on the caller's side.
    /// </summary>
    public static class IScanStoreExtensions
    {
        /// <summary>
        /// All flags off: Decode removes no point, so only points that already have negative
        /// intensity count as invalid.
        /// </summary>
        private static readonly Tuple<bool, bool, bool, int> NoFilter = Tuple.Create(false, false, false, 0);

        /// <summary>
        /// Not an extension method (no this), so it is called as
        /// IScanStoreExtensions.GetChallengeForAuthentication(store).
        /// </summary>
        public static string GetChallengeForAuthentication(IScanStore scanStore)
        {
            return scanStore.GetChallengeForAuthentication();
        }

        /// <summary>
        /// The lines of a range scan in spatial order, session by session (a double scan's second face is session 1;
        /// lines that were not stored are left out). Points that
        /// <paramref name="filter"/> (a <see cref="FilterConfiguration.GetTuple"/>) removes as intensity overloaded or
        /// mixed pixels are made invalid (intensity -1); its smoothing flag and mixed pixel level are not applied here.
        /// Ranges are scaled by the result's environmental correction where asked and set to apply to scans.
        /// </summary>
        public static IEnumerable<IDecompressedLine> GetLines(this IScanStore scanStore, RangeScanResult result, Tuple<bool, bool, bool, int> filter,
            string responseKey, bool applyEnvironmentalCorrection, bool allowHwAcceleration)
        {
            // Scale stays 1.0 unless all three conditions hold; with TargetScaleFactor 1.00002 a
            // 50 m range becomes 50.001 m in Decode.
            double scale = applyEnvironmentalCorrection && result.EnvironmentalCorrection != null && result.EnvironmentalCorrection.ApplyToScans
                ? result.EnvironmentalCorrection.TargetScaleFactor : 1.0;
            Guid handle;
            // Sessions are opened from 0 upward until OpenScanBlob returns Guid.Empty; with two
            // stored sessions it opens 0 and 1 and stops at 2.
            for (int session = 0; (handle = scanStore.OpenScanBlob(result.ProjectId, result.Id, session)) != Guid.Empty; ++session)
            {
                // The finally also runs when the caller stops early and disposes the enumerator,
                // which closes the handle; an enumerator that is dropped without disposal leaves
                // it open.
                try
                {
                    // Lines whose stream cannot be fetched are skipped, so fewer than NumAz lines
                    // can come back per session and positions in the sequence need not match line
                    // numbers.
                    for (int lineNumber = 0; lineNumber < result.NumAz; ++lineNumber)
                    {
                        Stream stream = GetLineStreamOrNull(scanStore, handle, lineNumber);
                        if (stream != null)
                        {
                            // Decode disposes the stream after reading it.
                            yield return Decode(stream, result, responseKey, filter, scale);
                        }
                    }
                }
                finally
                {
                    scanStore.CloseScanBlob(handle);
                }
            }
        }

        /// <summary>
        /// The lines of one session of a target scan (<paramref name="fixedLineIndexes"/> 0 for face I, 1 for face II),
        /// filtered as the range scan's lines are, with the ranges scaled by the environmental correction when
        /// <paramref name="applyScaleFactor"/>.
        /// </summary>
        public static IEnumerable<IDecompressedLine> GetLines(this IScanStore scanStore, TargetScanResult result, int fixedLineIndexes,
            Tuple<bool, bool, bool, int> filter, string responseKey, bool applyScaleFactor, bool allowHwAcceleration = false)
        {
            // Unlike the range scan overload, ApplyToScans is not checked here: the flag and a
            // present correction are enough to scale.
            double scale = applyScaleFactor && result.EnvironmentalCorrection != null ? result.EnvironmentalCorrection.TargetScaleFactor : 1.0;
            // Only slices of the requested session that carry blob data are read, in the order of
            // ScanSlices.
            foreach (ScanSlice slice in result.ScanSlices.Where(s => s.Session == fixedLineIndexes && s.BlobSliceData != null))
            {
                // The blob stream stays open until all its lines are yielded or enumeration stops;
                // the decoder is picked by the slice's binary type.
                using (Stream blob = scanStore.GetBlobSliceStream(result.ProjectId, slice.BlobSliceData.BlobSliceId))
                {
                    var decoder = BlobSliceDecoderFactory.Create<IRangeBlobSliceDecoder>(blob, slice.BlobSliceData.BinaryType);
                    foreach (Stream line in decoder.GetLineStreams())
                    {
                        // Each line is decoded with the result's binary type, element count and
                        // returns count, not the slice's.
                        yield return Decode(line, result, responseKey, filter, scale);
                    }
                }
            }
        }

        /// <summary>
        /// The project coordinate of the point of a range scan whose direction lies nearest to
        /// <paramref name="guessDirection"/> (a project direction from the station), or null when the scan holds no
        /// measured point.
        /// </summary>
        public static Coordinate GetScanPoint(this IScanStore scanStore, Guid projectId, Guid resultId, Direction guessDirection)
        {
            // Null when the project is missing or no range scan with that id exists in any of its
            // setups.
            RangeScanResult result = FindResult(scanStore, projectId, resultId);
            if (result == null)
            {
                return null;
            }
            Setup setup = scanStore.GetSetup(projectId, result.SetupId);
            SensorDirection guess = setup.Transform(guessDirection);
            // Unit vector of the guess in the sensor frame, which each point's unit vector is
            // compared with.
            var target = AngleFunctions.Polar2Cartesian(guess.Az, guess.El, 1.0);
            // Starting at negative infinity means the first valid point is taken as the best,
            // whatever its angle.
            double best = double.NegativeInfinity;
            SensorDirection bestDirection = null;
            double bestRange = 0.0;
            // No points are filtered out, but ranges are scaled when the result's correction
            // applies to scans.
            foreach (IDecompressedLine line in scanStore.GetLines(result, NoFilter, null, true, false))
            {
                for (int i = 0; i < line.NumPointInLine; ++i)
                {
                    if (line.Intensity[i] < 0)
                    {
                        continue;
                    }
                    // Both sessions go through FaceI, so every point is compared in the same
                    // azimuth/elevation form.
                    SensorDirection direction = FaceI(line.Az[i], line.El[i]);
                    var unit = AngleFunctions.Polar2Cartesian(direction.Az, direction.El, 1.0);
                    // The dot product of two unit vectors is the cosine of the angle between them:
                    // 1 for the same direction, about 0.99995 at 0.01 rad, so the largest value is
                    // the nearest direction.
                    double cos = unit.Item1 * target.Item1 + unit.Item2 * target.Item2 + unit.Item3 * target.Item3;
                    // Strict comparison keeps the earliest point when two are equally near.
                    if (cos > best)
                    {
                        best = cos;
                        bestDirection = direction;
                        bestRange = line.Range[i];
                    }
                }
            }
            if (bestDirection == null)
            {
                return null;
            }
            // Station coordinate plus the range along the direction turned back into the project
            // frame, plus the instrument height straight up.
            Vector point = setup.StationPoint.CurrentCoordinate + Vector.FromDirDist(setup.Transform(bestDirection), bestRange)
                + Vector.FromEastingNorthingHeight(0.0, 0.0, setup.HeightOverPoint);
            // The coordinate is marked Determined, with empty strings for its two text fields.
            return Coordinate.FromEastingNorthingHeight(CoordinateType.Determined, point.Easting, point.Northing, point.Height, null, string.Empty, string.Empty);
        }

        /// <summary>
        /// The result need not be a range scan; FindResult returns null for other kinds, and so
        /// does this call.
        /// </summary>
        public static Coordinate GetScanPoint(this IScanStore scanStore, Result result, Direction guessDirection)
        {
            return scanStore.GetScanPoint(result.ProjectId, result.Id, guessDirection);
        }

        /// <summary>
        /// The median range of the valid points of a range scan inside <paramref name="window"/> (project frame), or null
        /// when none lies inside.
        /// </summary>
        public static double? GetMedianDistanceToWindow(this IScanStore scanStore, Guid projectId, Guid resultId, HxWindow window)
        {
            RangeScanResult result = FindResult(scanStore, projectId, resultId);
            if (result == null)
            {
                return null;
            }
            // The window is turned into the sensor frame so it can be compared with the raw point
            // directions.
            SensorWindow sensorWindow = scanStore.GetSetup(projectId, result.SetupId).Transform(window);
            var ranges = new List<double>();
            foreach (IDecompressedLine line in scanStore.GetLines(result, NoFilter, null, true, false))
            {
                for (int i = 0; i < line.NumPointInLine; ++i)
                {
                    SensorDirection direction = FaceI(line.Az[i], line.El[i]);
                    // A point counts when azimuth and elevation each lie within half the window's
                    // extent of its center; with DeltaAz 0.2 rad, azimuths up to 0.1 rad either
                    // side pass.
                    if (line.Intensity[i] >= 0
                        && Math.Abs(AngleHelper.RadianDiffInPosRotDir(sensorWindow.Center.Az, direction.Az)) <= sensorWindow.DeltaAz / 2
                        && Math.Abs(AngleHelper.RadianDiffInPosRotDir(sensorWindow.Center.El, direction.El)) <= sensorWindow.DeltaEl / 2)
                    {
                        ranges.Add(line.Range[i]);
                    }
                }
            }
            if (ranges.Count == 0)
            {
                return null;
            }
            ranges.Sort();
            int middle = ranges.Count / 2;
            // Odd count takes the middle value: [3, 5, 8] gives 5; even count averages the two
            // middles: [3, 5, 8, 10] has middle 2 and gives (5 + 8) / 2 = 6.5.
            return ranges.Count % 2 == 1 ? ranges[middle] : (ranges[middle - 1] + ranges[middle]) / 2;
        }

        /// <summary>A text report of a setup: how it was set up, where it stands and what it measured.</summary>
        public static string GetSetupReport(this IScanStore scanStore, Guid projectId, Guid setupId)
        {
            Setup setup = scanStore.GetSetup(projectId, setupId);
            if (setup == null)
            {
                // Null when the store has no such setup.
                return null;
            }
            var report = new StringBuilder();
            // Invariant culture keeps numbers and dates the same on every machine; the "u" format
            // writes the timestamp as yyyy-MM-dd HH:mm:ssZ without converting it.
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Setup: {0} ({1:u})", setup.Name, setup.TimeStamp));
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Method: {0}", setup.Method));
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Instrument: {0} {1}, firmware {2}", setup.InstrumentType, setup.InstrumentSerialNr, setup.InstrumentFirmware));
            // The station line is left out when the setup has no station point.
            if (setup.StationPoint != null)
            {
                report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Station: {0} {1}", setup.StationPoint.Name, setup.StationPoint.CurrentCoordinate));
            }
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Instrument height: {0:0.000} m", setup.HeightOverPoint));
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Orientation: {0:0.00000} rad", setup.Orientation));
            // This costs one more store call to count the setup's results.
            report.AppendLine(string.Format(CultureInfo.InvariantCulture, "Results: {0}", scanStore.GetNoOfResults(projectId, setupId)));
            return report.ToString();
        }

        /// <summary>
        /// SelectMany is lazy, so GetResults is called setup by setup and FirstOrDefault stops at
        /// the first setup holding the id.
        /// </summary>
        private static RangeScanResult FindResult(IScanStore scanStore, Guid projectId, Guid resultId)
        {
            Project project = scanStore.GetProject(projectId);
            return project == null ? null : project.Setups
                .SelectMany(setup => scanStore.GetResults(projectId, setup.Id))
                .OfType<RangeScanResult>()
                .FirstOrDefault(r => r.Id == resultId);
        }

        private static SensorDirection FaceI(double az, double el)
        {
            var faceI = AngleFunctions.SeparateFaceFromDirection(az, el);
            return new SensorDirection(faceI.Item1, faceI.Item2);
        }

        /// <summary>
        /// A line the store cannot deliver (out of range locally, or a fault from a remote store)
        /// yields null and is skipped; other exceptions propagate.
        /// </summary>
        private static Stream GetLineStreamOrNull(IScanStore scanStore, Guid handle, int lineNumber)
        {
            try
            {
                return scanStore.GetLineStream(handle, lineNumber);
            }
            catch (ArgumentOutOfRangeException)
            {
                return null;
            }
            catch (FaultException)
            {
                return null;
            }
        }

        private static IDecompressedLine Decode(Stream stream, ScanResult result, string responseKey, Tuple<bool, bool, bool, int> filter, double scale)
        {
            // The line decoder is created from the result's binary type, elevation count, returns
            // count and response key.
            IDecompressedLine line = DecompressedLineFactory.Create(result.BinaryType, result.NumEl, result.NumReturns, responseKey);
            using (stream)
            {
                ((ILineDecompressor)line).ReadLine(stream);
            }
            ((ILineDecompressor)line).DecodeLine(true);
            // Filtering needs the P20 line data; for other line types no point is removed.
            var p20 = line as IP20DecompressedLine;
            for (int i = 0; i < line.NumPointInLine; ++i)
            {
                // Item1 removes ADC-overflow (intensity overloaded) points and Item2 mixed pixel
                // points; Item3 and Item4 are not used here.
                bool removed = filter != null && p20 != null
                    && ((filter.Item1 && p20.ADCOverflow[i]) || (filter.Item2 && p20.MixedPixelFilterResult[i]));
                if (removed)
                {
                    // A removed point keeps its range but its intensity of -1 marks it invalid for
                    // every caller here.
                    line.Intensity[i] = -1f;
                }
                else if (line.Intensity[i] >= 0)
                {
                    // Only valid points are scaled, and the result is cast back to float: 12.5 m
                    // with scale 1.0001 becomes 12.50125 m.
                    line.Range[i] = (float)(line.Range[i] * scale);
                }
            }
            return line;
        }
    }
}

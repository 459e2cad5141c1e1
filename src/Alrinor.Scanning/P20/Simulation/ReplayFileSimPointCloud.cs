/*
 * Opens a recorded scan-line stream and answers point measurements from it. The constructor calls
 * InspectReplayFile, which reads a version-dependent header, indexes every line by spatial
 * position with determineSensorStreamNumbers, and then derives window geometry. That geometry
 * comes either from the header or, for header-less streams, from the data via calcCentres.
 * calcRepFileValues turns that geometry into per-radian step factors. Measure and findArrayIndex
 * then map a faceless direction to a line and an elevation index. The line's body is decoded
 * through a small cache of at most ten containers that shares one file stream under a spin lock.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using Alrinor.Scanning;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.P20;
using ScanLineAdapters;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Keeps one reader open for the object's lifetime; every read repositions its single shared
    /// stream, so stream access after construction happens only inside the spin lock of
    /// getScanLineContainerBySpatialIndex.
    /// </summary>
    public class ReplayFileSimPointCloud: ISimulatedPointCloud, IDisposable
    {
        /// <summary>
        /// Stays null when the file could not be opened; every later method then returns early or
        /// reports an invalid measurement.
        /// </summary>
        BinaryReader mReplayFileReader = null;
        int mElevationsPerLine;
        int mNumReturnsPerElevations;
        int mNumLines;
        int mNumBackLines;
        bool mTrigonometric;
        bool mNoTrigonometricData;
        double mScanWindowCenterAzimuthOri;
        double mScanWindowCenterElevationOri;
        double mScanWindowAzimuthWidth;
        double mScanWindowElevationWidth;
        /// <summary>
        /// Partition of the stored lines around the calculated center, split into front and back
        /// lines; for version 0 and header-less streams every line counts as "before" and both
        /// "after" counts are zero.
        /// </summary>
        int mNumFrontLinesBeforeCalcCenter, mNumFrontLinesAfterCalcCenter, mNumBackLinesBeforeCalcCenter, mNumBackLinesAfterCalcCenter;
        /// <summary>
        /// Faceless center azimuth of the window, taken from SeparateFaceFromDirection in
        /// calcRepFileValues.
        /// </summary>
        double mA0;
        /// <summary>
        /// Signed azimuth where the window starts, mA0 minus half the azimuth width; findArrayIndex
        /// measures requested azimuths from here.
        /// </summary>
        double mAW0;
        int mFrontBackIndex;
        /// <summary>
        /// Lines per radian of azimuth, used to turn an azimuth offset into a line index.
        /// </summary>
        double mavStepScanstep;
        /// <summary>
        /// Half the elevation count, so the center elevation mav lands in the middle of a line.
        /// </summary>
        double mavStepWindow;
        /// <summary>
        /// Elevation samples per radian of window height, despite the name holding a ratio, not a
        /// count.
        /// </summary>
        double mNumElevationsPerLine;
        double mav;
        /// <summary>
        /// Index of every line keyed by spatial index, holding only the decoded header and footer
        /// plus the line's start offset; filled once during construction.
        /// </summary>
        Dictionary<int, ReplayLineEnvironment> mScanLines = new Dictionary<int,ReplayLineEnvironment>();
        /// <summary>
        /// SpinLock is a mutable struct, so this field must stay non-readonly and never be copied,
        /// or Enter and Exit would act on different instances.
        /// </summary>
        private SpinLock scanLineContainerCollectionLock = new SpinLock();
        /// <summary>
        /// Cache of fully decoded lines, at most ten entries; evicted containers are reused for
        /// other lines.
        /// </summary>
        readonly Dictionary<int, P20ScanLineContainerBase> mAlignedReplayLines = new Dictionary<int,P20ScanLineContainerBase>();
        /// <summary>
        /// First temperature and first valid tilt pair seen in the stream, used by Measure when no
        /// line was selected.
        /// </summary>
        private Temperature? mTemperature = null;
        private double? mTiltLenAt0Val = null;
        private double? mTiltCroAt0Val = null;
        /// <summary>
        /// The same buffer object is passed to every bodyless container created here, including the
        /// throw-away one of the counting pass.
        /// </summary>
        private UnAlignedScanLineBuffer mUnalignedBuffer;
        public TraceSource Tracer { get; set; }			// The tracer for debugging

        /// <summary>
        /// If the file cannot be opened the object is still created, with a null reader, and every
        /// measurement then fails; format errors thrown while inspecting the file propagate out of
        /// the constructor.
        /// </summary>
        public ReplayFileSimPointCloud(string replayFileName)
        {
            Tracer = new TraceSource("REPLAYFILE");
            FileName = replayFileName;
            try
            {
                Stream stream = new FileStream(FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                mReplayFileReader = new BinaryReader(stream);
            }
            catch (Exception)
            {
                mReplayFileReader = null;
                return;
            }
            if(Tracer.Switch.ShouldTrace(TraceEventType.Information))
                Tracer.TraceEvent(TraceEventType.Information, 0, "Opened replay file: {0}", FileName);
            // Must exist before InspectReplayFile, since both passes of
            // determineSensorStreamNumbers build containers on it.
            mUnalignedBuffer = new UnAlignedScanLineBuffer(SensorStreamFormat.CalculateRawLineSize(0,0));
            InspectReplayFile();
            if (Tracer.Switch.ShouldTrace(TraceEventType.Information))
            {
                Tracer.TraceEvent(TraceEventType.Information, 0, "Scan: {0} lines {1} elevations per lineContainer {2} numberOfReturns", mNumLines, mElevationsPerLine, mNumReturnsPerElevations);
                Tracer.TraceEvent(TraceEventType.Information, 0, "Scan window: Center AzOri:{0} ElOri:{1}  Delta Az:{2} Delta El:{3}", mA0, mav, mScanWindowAzimuthWidth, mScanWindowElevationWidth);
            }
        }

        /// <summary>
        /// The first UInt32 selects the layout: versions 0, 1 and 2 carry a window header before
        /// the scan lines, and the other accepted value marks a stream that starts directly with
        /// scan lines. After any header is read the stream sits at the first line, which
        /// determineSensorStreamNumbers saves and returns to.
        /// </summary>
        private void InspectReplayFile()
        {
            mReplayFileReader.BaseStream.Position = 0;
            UInt32 dataType = mReplayFileReader.ReadUInt32();
            // With Analy 21 the datatype is the first field of the sensorstream header
            if (0x33221100u == dataType)
            {
                // The value just read belongs to the first line's header, so the stream is rewound
                // and the window geometry must be measured from the data through calcCentres.
                mReplayFileReader.BaseStream.Position = 0;
                determineSensorStreamNumbers();
                mNumFrontLinesBeforeCalcCenter = mNumLines - mNumBackLines;
                mNumFrontLinesAfterCalcCenter = 0;
                mNumBackLinesBeforeCalcCenter = mNumBackLines;
                mNumBackLinesAfterCalcCenter = 0;
                // The false value is passed to LineTimeIndexToSpatialIndex for every line of this
                // stream.
                mTrigonometric = false;
                calcCentres();
            }
            else if (dataType == 0x00000000)
            {
                // Version 0 stores the window as four single-precision values, widened here to
                // double.
                mScanWindowCenterAzimuthOri = mReplayFileReader.ReadSingle();
                mScanWindowCenterElevationOri = mReplayFileReader.ReadSingle();
                mScanWindowAzimuthWidth = mReplayFileReader.ReadSingle();
                mScanWindowElevationWidth = mReplayFileReader.ReadSingle();
                mTrigonometric = LinePosTransform.FrontScanLineInFaceII(mScanWindowCenterElevationOri);
                determineSensorStreamNumbers();
                mNumFrontLinesBeforeCalcCenter = mNumLines - mNumBackLines;
                mNumFrontLinesAfterCalcCenter = 0;
                mNumBackLinesBeforeCalcCenter = mNumBackLines;
                mNumBackLinesAfterCalcCenter = 0;
                calcRepFileValues();
            }
            else if (1 == dataType)
            {
                mScanWindowCenterAzimuthOri = mReplayFileReader.ReadDouble();
                mScanWindowCenterElevationOri = mReplayFileReader.ReadDouble();
                mScanWindowAzimuthWidth = mReplayFileReader.ReadDouble();
                mScanWindowElevationWidth = mReplayFileReader.ReadDouble();
                // Unlike version 0, the four line partition counts come from the file;
                // determineSensorStreamNumbers never overwrites them.
                mNumFrontLinesBeforeCalcCenter = mReplayFileReader.ReadInt32();
                mNumFrontLinesAfterCalcCenter = mReplayFileReader.ReadInt32();
                mNumBackLinesBeforeCalcCenter = mReplayFileReader.ReadInt32();
                mNumBackLinesAfterCalcCenter = mReplayFileReader.ReadInt32();
                mTrigonometric = LinePosTransform.FrontScanLineInFaceII(mScanWindowCenterElevationOri);
                determineSensorStreamNumbers();
                calcRepFileValues();
            }
            else if (2 == dataType)
            {
                // A leading Int32 is read and discarded so the fields after it line up.
                mReplayFileReader.ReadInt32();
                mScanWindowCenterAzimuthOri = mReplayFileReader.ReadDouble();
                mScanWindowCenterElevationOri = mReplayFileReader.ReadDouble();
                mScanWindowAzimuthWidth = mReplayFileReader.ReadDouble();
                mScanWindowElevationWidth = mReplayFileReader.ReadDouble();
                mNumFrontLinesBeforeCalcCenter = mReplayFileReader.ReadInt32();
                mNumFrontLinesAfterCalcCenter = mReplayFileReader.ReadInt32();
                mNumBackLinesBeforeCalcCenter = mReplayFileReader.ReadInt32();
                mNumBackLinesAfterCalcCenter = mReplayFileReader.ReadInt32();
                mTrigonometric = LinePosTransform.FrontScanLineInFaceII(mScanWindowCenterElevationOri);
                /* scan rate */ mReplayFileReader.ReadInt32();
                /* beam */ mReplayFileReader.ReadInt32();
                determineSensorStreamNumbers();
                calcRepFileValues();
            }
            else
            {
                // Any other first value aborts construction.
                throw new InvalidDataException("Unknown replay file version");
            }
        }
        public string Name { get { return FileName; } }
        public string FileName { get; private set; }


        /// <summary>
        /// Makes two passes over the lines. The first only counts lines and back lines and reads
        /// the per-line sizes from the first header. The second needs those totals for
        /// LineTimeIndexToSpatialIndex, and it records each line's offset, sync check and spatial
        /// index. Every body is skipped by a size computed from the first header, so all lines are
        /// assumed to share that size.
        /// </summary>
        private void determineSensorStreamNumbers()
        {
            if (null == mReplayFileReader)
                return;

            mNumLines = 0;
            mNumBackLines = 0;
            long savePosition = mReplayFileReader.BaseStream.Position;

            P20ScanLineContainerBase scanLineContainer = new UnalignedScanLineContainer(mUnalignedBuffer);
            do
            {
                // The header goes to the buffer start and the footer directly after it, so header
                // and footer are decoded from one contiguous block.
                mReplayFileReader.Read(scanLineContainer.UnalignedBuffer.Buffer, 0, SensorStreamFormat.CalculateRawLineHeaderSize());
                if(0 == mNumLines)
                {
                    // Only the first line's header sets the sizes used to skip every following
                    // body.
                    scanLineContainer.DecodeSensorStreamHeader();
                    mElevationsPerLine = scanLineContainer.NumElevationsFromHeader;
                    mNumReturnsPerElevations = scanLineContainer.NumOfReturnsFromHeader;
                    mNoTrigonometricData = !scanLineContainer.TrigonometricData;
                }
                mReplayFileReader.BaseStream.Seek(SensorStreamFormat.CalculateRawLineBodySize(mElevationsPerLine, mNumReturnsPerElevations), SeekOrigin.Current);
                mReplayFileReader.Read(scanLineContainer.UnalignedBuffer.Buffer, SensorStreamFormat.CalculateRawLineHeaderSize(), SensorStreamFormat.CalculateRawLineFooterSize());

                scanLineContainer.CheckSensorStreamSynchron();
                scanLineContainer.DecodeSensorStreamHeader(); // header kommt ggf nicht vor 
                scanLineContainer.DecodeSensorStreamFooter(); // footer
                if (scanLineContainer.BackLine)
                    mNumBackLines++;
                mNumLines++;
            } while(!scanLineContainer.LastLineInTime);
            scanLineContainer.Dispose();
			
			 // Returns to where the counting pass started, just after any version header.
			 mReplayFileReader.BaseStream.Position = savePosition;

            ReplayLineEnvironment scanLine;
            do
            {
                long replayFilePos = mReplayFileReader.BaseStream.Position;
                scanLine = new ReplayLineEnvironment(mUnalignedBuffer);
                scanLine.StartPositionInFile = replayFilePos;
                mReplayFileReader.Read(scanLine.BodylessScanLineContainer.UnalignedBuffer.Buffer, 0, SensorStreamFormat.CalculateRawLineHeaderSize());
                scanLine.BodylessScanLineContainer.DecodeSensorStreamHeader();
                // Only the first temperature and the first line with valid tilt are kept, as
                // fallbacks for Measure.
                if (!mTemperature.HasValue)
                {
                    mTemperature = scanLine.BodylessScanLineContainer.Temperature;
                }
                if ((!mTiltLenAt0Val.HasValue) && scanLine.BodylessScanLineContainer.TiltValid)
                {
                    mTiltLenAt0Val = scanLine.BodylessScanLineContainer.InclLenOriAtAz0;
                    mTiltCroAt0Val = scanLine.BodylessScanLineContainer.InclCroOriAtAz0;
                }
                mReplayFileReader.BaseStream.Seek(SensorStreamFormat.CalculateRawLineBodySize(mElevationsPerLine, mNumReturnsPerElevations), SeekOrigin.Current);
                mReplayFileReader.Read(scanLine.BodylessScanLineContainer.UnalignedBuffer.Buffer,
                                       SensorStreamFormat.CalculateRawLineHeaderSize(), SensorStreamFormat.CalculateRawLineFooterSize());
                scanLine.BodylessScanLineContainer.DecodeSensorStreamFooter();
                // A line whose sync check fails here aborts construction.
                if (!scanLine.BodylessScanLineContainer.CheckSensorStreamSynchron())
                {
                    throw new Exception("Synchron match failed");
                }
                bool backLine;
                int index;
                // Converts recording order to spatial order using the totals from the first pass.
                // For example, with 100 lines, spatial index 0 is flagged first and 99 last.
                int lineSpatialIndex = LinePosTransform.LineTimeIndexToSpatialIndex(scanLine.BodylessScanLineContainer.LineTimeIndex, mNumLines, mNumBackLines, mTrigonometric, out backLine, out index);
                bool firstScanLine = (0 == lineSpatialIndex);
                bool lastScanLine = ((lineSpatialIndex + 1) == mNumLines);
                scanLine.BodylessScanLineContainer.SetLineSpatialData(lineSpatialIndex, firstScanLine, lastScanLine, 2 == index);
                // Dictionary.Add throws when two lines map to the same spatial index.
                mScanLines.Add(scanLine.BodylessScanLineContainer.LineSpatialIndex, scanLine);
            } while(!scanLine.BodylessScanLineContainer.LastLineInTime);
        }
        /// <summary>
        /// Returns null for an unknown spatial index. Otherwise, under the spin lock, it returns a
        /// cached container or fills one: a new container while fewer than ten are cached, else a
        /// recycled one. The line is read from its recorded start offset and decoded, including
        /// trigonometry for corrected containers, and the container is cached under its own decoded
        /// spatial index.
        /// </summary>
        P20ScanLineContainerBase getScanLineContainerBySpatialIndex(int lineSpatialIndex)
        {
            if (!mScanLines.ContainsKey(lineSpatialIndex))
                return null;

            // thread synchronization
            bool lockTaken = false;
            try
            {
                scanLineContainerCollectionLock.Enter(ref lockTaken);

                // containers are cached (for the lineSpatialIndex)

                P20ScanLineContainerBase container;
                if (mAlignedReplayLines.TryGetValue(lineSpatialIndex, out container))
                    return container;

                // allocate "fitting" new scanline

                if (mAlignedReplayLines.Count < 10)
                {
                    // The container type follows the first header's trigonometric flag; the cast
                    // before DecodeTrigonometry relies on this choice.
                    if (mNoTrigonometricData)
                        container = new P20RawScanLineContainer(mElevationsPerLine, mNumReturnsPerElevations);
                    else
                        container = new P20CorrectedScanLineContainer(mElevationsPerLine, mNumReturnsPerElevations);
                }
                else
                {
                    // throw out scanlines until we get below 10 again
                    // ("randomly", the first one encountered will do...)

                    KeyValuePair<int, P20ScanLineContainerBase> firstContainer;
                    // The dictionary's first enumerated entry is recycled, with no age or use
                    // order. A caller still holding that container will see its content replaced
                    // by another line.
                    firstContainer = mAlignedReplayLines.First();
                    container = firstContainer.Value;
                    mAlignedReplayLines.Remove(firstContainer.Key);
                }

                // content is (re-)read from the sensor stream
                // when the same container is used for different spatial index values

                mReplayFileReader.BaseStream.Seek(mScanLines[lineSpatialIndex].StartPositionInFile, SeekOrigin.Begin);
                // Seeking and reading happen inside the lock because all lines share one stream
                // position.
                int nBytesToRead = SensorStreamFormat.CalculateRawLineSize(mElevationsPerLine, mNumReturnsPerElevations);
                mReplayFileReader.Read(container.UnalignedBuffer.Buffer, 0, nBytesToRead);
                container.DecodeSensorStreamHeader();
                bool backLine;
                int index;
                // The spatial data is recomputed from the container's own decoded time index and
                // used as the cache key.
                int lineSpatialIndexRx = LinePosTransform.LineTimeIndexToSpatialIndex(container.LineTimeIndex, mNumLines, mNumBackLines, mTrigonometric, out backLine, out index);
                bool firstScanLine = (0 == lineSpatialIndexRx);
                bool lastScanLine = ((lineSpatialIndexRx + 1) == mNumLines);
                container.SetLineSpatialData(lineSpatialIndexRx, firstScanLine, lastScanLine, 2 == index);
                container.DecodeSensorStreamBody();
                if (!mNoTrigonometricData)
                    ((P20CorrectedScanLineContainer)container).DecodeTrigonometry();

                mAlignedReplayLines.Add(container.LineSpatialIndex, container);

                return container;
            }
            finally
            {
                if (lockTaken) scanLineContainerCollectionLock.Exit();
            }
        }
        /// <summary>
        /// Walks the mElevationsPerLine samples of one line, using only samples with positive
        /// intensity, and tracks the minimum and maximum of azimuth and elevation with their
        /// indices. From these it extrapolates the values at both ends of the line and returns
        /// (start azimuth, start elevation, end azimuth, end elevation). It returns null when no
        /// sample has positive intensity.
        /// </summary>
        unsafe Tuple<double, double, double, double> scanLineExtremes(P20ScanLineContainerBase scanLineContainer)
        {
            float* az = (float*)scanLineContainer.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Azimuth);
            float* el = (float*)scanLineContainer.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Elevation);
            float* intensity = (float*)scanLineContainer.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Intensity);

            double azMin = double.PositiveInfinity;
            int? iMin = null;
            double azMax = double.NegativeInfinity;
            int? iMax = null;

            double elMin = double.PositiveInfinity;
            int? jMin = null;
            double elMax = double.NegativeInfinity;
            int? jMax = null;

            for (int i = 0; i < mElevationsPerLine; i++)
            {
                if (0.0d < *intensity)
                {
                    if (azMin > *az)
                    {
                        azMin = *az;
                        iMin = i;
                    }
                    if (azMax < *az)
                    {
                        azMax = *az;
                        iMax = i;
                    }
                    if (elMin > *el)
                    {
                        elMin = *el;
                        jMin = i;
                    }
                    if (elMax < *el)
                    {
                        elMax = *el;
                        jMax = i;
                    }
                }
                az++;
                el++;
                intensity++;
            }

            if (!iMin.HasValue || !iMax.HasValue || !jMin.HasValue || !jMax.HasValue)
                return null;

            // Both steps are non-negative; when the two indices coincide the step is 0/0, which is
            // NaN. Example: elMin 0.5 at index 10 and elMax 1.5 at index 60 give a step of 1.0/50
            // = 0.02.
            double windowEleStep = (elMax - elMin) / Math.Abs(jMax.Value - jMin.Value);

            double lineScanRange = Math.Abs(iMin.Value - iMax.Value);
            double lineAzStep = (azMax - azMin) / lineScanRange;
            double facelessAz, facelessEl, facelessAz2, facelessEl2;
            // Face2 lines extrapolate in the opposite index direction. Continuing the example with
            // 100 samples on a non-Face2 line: end = 1.5 + 39 * 0.02 = 2.28 and start = 0.5 - 10 *
            // 0.02 = 0.3.
            if (scanLineContainer.Face2Line)
            {
                if (lineAzStep > 0)
                {
                    facelessAz = azMax + iMax.Value * lineAzStep;
                    facelessAz2 = azMin - (mElevationsPerLine - 1 - iMin.Value) * lineAzStep;
                }
                else
                {
                    // A zero or NaN azimuth step fails the comparison above, so both ends fall
                    // back to azMax.
                    facelessAz = azMax;
                    facelessAz2 = azMax;
                }
                facelessEl = elMax + jMax.Value * windowEleStep;
                facelessEl2 = elMin - (mElevationsPerLine - 1 - jMin.Value) * windowEleStep;
            }
            else
            {
                if (lineAzStep > 0)
                {
                    facelessAz = azMax + (mElevationsPerLine - 1 - iMax.Value) * lineAzStep;
                    facelessAz2 = azMin - iMin.Value * lineAzStep;
                }
                else
                {
                    facelessAz = azMax;
                    facelessAz2 = azMax;
                }
                facelessEl = elMax + (mElevationsPerLine - 1 - jMax.Value) * windowEleStep;
                facelessEl2 = elMin - jMin.Value * windowEleStep;
            }
            return Tuple.Create(facelessAz2, facelessEl2, facelessAz, facelessEl);
        }
        /// <summary>
        /// Used only for streams without a window header. It takes the extremes of the first front
        /// line from index 0 and of the first front line from a third of the way in, then scales
        /// the azimuth span between them up to the full line count.
        /// </summary>
        private void calcCentres()
        {
			if (null == mReplayFileReader)
                return;

            Tuple<double, double, double, double> az0;
            az0 = null;
            int k = 0;
            // The loop increments k after a line is found, so k and kLast both end one past their
            // found lines and their difference is still the line distance.
            for (; k < mNumLines && null == az0; k++)
            {
                P20ScanLineContainerBase container = getScanLineContainerBySpatialIndex(k);
                // Back lines are skipped; only front lines supply extremes.
                if (!container.BackLine)
                {
                    az0 = scanLineExtremes(container);
                    mAlignedReplayLines.Remove(container.LineSpatialIndex);
                    container.Dispose();
                }
            }
            Tuple<double, double, double, double> lastAz = null;
            int kLast = (mNumLines - 1) / 3;
            for (; kLast < mNumLines && null == lastAz; kLast++)
            {
                P20ScanLineContainerBase container = getScanLineContainerBySpatialIndex(kLast);
                if (!container.BackLine)
                {
                    lastAz = scanLineExtremes(container);
                    mAlignedReplayLines.Remove(container.LineSpatialIndex);
                    container.Dispose();
                }
            }
            double index = (double)(kLast - k) / mNumLines;
            double avAz = Math.Abs(AngleHelper.RadianDiffInPosRotDir(az0.Item1, lastAz.Item3)) / index;
            mScanWindowAzimuthWidth = avAz;
            // The elevation width is the unscaled span from the first line's start to the later
            // line's end.
            mScanWindowElevationWidth = Math.Abs(AngleHelper.RadianDiffInPosRotDir(az0.Item2, lastAz.Item4));

            mScanWindowCenterAzimuthOri = AngleHelper.ConvertToUnsignedRadian(az0.Item1 + mScanWindowAzimuthWidth / 2.0d);
            mScanWindowCenterElevationOri = AngleHelper.ConvertToUnsignedRadian(az0.Item2 + mScanWindowElevationWidth / 2.0d);

            calcRepFileValues();
        }
       /// <summary>
       /// Needs mElevationsPerLine and the line counts, so it runs only after
       /// determineSensorStreamNumbers. Example: 200 lines before the center over 1.0 rad gives 200
       /// lines per radian; 1000 elevations over 0.5 rad give 2000 per radian, with mavStepWindow
       /// 500.
       /// </summary>
       private void calcRepFileValues()
        {
            Tuple<double, double, int> face = AngleFunctions.SeparateFaceFromDirection(AngleHelper.ConvertToSignedRadian(mScanWindowCenterAzimuthOri), AngleHelper.ConvertToSignedRadian(mScanWindowCenterElevationOri));
            mA0 = face.Item1;
            mFrontBackIndex = face.Item3;
            mAW0 = AngleHelper.ConvertToSignedRadian(mA0 - mScanWindowAzimuthWidth / 2.0);
            mav = face.Item2;
            // Only the "before" counts set the azimuth scale; the "after" counts matter only when
            // findArrayIndex picks the line to read.
            int numLinesBeforeCalcCenter = mNumFrontLinesBeforeCalcCenter + mNumBackLinesBeforeCalcCenter;
            mavStepScanstep = numLinesBeforeCalcCenter / mScanWindowAzimuthWidth;
            mNumElevationsPerLine = mElevationsPerLine / mScanWindowElevationWidth;
            mavStepWindow = mElevationsPerLine / 2.0;
        }

        /// <summary>
        /// Az and El are always reported valid, while range and intensity are marked valid only
        /// when a point was found. Tilt and temperature come from the selected line, else from the
        /// first recorded values, else null.
        /// </summary>
        public bool Measure(double facelessAz
                                          , double facelessEl
                                          , int face
                                          , out float measuredRange
                                          , out float measuredIntensity
                                          , out MeasurePointStatus status
                                          , out double? measuredTiltLengthAtAz0
                                          , out double? measuredTiltCrossAtAz0
                                          , out double? measuredTemperature
                                          )
        {
            ReplayLineEnvironment scanLine;
            status = new MeasurePointStatus();
            status.AzValid = true;
            status.ElValid = true;
            float measuredAz, measuredEl;
            bool result = findArrayIndex(facelessAz, facelessEl, face, out measuredAz, out measuredEl, out measuredRange, out measuredIntensity, out scanLine);
            // Every failing path of findArrayIndex assigns the shared Invalid instance, so a
            // reference comparison tells whether a real line was chosen.
            if (!ReferenceEquals(scanLine, ReplayLineEnvironment.Invalid))
            {
                measuredTiltLengthAtAz0 = scanLine.BodylessScanLineContainer.InclLenOriAtAz0;
                measuredTiltCrossAtAz0 = scanLine.BodylessScanLineContainer.InclCroOriAtAz0;
                measuredTemperature = scanLine.BodylessScanLineContainer.Temperature.Celsius;
            }
            else if (mTiltLenAt0Val.HasValue && mTiltCroAt0Val.HasValue && mTemperature.HasValue)
            {
                measuredTiltLengthAtAz0 = mTiltLenAt0Val.Value;
                measuredTiltCrossAtAz0 = mTiltCroAt0Val.Value;
                measuredTemperature = mTemperature.Value.Celsius;
            }
            else
            {
                measuredTiltLengthAtAz0 = null;
                measuredTiltCrossAtAz0 = null;
                measuredTemperature = null;
            }
            if (result)
            {
                status.RgValid = true;
                status.IntensityValid = true;
            }
            return result;
        }

        // The measurement point and the scanlines from the replay file may have different centers.
        // The face less angles of the measurement point are mapped onto the scanline replace file center.
        // When there are different calculations of the center it might lead to larger offset with respect
        // to the scanline center.
        private unsafe bool findArrayIndex(double facelessAz
                                         , double facelessEl
                                         , int face
                                         , out float measuredAz
                                         , out float measuredEl
                                         , out float measuredRange
                                         , out float measuredIntensity
                                         , out ReplayLineEnvironment scanLine
                                         )
        {
			// Without an open file, every output is NaN and the Invalid sentinel is returned.
			if (null == mReplayFileReader)
            {
                measuredAz = float.NaN;
                measuredEl = float.NaN;
                measuredRange = float.NaN;
                measuredIntensity = float.NaN;
                scanLine = ReplayLineEnvironment.Invalid;
                return false;
            }
            double av = AngleHelper.ConvertToUnsignedRadian(AngleHelper.RadianDiffInPosRotDir(mAW0, facelessAz));
            double ave = av * mavStepScanstep;
            int iScanLine = (int)ave;
            if (0 > iScanLine || iScanLine >= mNumFrontLinesBeforeCalcCenter + mNumBackLinesBeforeCalcCenter)
            {
                measuredAz = float.NaN;
                measuredEl = float.NaN;
                measuredRange = float.NaN;
                measuredIntensity = float.NaN;
                scanLine = ReplayLineEnvironment.Invalid;
                return false;
            }
            // Moves from "before" numbering to the stored line. For version 0 and header-less
            // streams both "after" counts are zero, so readLine always equals iScanLine. Otherwise
            // the requested face and the after-center counts decide whether the index is offset
            // into the later part of the recording.
            int readLine = -1;
            if (iScanLine < mNumFrontLinesBeforeCalcCenter)
            {
                if (mFrontBackIndex != face && mNumBackLinesAfterCalcCenter > iScanLine)
                {
                    readLine = iScanLine + mNumFrontLinesBeforeCalcCenter + mNumFrontLinesAfterCalcCenter + mNumBackLinesBeforeCalcCenter;
                }
                else
                {
                    readLine = iScanLine;
                }
            }
            else
            {
                if (mFrontBackIndex == face && mNumFrontLinesAfterCalcCenter > iScanLine - mNumFrontLinesBeforeCalcCenter)
                {
                    readLine = iScanLine;
                }
                else
                {
                    readLine = iScanLine + mNumFrontLinesAfterCalcCenter;
                }
            }
            if (0 > readLine || readLine >= mNumLines)
            {
                measuredAz = float.NaN;
                measuredEl = float.NaN;
                measuredRange = float.NaN;
                measuredIntensity = float.NaN;
                scanLine = ReplayLineEnvironment.Invalid;
                return false;
            }
            // This entry is the bodyless index record; its spatial index is the cache key for the
            // fully decoded container.
            scanLine = mScanLines[readLine];
            lock (mAlignedReplayLines)
            {
            P20ScanLineContainerBase container = getScanLineContainerBySpatialIndex(scanLine.LineSpatialIndex);

            // Scales the elevation offset from the center to samples and adds half the count.
            // Example: 0.01 rad above mav at 2000 per radian is 20, plus 500, gives index 520. The
            // int cast truncates toward zero, so offsets just below -500 samples still map to
            // index 0.
            double avStep = AngleHelper.RadianDiffInPosRotDir(mav, facelessEl);
            double avStep1 = avStep * mNumElevationsPerLine;
            int index = (int)(mavStepWindow + avStep1);
            if (0 > index || index >= mElevationsPerLine)
            {
                measuredAz = float.NaN;
                measuredEl = float.NaN;
                measuredRange = float.NaN;
                measuredIntensity = float.NaN;
                scanLine = ReplayLineEnvironment.Invalid;
                return false;
            }
            // For back lines the index is mirrored; with 1000 samples, 520 becomes 479.
            if (container.BackLine)
            {
                index = mElevationsPerLine - 1 - index;
            }
            // The raw pointer reads have no bounds checks; the range test above keeps index inside
            // the line.
            measuredAz = ((float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Azimuth))[index];
            measuredEl = ((float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Elevation))[index];
            // The point is flipped when the face implied by the window face and the line direction
            // differs from the requested face. The flip adds π to azimuth and mirrors elevation
            // about π/2; for example, (0.5, 1.2) becomes about (3.6416, 1.9416).
            bool selFace1 = (2 == mFrontBackIndex) ^ container.BackLine;
            bool flipBit = selFace1 ^ (2 == face);
            if (flipBit)
            {
                measuredAz = AngleHelper.ConvertToUnsignedRadian(measuredAz + (float)Math.PI);
                measuredEl = AngleHelper.ConvertToUnsignedRadian((float)Math.PI - measuredEl);
            }
            // Range and intensity come unchanged from the same sample index.
            measuredRange = ((float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Range))[index];
            measuredIntensity = ((float*)container.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Intensity))[index];
            return true;
            }
        }

        /// <summary>
        /// Closes the reader and suppresses finalization; the finalizer below calls this same
        /// method.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            if (mReplayFileReader != null)
            {
                mReplayFileReader.Close();
            }
        }

        ~ReplayFileSimPointCloud() 
        {
            Dispose();
        }
    }

    /// <summary>
    /// Index entry for one recorded line: a container holding only the decoded header and footer,
    /// and the byte offset where the line starts in the file.
    /// </summary>
    public class ReplayLineEnvironment
    {
        public ReplayLineEnvironment(UnAlignedScanLineBuffer unalignedBuffer)
        {
            BodylessScanLineContainer = new UnalignedScanLineContainer(unalignedBuffer);
            // long.MaxValue marks an offset not yet assigned; determineSensorStreamNumbers sets it
            // right after construction.
            StartPositionInFile = long.MaxValue;
        }
        /// <summary>
        /// Shared sentinel compared by reference in Measure; its container is never read there.
        /// </summary>
        public static readonly ReplayLineEnvironment Invalid = new ReplayLineEnvironment(null);
        /// <summary>
        /// Falls back to int.MaxValue when no container is attached.
        /// </summary>
        public int LineSpatialIndex { get { return BodylessScanLineContainer != null ? BodylessScanLineContainer.LineSpatialIndex : int.MaxValue; } }
        public long StartPositionInFile { get; set; }
        public P20RawScanLineContainer BodylessScanLineContainer { get; set; }

    }

}

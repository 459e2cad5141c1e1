/*
 * Turns caller requests into board calls and keeps one observable state that follows each
 * operation. Moves are converted through the kinematic module into board orientation angles. The
 * Get*Parameter methods build parameter objects from the board's own scan calculation, and the
 * Start* methods consume them. StartScan configures the board on the caller's thread, then a
 * long-running task reads framed lines from the stream, maps them to spatial indices and pushes
 * them to the observer until the last time index arrives. Moving, rotating, scanning, imaging and
 * distance reads hold the _busy monitor, and unexpected failures go through Fault, which leaves
 * the state Faulted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// The sensor control over the sensor board (<see cref="ISensor"/>) and its scan-line stream
    /// (<see cref="ISensorStream"/>): moves in the sensor frame through the kinematic module, scan
    /// parameters from the board's own calculation, scans whose lines are read from the stream and handed
    /// to the observer (suspend, resume and cancel through the cancellation token), and snapshots through
    /// the image grabber.
    /// </summary>
    public class P20SensorControl : ISensorControl
    {
        /// <summary>
        /// Errors recorded by Fault and the warnings from closing the stream or stopping a scan are
        /// written to this source.
        /// </summary>
        private static readonly TraceSource Tracer = new TraceSource("SensorControl");

        /// <summary>Elevation speed of a scan unless one is forced: 50 turns a second, in rad/s.</summary>
        private const double NormalElevationSpeed = 100 * Math.PI;

        /// <summary>
        /// Passed to each of the two stream reads of a line (header, then body); a read that
        /// returns fewer bytes than asked ends the scan with a TimeoutException.
        /// </summary>
        private static readonly TimeSpan ReadTimeout = TimeSpan.FromSeconds(10);

        private readonly ISensor _sensor;
        private readonly ISensorStream _sensorStream;
        private readonly IPointKinModule _kinModule;
        private readonly IImageGrabber _imageGrabber;
        /// <summary>
        /// Monitor is reentrant, so Move can take this lock again while StartImaging, GetDistance
        /// or another caller already holds it.
        /// </summary>
        private readonly object _busy = new object();
        /// <summary>
        /// Changed only through the State property, so listeners hear of each change.
        /// </summary>
        private SensorControlState _state = SensorControlState.Created;
        /// <summary>
        /// Set only by Fault and never cleared here, so it keeps the most recent fault even after
        /// later operations succeed.
        /// </summary>
        private Exception _lastError;
        private bool _logVCamHdrImage;

        public P20SensorControl(ISensor sensor, ISensorStream sensorStream, IPointKinModule kinModule, IImageGrabber imageGrabber)
        {
            _sensor = sensor;
            _sensorStream = sensorStream;
            _kinModule = kinModule;
            _imageGrabber = imageGrabber;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public SensorControlState State
        {
            get { return _state; }
            private set
            {
                // Equal values return early, so PropertyChanged fires only on a real change; the
                // two back-to-back sets in Initialize therefore give two notifications.
                if (_state == value)
                {
                    return;
                }
                _state = value;
                // The delegate is copied to a local before the null check, so a subscriber removed
                // on another thread between check and call cannot cause a NullReferenceException.
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("State"));
                }
            }
        }

        public Exception LastError
        {
            get { return _lastError; }
        }

        public void Initialize()
        {
            // If opening the stream fails, Fault leaves the state Faulted with the error in
            // LastError and nothing is thrown to the caller.
            State = SensorControlState.Initializing;
            try
            {
                _sensorStream.Open();
                State = SensorControlState.SensorInitialized;
                State = SensorControlState.Idle;
            }
            catch (Exception ex)
            {
                Fault(ex);
            }
        }

        /// <summary>Whether HDR snapshots of the camera are logged (set once at start).</summary>
        public void LogVCamHdrImage(bool logVCamHdrImage)
        {
            _logVCamHdrImage = logVCamHdrImage;
        }

        public void MoveLaser(SensorDirection direction, Face face, MoveModes mode = MoveModes.None)
        {
            // The default mode None sets no lock, precise or fast flag, so Move positions both
            // axes with AUT_NORMAL.
            Move(_kinModule.LaserAndTiltBackward(direction, face), mode);
        }

        public void MoveCamera(SensorDirection direction, Face face, MoveModes mode = MoveModes.None)
        {
            Move(_kinModule.CameraAndTiltBackward(direction, face), mode);
        }

        public void Rotate(double azVelocity, double elVelocity)
        {
            // The velocities go to the board unchanged; the state stays Rotating until StopRotate
            // zeroes both axes.
            lock (_busy)
            {
                _sensor.SetVelocity(azVelocity, elVelocity);
                State = SensorControlState.Rotating;
            }
        }

        public void StopRotate()
        {
            lock (_busy)
            {
                _sensor.SetVelocity(0, 0);
                State = SensorControlState.Idle;
            }
        }

        public void MoveToHomePosition()
        {
            // Uses Normal mode, so both axes move and the state returns to Idle afterwards.
            MoveLaser(new SensorDirection(-Math.PI, 0), Face.Face1, MoveModes.Normal);
        }

        public ScanParameter GetRawScanParameter(double centerAz, double centerEl, double deltaAz, double deltaEl, int numAz, int numEl,
            ScanMode? forcedScanMode, QualityType? forcedQualityType, double? forcedElSpeed, double? oriScanElevationOffset)
        {
            // The window is taken directly as board orientation angles with no kinematic
            // conversion, and the scan is not tilt-corrected, so CreateScanParameter picks P20V1
            // lines with the trace filter on.
            var window = new OriWindow(new OriDirection(Angle.FromRadian(centerAz), Angle.FromRadian(centerEl)),
                Angle.FromRadian(deltaAz), Angle.FromRadian(deltaEl));
            return CreateScanParameter(window, numAz, numEl, false, forcedScanMode ?? ScanMode.FieldOfView,
                forcedQualityType ?? QualityType.Normal, forcedElSpeed, null, true, oriScanElevationOffset);
        }

        public ScanParameter GetRangeScanParameter(SensorWindow window, Face scanFace, int numAz, int numEl, bool tiltCorrected,
            ScanMode? forcedScanMode, QualityType? forcedQualityType, RangeScanMode? rangeScanMode, double? forcedElSpeed = null,
            RangeFilter rangeFilter = null, bool applyTraceFilter = true, bool doubleScan = false)
        {
            // Returns null rather than throwing for a missing window or fewer than two lines on
            // either axis, so callers must check the result.
            if (window == null || numAz < 2 || numEl < 2)
            {
                return null;
            }
            // The scan window: at most the full circle (twice round for a double scan) and half a turn of the elevation axis.
            double deltaAz = Math.Min(window.DeltaAz, (doubleScan ? 4 : 2) * Math.PI);
            double deltaEl = Math.Min(window.DeltaEl, Math.PI);
            // Only the center goes through the laser kinematics for the chosen face; the spans are
            // used as clamped above.
            OriDirection center = _kinModule.LaserAndTiltBackward(window.Center, scanFace);
            var oriWindow = new OriWindow(center, Angle.FromRadian(deltaAz), Angle.FromRadian(deltaEl));
            return CreateScanParameter(oriWindow, numAz, numEl, tiltCorrected, forcedScanMode ?? ScanMode.FieldOfView,
                forcedQualityType ?? QualityType.Normal, forcedElSpeed, rangeFilter, applyTraceFilter, null);
        }

        public ScanParameter GetProfilerScanParameter(double centerEl, double deltaEl, int numEl, QualityType? forcedQualityType,
            double? forcedElSpeed, RangeFilter rangeFilter)
        {
            double az, el;
            // A profile keeps the board's current azimuth, with a zero azimuth span and a single
            // line, so only the elevation axis sweeps; the trace filter is off.
            _sensor.GetOriAngle(out az, out el);
            var window = new OriWindow(new OriDirection(Angle.FromRadian(az), Angle.FromRadian(centerEl)), Angle.Zero, Angle.FromRadian(deltaEl));
            return CreateScanParameter(window, 1, numEl, false, ScanMode.ProfileScan, forcedQualityType ?? QualityType.Normal,
                forcedElSpeed, rangeFilter, false, null);
        }

        /// <summary>
        /// Prepares the board and starts the scan; the lines are read from the stream on a task of their own and handed
        /// to <paramref name="dataSink"/> in time order, with their spatial index set. A cancelled scan ends the task
        /// normally after <see cref="IScanLineObserver.OnError"/> with an <see cref="OperationCanceledException"/>.
        /// </summary>
        public Task<ScanStatistics> StartScan(ScanParameter scanParameters, Progress progress, ICancellationTokenEx cancellationToken,
            IScanLineObserver dataSink)
        {
            lock (_busy)
            {
                try
                {
                    State = SensorControlState.InitScanning;
                    OriWindow window = scanParameters.ScanWindow;
                    // The board is given front plus back lines from its own calculation in
                    // CreateScanParameter, not the line count originally requested.
                    int numAz = scanParameters.NumOfFrontScanLines + scanParameters.NumOfBackScanLines;
                    // Both PrepareScan and Scan must succeed before the state becomes Scanning.
                    _sensor.PrepareScan(window.Center.Az.Radian, window.Center.El.Radian, window.DeltaAz.Radian, window.DeltaEl.Radian,
                        numAz, scanParameters.ScanNumEl, scanParameters.NumberOfReturns, scanParameters.ElevationRotationTime,
                        scanParameters.BinaryType, scanParameters.ScanMode, scanParameters.QualityType);
                    _sensor.Scan(window.Center.Az.Radian, window.Center.El.Radian, window.DeltaAz.Radian, window.DeltaEl.Radian,
                        numAz, scanParameters.ScanNumEl, scanParameters.NumberOfReturns, scanParameters.BinaryType);
                    State = SensorControlState.Scanning;
                }
                catch (Exception ex)
                {
                    // After Fault the exception is rethrown, so no task is created and the caller
                    // gets the error directly.
                    Fault(ex);
                    throw;
                }
            }
            // The lock is released before the task runs; ReadScan takes _busy again on the worker
            // thread, so another locked call can run in between.
            return Task.Factory.StartNew(() => ReadScan(scanParameters, progress, cancellationToken, dataSink), TaskCreationOptions.LongRunning);
        }

        public ImagingParameter GetImagingParameter(SensorWindow window, bool compressed, int width, int height, TimeSpan exposure,
            bool tiltCorrected, ImageWhiteBalance whiteBalance, ImagingMode imagingMode)
        {
            // Positions come from the kinematic module for the window; the binary type is always
            // Image.
            return new ImagingParameter(_kinModule.GetImagePositions(window), BinaryType.Image, compressed, width, height, exposure,
                tiltCorrected, whiteBalance, imagingMode);
        }

        public ImagingExtCamParameter GetImagingExtCamParameter(SensorWindow window, TimeSpan exposure)
        {
            return new ImagingExtCamParameter(_kinModule.GetImagePositions(window), exposure);
        }

        /// <summary>
        /// Turns the camera to each position of the parameters, takes a snapshot there and hands the processed image on.
        /// </summary>
        public Task StartImaging(ImagingParameter imagingParameters, Progress progress, ICancellationTokenEx cancellationToken,
            IObserver<IImageContainerWithPinholeModel> dataSink)
        {
            return Task.Factory.StartNew(() =>
            {
                // The whole run happens inside the task while holding _busy, so the task finishes
                // only after every position or the first error.
                lock (_busy)
                {
                    try
                    {
                        // Set once before the first position and used for every capture of this
                        // run.
                        _imageGrabber.WhiteBalance = imagingParameters.WhiteBalance;
                        int taken = 0;
                        foreach (ImagePosition position in imagingParameters.Positions)
                        {
                            // Cancellation is checked only between positions, so a capture already
                            // started finishes first.
                            cancellationToken.ThrowIfCancellationRequested();
                            State = SensorControlState.Moving;
                            // Passing false keeps the state from dropping to Idle between the move
                            // and the capture.
                            Move(_kinModule.CameraAndTiltBackward(position.Direction, position.Face), MoveModes.Precise, false);
                            State = SensorControlState.Imaging;
                            // The grabber must return a P20ImageContainer; any other type makes
                            // the cast throw InvalidCastException, which takes the general catch
                            // below.
                            var image = (P20ImageContainer)_imageGrabber.CreateImageContainer(imagingParameters.Compressed,
                                imagingParameters.ImagingMode == ImagingMode.HDR, imagingParameters.Width, imagingParameters.Height);
                            image.SetPosition(position, _kinModule);
                            _imageGrabber.CaptureImage(image, imagingParameters.Exposure);
                            image.ProcessCapturedImage();
                            dataSink.OnNext(image);
                            // Counts finished images, so the progress reads 1 after the first
                            // position.
                            progress.SetTaskProgress(++taken);
                        }
                        State = SensorControlState.Idle;
                        dataSink.OnCompleted();
                    }
                    catch (OperationCanceledException ex)
                    {
                        // Cancellation is not treated as a fault: the state returns to Idle, the
                        // observer gets the exception and the task completes normally.
                        State = SensorControlState.Idle;
                        dataSink.OnError(ex);
                    }
                    catch (Exception ex)
                    {
                        Fault(ex);
                        dataSink.OnError(ex);
                        // Rethrowing after the observer is told leaves the returned task faulted
                        // with the same exception.
                        throw;
                    }
                }
            }, TaskCreationOptions.LongRunning);
        }

        /// <summary>The scanner has no external camera of its own here (the external camera module reports none).</summary>
        public Task StartImagingExtCam(ImagingExtCamParameter imagingParameters, Progress progress, ICancellationTokenEx cancellationToken,
            IObserver<IImageContainerWithFisheyeModel> dataSink)
        {
            // The observer hears of the error before this method returns, and the returned task is
            // already faulted with the same exception, so awaiting it rethrows.
            var error = new NotSupportedException("No external camera is connected");
            dataSink.OnError(error);
            var source = new TaskCompletionSource<bool>();
            source.SetException(error);
            return source.Task;
        }

        public SensorVector[] GetDistance(SensorDirection direction, Face face, int numSamples, ICancellationTokenEx cancellationToken)
        {
            lock (_busy)
            {
                // Move runs before the try, so if it fails the state stays Faulted and the finally
                // block is not reached; otherwise the state returns to Idle even on cancellation.
                Move(_kinModule.LaserAndTiltBackward(direction, face), MoveModes.Precise, false);
                State = SensorControlState.Measuring;
                try
                {
                    // Zero samples give an empty array; a negative count throws OverflowException
                    // on allocation.
                    var vectors = new SensorVector[numSamples];
                    for (int i = 0; i < numSamples; ++i)
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        // Each vector pairs a fresh board distance with the requested direction's
                        // angles, not with angles measured at that moment.
                        vectors[i] = SensorVector.FromAzElDist(direction.Az, direction.El, _sensor.GetDistance());
                    }
                    return vectors;
                }
                finally
                {
                    State = SensorControlState.Idle;
                }
            }
        }

        public SensorDirection GetLaserDirection(out Face face)
        {
            // The board's current orientation is converted forward through the laser kinematics;
            // the tuple carries the direction and the face it implies.
            var direction = _kinModule.LaserAndTiltForward(GetOriDirection());
            face = direction.Item2;
            return direction.Item1;
        }

        public SensorDirection GetCameraDirection(out Face face)
        {
            var direction = _kinModule.CameraAndTiltForward(GetOriDirection());
            face = direction.Item2;
            return direction.Item1;
        }

        public Version GetHardwareRevision()
        {
            return _sensor.GetHWVersion();
        }

        public void WaitForLaserReady(ICancellationTokenEx cancelation)
        {
            int remaining;
            // Polls the board until it reports the laser ready, checking for cancellation on each
            // pass.
            while (!_sensor.IsLaserReady(out remaining))
            {
                cancelation.ThrowIfCancellationRequested();
                // The wait is the board's remaining time clamped to 10–500 ms: a remaining value
                // of 3000 sleeps 500 ms, and 0 sleeps 10 ms.
                Thread.Sleep(Math.Max(10, Math.Min(remaining, 500)));
            }
        }

        public bool CheckNadir()
        {
            return _sensor.CheckNadir();
        }

        public void CalibrateTiltSensorFineIndex(out double lenghtIndex, out double crossIndex)
        {
            _sensor.CalibrateTiltSensorFineIndex(out lenghtIndex, out crossIndex);
        }

        public void GetTiltSensorFineIndices(out double lenghtIndex, out double crossIndex)
        {
            _sensor.GetTiltSensorFineIndices(out lenghtIndex, out crossIndex);
        }

        public void SetTiltSensorFineIndices(double lenghtIndex, double crossIndex)
        {
            _sensor.SetTiltSensorFineIndices(lenghtIndex, crossIndex);
        }

        public bool GetSynchState()
        {
            return _sensor.GetSynchState();
        }

        public void GetSynchInfo(out int synchronisationCounter, out string lastReceivedNmeaMessage, out int nmeaChecksumFailureCounter,
            out int nmeaWithoutPpsCounter, out double totalDriftInNs, out double driftInPpm)
        {
            // Each value comes from a separate board query, six in all.
            synchronisationCounter = _sensor.GetSynchronisationCounter();
            lastReceivedNmeaMessage = _sensor.GetLastReceivedNmeaMessage();
            nmeaChecksumFailureCounter = _sensor.GetNmeaChecksumFailureCounter();
            nmeaWithoutPpsCounter = _sensor.GetNmeaWithoutPpsCounter();
            totalDriftInNs = _sensor.GetTotalDriftInNs();
            driftInPpm = _sensor.GetDriftInPpm();
        }

        public string GetExtCamSerial()
        {
            return string.Empty;
        }

        public string GetExtCamName()
        {
            return string.Empty;
        }

        public void Dispose()
        {
            try
            {
                // A failure to close is only traced, so Dispose never throws from here.
                _sensorStream.Close();
            }
            catch (Exception ex)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Closing the sensor stream: {0}", ex.Message);
            }
            // Reached even when closing failed, so the state always ends Disconnected.
            State = SensorControlState.Disconnected;
        }

        private OriDirection GetOriDirection()
        {
            double az, el;
            _sensor.GetOriAngle(out az, out el);
            return new OriDirection(Angle.FromRadian(az), Angle.FromRadian(el));
        }

        private void Move(OriDirection target, MoveModes mode, bool idleAfter = true)
        {
            lock (_busy)
            {
                State = SensorControlState.Moving;
                try
                {
                    double az, el;
                    _sensor.GetOriAngle(out az, out el);
                    // A lock flag keeps that axis at its current board angle instead of the
                    // target.
                    double targetAz = (mode & MoveModes.LockAzAxis) != 0 ? az : target.Az.Radian;
                    double targetEl = (mode & MoveModes.LockElAxis) != 0 ? el : target.El.Radian;
                    // Precise takes precedence over FastMove: Precise|FastMove gives AUT_PRECISE,
                    // FastMove alone gives AUT_FAST, and neither gives AUT_NORMAL.
                    AUT_POSMODE posMode = (mode & MoveModes.Precise) != 0 ? AUT_POSMODE.AUT_PRECISE
                        : (mode & MoveModes.FastMove) != 0 ? AUT_POSMODE.AUT_FAST : AUT_POSMODE.AUT_NORMAL;
                    _sensor.MoveToOri(AngleHelper.ConvertToUnsignedRadian(targetAz), AngleHelper.ConvertToUnsignedRadian(targetEl), posMode);
                }
                catch (Exception ex)
                {
                    Fault(ex);
                    // The rethrow skips the Idle step below, so the state stays Faulted.
                    throw;
                }
                // Callers that go straight on to another step, such as imaging or measuring, pass
                // false so the state does not flash Idle in between.
                if (idleAfter)
                {
                    State = SensorControlState.Idle;
                }
            }
        }

        private ScanParameter CreateScanParameter(OriWindow window, int numAz, int numEl, bool tiltCorrected, ScanMode scanMode,
            QualityType qualityType, double? forcedElSpeed, RangeFilter rangeFilter, bool applyTraceFilter, double? oriScanElevationOffset)
        {
            // Tilt-corrected lines carry the cosines and sines of the corrected directions, the others the raw angles.
            BinaryType binaryType = tiltCorrected ? BinaryType.P20V2 : BinaryType.P20V1;
            // (estimated time, elevation rotation time, front lines, non-overlapping front lines, back lines, non-overlapping back lines)
            var lines = _sensor.CalculateScanParamters(window.DeltaAz.Radian, window.DeltaEl.Radian, numAz, numEl,
                forcedElSpeed ?? NormalElevationSpeed, binaryType, scanMode, qualityType);
            // A null range filter is replaced by one spanning 0 to double.MaxValue with its flag
            // false.
            return new ScanParameter(window, numAz, lines.Item3, lines.Item4, lines.Item5, lines.Item6, numEl, 1, tiltCorrected,
                scanMode, qualityType, binaryType, lines.Item1, lines.Item2, rangeFilter ?? new RangeFilter(0, double.MaxValue, false),
                applyTraceFilter, oriScanElevationOffset);
        }

        private ScanStatistics ReadScan(ScanParameter parameter, Progress progress, ICancellationTokenEx cancellationToken, IScanLineObserver dataSink)
        {
            int numFront = parameter.NumOfFrontScanLines;
            int numBack = parameter.NumOfBackScanLines;
            int numAz = numFront + numBack;
            int numEl = parameter.ScanNumEl;
            int numReturns = parameter.NumberOfReturns;
            // Depends only on the window's center elevation; LineTimeIndexToSpatialIndex needs it
            // to place each line.
            bool frontLineInFaceII = LinePosTransform.FrontScanLineInFaceII(parameter.ScanWindow.Center.El.Radian);
            int headerSize = SensorStreamFormat.CalculateRawLineHeaderSize();
            int lineSize = SensorStreamFormat.CalculateRawLineSize(numEl, numReturns);
            // Token events increment these with Interlocked, and the scan counts as suspended
            // while suspends outnumber resumes; two suspends and one resume keep it paused.
            int suspendRequests = 0, resumeRequests = 0;
            bool cancelRequested = false;
            Action onSuspend = () => Interlocked.Increment(ref suspendRequests);
            Action onResume = () => Interlocked.Increment(ref resumeRequests);
            // The event sets this flag, and the loop also checks the token's own
            // IsCancellationRequested.
            Action onCancel = () => cancelRequested = true;
            cancellationToken.SuspendRequested += onSuspend;
            cancellationToken.ResumeRequested += onResume;
            cancellationToken.CancellationRequested += onCancel;

            // One flag per time index; it filters lines repeated after a resume and tells
            // ResumeFrontLine where to restart.
            var delivered = new bool[numAz];
            int scannedFront = 0, scannedBack = 0, lastTimeIndex = -1;
            // The container type follows the binary type that CreateScanParameter chose, with
            // P20V2 for tilt-corrected lines, and one container is reused for every line.
            P20ScanLineContainerBase line = parameter.BinaryType == BinaryType.P20V2
                ? (P20ScanLineContainerBase)new P20CorrectedScanLineContainer(numEl, numReturns)
                : new P20RawScanLineContainer(numEl, numReturns);
            // Held until the finally block, so no other locked operation can run while lines are
            // being read.
            Monitor.Enter(_busy);
            try
            {
                // The loop ends once the highest time index seen reaches numAz - 1, whether or not
                // every earlier index was delivered.
                while (lastTimeIndex < numAz - 1)
                {
                    if (cancelRequested || cancellationToken.IsCancellationRequested)
                    {
                        throw new OperationCanceledException();
                    }
                    // Suspension is handled between lines; the continue re-checks cancellation
                    // before the next read.
                    if (suspendRequests > resumeRequests)
                    {
                        Suspend(() => suspendRequests > resumeRequests, cancellationToken, ResumeFrontLine(delivered, numBack));
                        continue;
                    }

                    // The header is read on its own because it carries the line's dimensions,
                    // which are checked against the scan before the body is read.
                    if (_sensorStream.ReadScanLine(line.UnalignedBuffer.Pointer, headerSize, ReadTimeout) != headerSize)
                    {
                        throw new TimeoutException("No scan line from the sensor stream");
                    }
                    line.DecodeSensorStreamHeader();
                    if (line.NumElevationsFromHeader != numEl || line.NumOfReturnsFromHeader != numReturns)
                    {
                        throw new InvalidDataException(string.Format("Scan line of {0}x{1} points in a scan of {2}x{3}",
                            line.NumElevationsFromHeader, line.NumOfReturnsFromHeader, numEl, numReturns));
                    }
                    // The body is read into the same buffer directly after the header bytes.
                    if (_sensorStream.ReadScanLine(line.UnalignedBuffer.Pointer + headerSize, lineSize - headerSize, ReadTimeout) != lineSize - headerSize)
                    {
                        throw new TimeoutException("Scan line incomplete");
                    }
                    // The sync check runs on the complete line, and the footer is decoded only
                    // after it passes.
                    if (!line.CheckSensorStreamSynchron())
                    {
                        throw new InvalidDataException("Sensor stream out of sync at line " + line.LineTimeIndex);
                    }
                    line.DecodeSensorStreamFooter();

                    int timeIndex = line.LineTimeIndex;
                    // The maximum is updated before the range and duplicate checks, so even a
                    // skipped line can end the loop.
                    lastTimeIndex = Math.Max(lastTimeIndex, timeIndex);
                    // Out-of-range and already delivered indices are neither delivered nor
                    // counted.
                    if (timeIndex < 0 || timeIndex >= numAz || delivered[timeIndex])
                    {
                        continue; // repeated after a resume
                    }
                    delivered[timeIndex] = true;

                    bool backLine;
                    int face;
                    int spatialIndex = LinePosTransform.LineTimeIndexToSpatialIndex(timeIndex, numAz, numBack, frontLineInFaceII, out backLine, out face);
                    // Flags the first and last spatial lines and whether the line lies in face 2.
                    line.SetLineSpatialData(spatialIndex, spatialIndex == 0, spatialIndex == numAz - 1, face == 2);
                    // The stream is rewound because the container is reused; the sink must consume
                    // the line before returning, since the next read overwrites it.
                    line.ProcessedDataStream.Position = 0;
                    dataSink.OnNextLine(line);
                    if (backLine)
                    {
                        ++scannedBack;
                    }
                    else
                    {
                        ++scannedFront;
                    }
                    // Progress counts delivered lines of both kinds together.
                    progress.SetTaskProgress(scannedFront + scannedBack);
                }

                State = SensorControlState.Idle;
                dataSink.OnCompleted();
            }
            catch (OperationCanceledException ex)
            {
                // On cancellation the board is stopped, the state returns to Idle, the observer
                // gets the exception, and the task completes normally with the counts so far.
                State = SensorControlState.Canceling;
                StopScan();
                State = SensorControlState.Idle;
                dataSink.OnError(ex);
            }
            catch (Exception ex)
            {
                // The board is stopped before Fault records the error; the rethrow faults the
                // returned task.
                StopScan();
                Fault(ex);
                dataSink.OnError(ex);
                throw;
            }
            finally
            {
                // Unsubscribing keeps later token events from touching this finished scan's
                // counters.
                cancellationToken.SuspendRequested -= onSuspend;
                cancellationToken.ResumeRequested -= onResume;
                cancellationToken.CancellationRequested -= onCancel;
                line.Dispose();
                Monitor.Exit(_busy);
            }
            // The delivered total is passed twice, and after a cancellation it holds only the
            // lines read so far.
            return new ScanStatistics(scannedFront + scannedBack, scannedFront + scannedBack, scannedFront, scannedBack);
        }

        /// <summary>
        /// Pauses the board between two lines, waits for the resume (or the cancel), and restarts the stream at the first
        /// front line not scanned yet.
        /// </summary>
        private void Suspend(Func<bool> suspended, ICancellationTokenEx cancellationToken, int frontLineNumber)
        {
            State = SensorControlState.SuspendingScan;
            _sensor.PauseScan();
            State = SensorControlState.ScanSuspended;
            // Polls every 20 ms; a cancellation here throws out to ReadScan's cancellation
            // handler, which stops the board.
            while (suspended())
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    throw new OperationCanceledException();
                }
                Thread.Sleep(20);
            }
            State = SensorControlState.ResumingScan;
            // The restart line is the argument computed from the delivered flags when Suspend was
            // called, before the board paused.
            _sensor.ResumeInit(frontLineNumber);
            _sensor.ResumeScan();
            State = SensorControlState.Scanning;
        }

        /// <summary>
        /// The spatial index of the front line that the stream restarts at: the first line not delivered yet, or the front
        /// line that precedes it in time when it is a back line.
        /// </summary>
        private static int ResumeFrontLine(bool[] delivered, int numBack)
        {
            // The first time index not yet delivered; the lines before it may include back lines.
            int timeIndex = Array.IndexOf(delivered, false);
            bool isForward;
            LinePosTransform.LineTimeIndexToSpatialIndex(timeIndex, delivered.Length, numBack, out isForward);
            int numFrontBefore, numBackBefore;
            LinePosTransform.CalculateNumberOfScannedLines(timeIndex - 1, delivered.Length, numBack, out numFrontBefore, out numBackBefore);
            // If five front lines come before that index, a front line restarts at 5 and a back
            // line at 4.
            return isForward ? numFrontBefore : numFrontBefore - 1;
        }

        private void StopScan()
        {
            try
            {
                // Errors are only traced, so the exception or cancellation that caused the stop
                // stays the one reported.
                _sensor.StopScan();
            }
            catch (Exception ex)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Stopping the scan: {0}", ex.Message);
            }
        }

        private void Fault(Exception error)
        {
            // Records the error for LastError and traces it before the state changes, so a
            // listener reacting to Faulted already sees the error.
            _lastError = error;
            Tracer.TraceEvent(TraceEventType.Error, 0, "Sensor control: {0}", error);
            State = SensorControlState.Faulted;
        }
    }
}

namespace Alrinor.Scanning.Hardware
{
    using System;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;

    using Alrinor.Scanning.Data;
    using NativeInterop;
    using System.ComponentModel;

    /// <summary>
    /// This class implements IVectorCamera
    /// It calls into unmanaged vector camera code
    /// </summary>
    public sealed class VectorCameraDriver : IVectorCamera, IDisposable
    {
        private static readonly TimeSpan MaximumImageCaptureDurationExclusiveExposure = TimeSpan.FromSeconds(20);

        private readonly TraceSource traceSource;

        private readonly IPowerManagement powerManagement;

        private Task taskUnitInitializer;

        /// <summary>
        /// unmanged callback delegate
        /// </summary>
        private readonly NativeEventCallback cbDriverHandler;

        /// <summary>
        /// lock object to synchronize against camera thread
        /// </summary>
        private readonly object oSync = new object();

        private VcamNativeMethods.ImageType? imageType;

        /// <summary>
        /// current imaging mode
        /// </summary>
        private VcamNativeMethods.ImageResolution? imagingMode;

        /// <summary>
        /// current rotation angle
        /// </summary>
        private Angle? angle;

        /// <summary>
        /// current magnification factor
        /// </summary>
        private double? magnificationFactor;

        /// <summary>
        /// current color gains
        /// </summary>
        private CameraGains colorGains;

        /// <summary>
        /// current integration time
        /// </summary>
        private TimeSpan? imageIntegrationTime;

        /// <summary>
        /// internal camera state
        /// </summary>
        private ICameraStates state;

        /// <summary>
        /// flag for fitting camera left/right
        /// </summary>
        private bool cameraFittingRight;

        /// <summary>
        /// First image buffer for live image lines
        /// </summary>
        private readonly byte[] lineBuffer0 = new byte[640 * 360 + 1024];

        /// <summary>
        /// Second image buffer for live image lines
        /// </summary>
        private readonly byte[] lineBuffer1 = new byte[640 * 360 + 1024];

        private GCHandle gchLineBuffer0;

        private GCHandle gchLineBuffer1;

        private VcamNativeMethods.CameraSettings[] drvcfgs;

        private GCHandle drvgch;

        /// <summary>
        /// flag set when a live image line has been copied into the read buffer
        /// </summary>
        private bool liveImageReceived;

        /// <summary>
        /// pointer to image buffer for live images
        /// </summary>
        private byte[] readBuffer;

        /// <summary>
        /// offset into readbuffer for live images
        /// </summary>
        private long readBufferOffset;

        /// <summary>
        /// number of live lines skipped after an angle command
        /// </summary>
        private int skippedLines;

        /// <summary>
        /// indicates if angle command is necessary - avoids needless angle command during 1D acquisition used for brightness balancing
        /// </summary>
        private bool anglePending;
        private VectorCameraType vectorCameraType = VectorCameraType.Pid301Roadrunner;

        /// <summary>
        /// Initializes a new instance of the VectorCameraDriver class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public VectorCameraDriver(IPowerManagement powerManagement)
        {
            this.traceSource = new TraceSource("VCamDriver");
            this.powerManagement = powerManagement;

            this.cbDriverHandler = new NativeEventCallback(this.EventHandler);

            this.powerManagement.ShutDownInitiated += this.Dispose;
            this.powerManagement.RestartInitiated += this.Dispose;
        }

        /// <summary>
        /// Initialize the VectorCameraDriver
        /// </summary>
        /// <param name="fittingCameraRight">flag for right/left hand fitting</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize(bool fittingCameraRight)
        {
            this.cameraFittingRight = fittingCameraRight;

            this.taskUnitInitializer = new Task(this.InternalInitialize);
            this.taskUnitInitializer.Start();
        }

        /// <summary>
        /// (Re-Initialize camera from faulted state)
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InternalInitialize()
        {
            if (this.State != ICameraStates.NotInitialized)
            {
                throw new InvalidOperationException();
            }

            this.state = ICameraStates.Initializing;

            // Open device assigned to us and register our event handler
            VcamNativeMethods.StatusCode error;
            if ((error = VcamNativeMethods.VcamOpenCamera(null, Marshal.GetFunctionPointerForDelegate(this.cbDriverHandler))) != VcamNativeMethods.StatusCode.VCAM_NO_ERROR)
            {
                this.traceSource.TraceInformation("Initialization failed: {0}", error);
                this.State = ICameraStates.Faulted;
                return;
            }

            // Wait for core drivers to completed their setup before continuing here
            lock (this.oSync)
            {
                while (this.state == ICameraStates.Initializing)
                {
                    Monitor.Wait(this.oSync);
                }
            }

            this.InternalAlloc();
        }

        /// <summary>
        /// gets the current VectorCameraDriver state
        /// </summary>
        public ICameraStates State
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this.oSync)
                {
                    return this.state;
                }
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                var oldState = this.state;
                lock (this.oSync)
                {
                    if (this.state != value)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Camera state changed from {0} to {1}", this.state, value);
                        this.state = value;
                        Monitor.Pulse(this.oSync);
                        if (oldState == ICameraStates.ShootingSingleImage)
                        {
                            this.OnImageAcquired();
                        }

                        this.OnStateChanged();
                    }
                }
            }
        }

        public bool FittingCameraRight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.cameraFittingRight;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InternalAlloc()
        {
            this.FreePinnedBuffers();
            this.gchLineBuffer0 = GCHandle.Alloc(this.lineBuffer0, GCHandleType.Pinned);
            this.gchLineBuffer1 = GCHandle.Alloc(this.lineBuffer1, GCHandleType.Pinned);

            // Allocate two configs for double buffered live video
            this.drvcfgs = new VcamNativeMethods.CameraSettings[2];
            this.drvgch = GCHandle.Alloc(this.drvcfgs, GCHandleType.Pinned);

            this.drvcfgs[0].BufferPointer = this.gchLineBuffer0.AddrOfPinnedObject();
            this.drvcfgs[1].BufferPointer = this.gchLineBuffer1.AddrOfPinnedObject();
            this.drvcfgs[0].Sharpness = 1;
            this.drvcfgs[1].Sharpness = 2;
        }

        private void FreePinnedBuffers()
        {
            if (this.drvgch.IsAllocated)
            {
                this.drvgch.Free();
            }

            if (this.gchLineBuffer0.IsAllocated)
            {
                this.gchLineBuffer0.Free();
            }

            if (this.gchLineBuffer1.IsAllocated)
            {
                this.gchLineBuffer1.Free();
            }
        }

        /// <summary>
        ///  Prepare live image mode and start video streaming
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareLiveImageMode()
        {
            if (this.State != ICameraStates.Idle)
            {
                throw new InvalidOperationException("Camera is not in idle state");
            }

            this.State = ICameraStates.VideoImaging;

            this.traceSource.TraceInformation("TestLiveVideo: Start...\n");
            this.liveImageReceived = false;
            this.anglePending = false;

            this.SetImageType(VcamNativeMethods.ImageType.DirectPixel);
            this.SetResolution(VcamNativeMethods.ImageResolution.VCAM_ONLY_640x640x8_Q255_F015_N);
            this.SetIntegrationTime(TimeSpan.Zero);

            VcamNativeMethods.VcamStartVideo(this.drvgch.AddrOfPinnedObject(), Marshal.GetFunctionPointerForDelegate(this.cbDriverHandler));
        }        

        /// <summary>
        /// Grab one line image and copy it to shared memory
        /// </summary>
        /// <param name="zoom">IN - desired magnification</param>
        /// <param name="angle">IN - desired angle</param>
        /// <param name="integrationTime">IN - integration time</param>
        /// <param name="buffer">Target buffer</param>
        /// <param name="bufferOffset">Offset</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GrabLiveImage(int zoom, double angle, TimeSpan integrationTime, byte[] buffer, long bufferOffset)
        {
            this.traceSource.TraceInformation(
                "GrabLiveImage: zoom {0} angle {1} exp {2}...",
                zoom,
                angle,
                integrationTime);
                        
            // Hardware parameters, which don't change dynamically and can be
            // applied asynchronously
            SetMagnificationFactor(zoom);
            SetAngle(Angle.FromRadian(angle), false);
            SetIntegrationTime(integrationTime);

            // Hand the target buffer to the event handler and wait for the next line
            lock (this.oSync)
            {
                this.readBuffer = buffer;
                this.readBufferOffset = bufferOffset;
                this.liveImageReceived = false;
            }

            Stopwatch waitTime = Stopwatch.StartNew();
            try
            {
                while (true)
                {
                    lock (this.oSync)
                    {
                        if (this.liveImageReceived)
                        {
                            break;
                        }
                    }

                    if (waitTime.Elapsed >= MaximumImageCaptureDurationExclusiveExposure)
                    {
                        throw new TimeoutException("Waiting for live image line timed out");
                    }

                    Thread.Sleep(2);
                }
            }
            finally
            {
                lock (this.oSync)
                {
                    this.liveImageReceived = false;
                    this.readBuffer = null;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelLiveImageMode()
        {
            if (this.State != ICameraStates.VideoImaging)
            {
                throw new InvalidOperationException("Camera is not in idle state");
            }

            this.traceSource.TraceInformation("CancelLiveImageMode:...\n");
            VcamNativeMethods.VcamStopVideo();
            this.State = ICameraStates.Idle;
        }

        /// <summary>
        /// Setting the image type
        /// </summary>
        /// <param name="type">IN - new image type</param>
        /// <returns>TRUE if the image type was changed, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetImageType(VcamNativeMethods.ImageType type)
        {
            // Only do the call if the value is really different
            if (this.imageType.HasValue && type == this.imageType)
            {
                return false;
            }

            this.imageType = type;
            VcamNativeMethods.VcamSetImageType(type);
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Capture mode set to {0}", this.imageType);
            return true;
        }

        /// <summary>
        /// Setting the rotation angle
        /// </summary>
        /// <param name="a">IN - new rotation angle</param>
        /// <returns>TRUE if the rotation angle was changed, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetAngle(Angle a, bool forceable = true)
        {
            // To avoid per-LSM line angle commands if the line signal is jittering due
            // to a jittering polygon feedback signal.
            if (!forceable && this.angle.HasValue)
            {
                Angle angleDiff = a - this.angle.Value;
                if (Math.Abs(angleDiff.Degree) < 0.004)
                {
                    this.anglePending = false;
                    return false;
                }
            }

            VcamNativeMethods.VcamSetRotate((float)a.UnsignedCircle.Radian);
            this.anglePending = true;
            this.angle = a;
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Rotation angle set to {0}", this.angle);
            return true;
        }

        /// <summary>
        /// Setting the magnification factor
        /// </summary>
        /// <param name="a">IN - new magnification factor</param>
        /// <returns>TRUE if the magnification factor was different from the set factor, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetMagnificationFactor(double a)
        {
            // Only make the call if there is actually a difference
            if (this.magnificationFactor.HasValue && Math.Abs(a - this.magnificationFactor.Value) < 0.1)
            {
                return false;
            }

            VcamNativeMethods.VcamSetMagnification((float)a);
            this.magnificationFactor = a;
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Magnification scale set to {0}", this.magnificationFactor);
            return true;
        }

        /// <summary>
        /// Setting the color gains
        /// </summary>
        /// <param name="a">IN - new color gains</param>
        /// <returns>TRUE if the color gains were different from the already set gains, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetColorGain(CameraGains a)
        {
            // Only make the call if there is actually a difference
            if (Equals(this.colorGains, a))
            {
                return false;
            }

            VcamNativeMethods.VcamSetWhiteBalance(
                (float)a.RedGain,
                (float)a.GreenGain,
                (float)a.BlueGain);

            this.colorGains = a;
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Color gains set to {0}", this.colorGains);
            return true;
        }

        /// <summary>
        /// Setting the resolution
        /// </summary>
        /// <param name="a">IN - new resolution</param>
        /// <returns>TRUE if the resolution was changed, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetResolution(VcamNativeMethods.ImageResolution a)
        {
            // Only make the call if there is actually a difference
            if (this.imagingMode.HasValue && a == this.imagingMode.Value)
            {
                return false;
            }

            VcamNativeMethods.VcamSetImageResolution(a);
            this.imagingMode = a;
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Resolution set to {0}", this.imagingMode);
            return true;
        }

        /// <summary>
        /// Setting the integration time
        /// </summary>
        /// <param name="a">IN - new integration time</param>
        /// <returns>TRUE if the integration time was different from the already set one, FALSE if not (no call made to camera)</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SetIntegrationTime(TimeSpan a)
        {
            // Only make the call if there is actually a difference
            if (this.imageIntegrationTime.HasValue && this.imageIntegrationTime == a)
            {
                return false;
            }

            if (a == TimeSpan.Zero)
            {
                VcamNativeMethods.VcamSetAutoexposure(true);
                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Exposure set to automatic");
            }
            else
            {
                VcamNativeMethods.VcamSetAutoexposure(false);
                uint integrationtimeIn_us = (uint)(a.TotalMilliseconds * 1000);
                VcamNativeMethods.VcamSetExposure(integrationtimeIn_us);
                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Exposure set to {0} us", integrationtimeIn_us);
            }

            this.imageIntegrationTime = a;
            return true;
        }

        /// <summary>
        /// Take an image with given type of resolution, gain and signed integration time
        /// Note that this function blocks until the image is captured and transferred
        /// </summary>
        /// <param name="imgWidth">IN - image width</param>
        /// <param name="integrationTime">IN - integration time (signed!)</param>
        /// <param name="image"> OUT - image canvas </param>
        /// <returns>Actual time for image retrieval</returns>
        /// <exception cref="ArgumentException">Thrown, when arguments are not supported by hardware</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, Texture image)
        {
            return this.GrabRawSnapShotImage(imgWidth, integrationTime, null, image, null);
        }

        /// <summary>
        /// Take an image with given type of resolution, gain and signed integration time
        /// Note that this function blocks until the image is captured and transferred
        /// </summary>
        /// <param name="imgWidth">IN - image width</param>
        /// <param name="integrationTime">IN - integration time (signed!)</param>
        /// <param name="image"> OUT - image canvas </param>
        /// <param name="cameraGains"> IN - actual camera gains </param>
        /// <param name="timeout">Timeout for hardware capture</param>
        /// <returns>Actual time for image retrieval</returns>
        /// <exception cref="ArgumentException">Thrown, when arguments are not supported by hardware</exception>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public unsafe TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, CameraGains cameraGains, Texture image, TimeSpan? timeout)
        {
            if (this.State == ICameraStates.Faulted)
            {
                this.checkAndCloseCamera();
            }
            else
            {
                VCameraStateChange(ICameraStates.Idle, MaximumImageCaptureDurationExclusiveExposure);
            }

            VcamNativeMethods.ImageType type;

            switch (image.PixelFormat)
            {
                case Texture.Format.R8_G8_B8:
                    {
                        type = VcamNativeMethods.ImageType.Raw8Bit;

                        int numPixel = imgWidth * imgWidth;
                        int bufferSize = numPixel * 1;
                        if (bufferSize > image.PixelStorage.Length)
                        {
                            throw new ArgumentException("Texture is too small");
                        }

                        break;
                    }
                case Texture.Format.R8_G8_B8_A8:
                    {
                        type = VcamNativeMethods.ImageType.Raw16Bit;

                        int numPixel = imgWidth * imgWidth;
                        int bufferSize = numPixel * 2;
                        if (bufferSize > image.PixelStorage.Length)
                        {
                            throw new ArgumentException("Texture is too small");
                        }

                        break;
                    }
                default:
                    throw new ArgumentException("Wrong texture format");
            }

            // Setup all parameters
            bool patChange = this.SetImageType(type);
            bool rotChange = SetAngle(Angle.Zero);
            bool magChange = SetMagnificationFactor(1);

            bool gainChange = false;
            if (cameraGains != null)
            {
                gainChange = this.SetColorGain(cameraGains);
            }

            VcamNativeMethods.ImageResolution image_type;

            switch (imgWidth)
            {
                case 640: 
                    image_type = VcamNativeMethods.ImageResolution.VCAM_ONLY_J_640x640x8_Q255_F015_N_SIKA;
                    break;                    
                case 960:
                    image_type = VcamNativeMethods.ImageResolution.VCAM_J_960x960x10_Q255_F015_N;
                    break;
                default: //1024x1024
                    image_type = VcamNativeMethods.ImageResolution.VCAM_J_1024x1024x10_Q255_F015_N;
                    break;
            }

            bool resChange = this.SetResolution(image_type);
            bool expChange = this.SetIntegrationTime(integrationTime);

            if (patChange || rotChange || magChange ||
                gainChange || resChange || expChange)
            {
                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Camera parameter changes applied");
            }

            // Call Core to take image, as soon as things are settled
            VcamNativeMethods.CameraSettings cfg = new VcamNativeMethods.CameraSettings();
            fixed (byte* ptr = &image.PixelStorage[0])
            {
                this.State = ICameraStates.ShootingSingleImage;

                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Initiating image capture");
                
                cfg.BufferPointer = new IntPtr(ptr);  // pinned

                VcamNativeMethods.StatusCode error;
                if (timeout.HasValue)
                {
                    error = VcamNativeMethods.VcamTakeImageEx(
                            new IntPtr(&cfg),
                            Marshal.GetFunctionPointerForDelegate(this.cbDriverHandler),
                            (int)timeout.Value.TotalMilliseconds);
                }
                else
                {
                    error = VcamNativeMethods.VcamTakeImage(
                            new IntPtr(&cfg),
                            Marshal.GetFunctionPointerForDelegate(this.cbDriverHandler));
                }

                if (error != VcamNativeMethods.StatusCode.VCAM_NO_ERROR)
                {
                    this.traceSource.TraceEvent(TraceEventType.Error, 0, "GrabRawSnapShotImage: VCAM_TakeImage returned {0}", error);
                    throw new Exception("Take image failed");
                }

                DebugHelper.PrintMemInfo(false);

                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Waiting for captured image");
                try
                {
                    VCameraStateChange(ICameraStates.Idle, MaximumImageCaptureDurationExclusiveExposure);
                }
                catch (TimeoutException)
                {
                    // enter error state, to indicate timeout to framework
                    this.State = ICameraStates.Faulted;
                    throw;
                }

                this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Image capture done (exp:{0}us)", cfg.ExposureTime);
            }

            return new TimeSpan(cfg.ExposureTime * 10);
        }

        /// <summary>
        /// Closing a camera off-the-record
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkAndCloseCamera()
        {
            this.traceSource.TraceInformation("Camera in Faulted state... trying to close it");
            this.CloseCameraOffRecord(TimeSpan.FromSeconds(5));
            this.State = ICameraStates.NotInitialized;

            // Try again to reinitialize
            this.traceSource.TraceInformation("Reinitializing Camera");
            this.InternalInitialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCameraOffRecord(TimeSpan timeout)
        {
            Task t = Task.Factory.StartNew(CloseCamera);

            if (!t.Wait(timeout))
            {
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 
                    0, 
                    "Camera could not be closed due to Timeout Error");

                throw new TimeoutException("Camera could not be closed due to Timeout Error");
            }
        }

        /// <summary>
        /// Waits for camera to change to a given state or until a timeout occurs.
        /// </summary>
        /// <param name="state">Desired target state</param>
        /// <param name="timeout">Timeout</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void VCameraStateChange(ICameraStates state, TimeSpan timeout)
        {
            TimeSpan portion = TimeSpan.FromSeconds(1);

            if (timeout < portion)
            {
                portion = timeout;
            }

            TimeSpan acc = new TimeSpan(0);

            lock (this.oSync)
            {
                while (this.state != state)
                {
                    if ((Monitor.Wait(this.oSync, portion)) == false)
                    {
                        acc += portion;
                        if (acc >= timeout)
                        {
                            // query state of camera directly, to recover house-keeping
                            ICameraStates test = CheckCameraState();
                            if (test == state)
                            {
                                this.state = test;
                                this.traceSource.TraceInformation("Camera State set to {0}", this.state);
                                return;
                            }

                            string error = string.Format("Waiting for {0} State timed out", state);
                            this.traceSource.TraceEvent(TraceEventType.Error, 0, error);

                            throw new TimeoutException(error);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Queries VectorCamera state and applies it, to recover from communication errors/timing problems 
        /// </summary>
        /// <returns>current camera state.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]        
        private unsafe ICameraStates CheckCameraState()
        {            
            VcamNativeMethods.CameraState res;
            VcamNativeMethods.StatusCode error = VcamNativeMethods.VcamGetCameraState(&res);

            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "GetCameraState returned {0}, status = {1}", error, res);

            if (error != VcamNativeMethods.StatusCode.VCAM_NO_ERROR)
            {
                return ICameraStates.Faulted;
            }

            var state = VectorCameraDriver.TranslateVCamCameraState(res);

            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Camera State set to {0}", state);

            return state;
        }

        /// <summary>
        /// transforms internal state to api state.
        /// </summary>
        /// <param name="res">internal camera state</param>
        /// <returns>see above</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static ICameraStates TranslateVCamCameraState(VcamNativeMethods.CameraState res)
        {
            switch (res)
            {
                case VcamNativeMethods.CameraState.VCAM_IDLE_STATE:
                    return ICameraStates.Idle;
                case VcamNativeMethods.CameraState.VCAM_ERROR_STATE:
                    return ICameraStates.Faulted;
                case VcamNativeMethods.CameraState.VCAM_IMAGE_ACQUIRING_STATE:
                    return ICameraStates.AquiringImageData;
                case VcamNativeMethods.CameraState.VCAM_INITIALIZING_STATE:
                    return ICameraStates.Initializing;
                case VcamNativeMethods.CameraState.VCAM_NOT_OPEN_STATE:
                    return ICameraStates.NotInitialized;
                case VcamNativeMethods.CameraState.VCAM_VIDEO_STREAMING_STATE:
                    return ICameraStates.VideoImaging;
                default:
                    throw new InvalidEnumArgumentException("status", (int)res, typeof(VcamNativeMethods.CameraState));
            }
        }

        /// <summary>
        /// finally close the camera and perform cleanup
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CloseCamera()
        {
            VcamNativeMethods.StatusCode error;
            if ((error = (VcamNativeMethods.StatusCode)VcamNativeMethods.VcamCloseCamera()) != VcamNativeMethods.StatusCode.VCAM_NO_ERROR)
            {
                string error1 =
                    string.Format("Camera could not be closed due to: {0}", error);
                this.traceSource.TraceEvent(
                    TraceEventType.Error, 
                    0, 
                    error1);

                throw new Exception(error1);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain)
        {
            this.SetColorGain(new CameraGains(totalredgain, totalgreengain, totalbluegain));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfigureAutoExposure(byte optimalEv, byte hysteresisEv)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// close camera
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Look if dispose has been called already
            lock (this.oSync)
            {
                if (this.State == ICameraStates.Disposed)
                {
                    return;
                }

                // unregister power event handlers
                this.powerManagement.ShutDownInitiated -= this.Dispose;
                this.powerManagement.RestartInitiated -= this.Dispose;

                try
                {
                    // we want to quickly close any communication with the camera, also on GUI thread,
                    //  this might block, but blocking the GUI is acceptable
                    //  might take even longer, if we do not get a response from the camera!
                    this.CloseCameraOffRecord(TimeSpan.FromSeconds(3));
                    this.FreePinnedBuffers();
                }
                catch (Exception)
                {
                    this.traceSource.TraceEvent(
                        TraceEventType.Error, 
                        0, 
                        "Closing Camera failed!");
                }
                finally
                {
                    // Shutdown Camera - even if we got an exception while closing.
                    this.State = ICameraStates.Disposed;
                }
            }
        }

        /// <summary>
        /// event handler for messages posted by the native camera driver
        /// </summary>
        /// <param name="e">message info</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EventHandler(IntPtr e)
        {
             VcamNativeMethods.VersionInfo driverEvent
                            = (VcamNativeMethods.VersionInfo)Marshal.PtrToStructure(e, typeof(VcamNativeMethods.VersionInfo));

            switch (driverEvent.Version)
            {
                case VcamNativeMethods.VersionNumber.VDRV_SUCCESS_EVENT:
                    this.traceSource.TraceInformation("Vector camera has been set up");

                    // print fpga version
                    StringBuilder version = new StringBuilder(256);
                    VcamNativeMethods.VcamGetVersion(version);
                    this.traceSource.TraceInformation("Version: {0}", version);

                    this.State = ICameraStates.Idle;
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_IMAGE_START_EVENT:
                    this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "VCAM_IMAGE_START_EVENT 0x{0} {1}", driverEvent.Flags.ToString("X"), driverEvent.Description);
                    this.State = ICameraStates.AquiringImageData;
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_IMAGE_READY_EVENT:
                    this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "VCAM_IMAGE_READY_EVENT 0x{0} {1}", driverEvent.Flags.ToString("X"), driverEvent.Description);

                    this.State = ICameraStates.Idle;
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_PREVIEW_400x_DONE_EVENT:
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_TIMEOUT_EVENT:
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_LINE_READY_EVENT:
                    // Skip the first line after an angle command,
                    // copy the next one to the waiting reader
                    if (!this.anglePending || this.skippedLines > 0)
                    {
                        lock (this.oSync)
                        {
                            if (this.readBuffer != null)
                            {
                                Marshal.Copy(
                                    this.drvcfgs[driverEvent.Flags].BufferPointer,
                                    this.readBuffer,
                                    (int)this.readBufferOffset,
                                    640 * 360);

                                // signal the waiting reader
                                this.liveImageReceived = true;
                            }
                        }

                        this.skippedLines = 0;
                    }
                    else
                    {
                        this.skippedLines++;
                    }

                    // tell driver it can release the buffer
                    VcamNativeMethods.VcamReleaseBuffer(driverEvent.Flags);
                    break;

                case VcamNativeMethods.VersionNumber.VCAM_ERROR_EVENT:
                    this.traceSource.TraceEvent(TraceEventType.Error, 0, "VCAM_ERROR_EVENT 0x{0} {1}", driverEvent.Flags.ToString("X"), driverEvent.Description);

                    // The timeout error is used to indicate Unplugging the Vector Camera. In this situation higher layer can not handle more error messages.
                    if (driverEvent.Flags.Equals(0x4000))
                    {
                        this.State = ICameraStates.Faulted;
                    }

                    break;
                case VcamNativeMethods.VersionNumber.VCAM_NOTE_EVENT:
                    this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "VCAM_NOTE_EVENT 0x{0} {1}", driverEvent.Flags.ToString("X"), driverEvent.Description);
                    if (driverEvent.Flags == 1)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Autoexposure set");
                    }
                    else if (driverEvent.Flags == 0 && driverEvent.Description.StartsWith("Product ID:"))
                    {
                        if (driverEvent.Description.Contains("300"))
                        {
                            this.VectorCameraType = VectorCameraType.Pid300Xena;
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Xena Camera");
                            return;
                        }

                        if (driverEvent.Description.Contains("301"))
                        {
                            this.VectorCameraType = VectorCameraType.Pid301Roadrunner;
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "RoadRunner Camera");
                            return;
                        }

                        if (driverEvent.Description.Contains("302"))
                        {
                            this.VectorCameraType = VectorCameraType.Pid302RoadrunnerNewAdv;
                            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "RoadRunner Camera (New ADV212)");
                            return;
                        }

                        if (driverEvent.Description.Contains("303"))
                        {
                            this.VectorCameraType = VectorCameraType.Pid303RoadrunnerNewSdram;
                            this.traceSource.TraceEvent(TraceEventType.Warning, 0, "RoadRunner Camera (New SDRAM)");
                            return;
                        }
                    }

                    break;

                default:
                    this.traceSource.TraceEvent(TraceEventType.Warning, 0, "Unknown:{0} 0x{1} {2}", (int)driverEvent.Version, driverEvent.Flags.ToString("X"), driverEvent.Description);
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartLog(string filePath)
        {
            VcamNativeMethods.StartLog(filePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopLog()
        {
            VcamNativeMethods.StopLog();
        }

        public VectorCameraType VectorCameraType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get 
            {
                return this.vectorCameraType;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                this.vectorCameraType = value;
                var handler = this.VectorCameraTypeAvailable;
                if (handler != null)
                {
                    handler(new VectorCameraTypeMessage(this.vectorCameraType));
                }
            }
        }

        public event VectorCameraTypeAvailableEventHandler VectorCameraTypeAvailable;

        public event EventHandler ImageAcquired;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnImageAcquired()
        {
            if (this.ImageAcquired != null)
            {
                this.ImageAcquired(this, EventArgs.Empty);
            }
        }

        public event EventHandler StateChanged;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnStateChanged()
        {
            if (this.StateChanged != null)
            {
                this.StateChanged(this, EventArgs.Empty);
            }
        }

        private delegate void NativeEventCallback(IntPtr e);
    }
}

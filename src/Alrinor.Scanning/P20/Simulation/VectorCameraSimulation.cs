/*
 * Simulates the instrument camera: the constructor caches camera calibration values from the
 * kinematic module and recaches them whenever its parameters change, guarded by a lock on this
 * object. Both grab methods copy those cached values under the same lock, then lock the simulated
 * point cloud collection. While holding that lock they turn the laser's current orientation into a
 * camera looking direction through the module's forward, pixel and backward camera transforms, and
 * have the collection render into the caller's buffer. When RealImageGeneration is false, the
 * buffers are zero-filled instead. Live grabs are throttled to one per second, and most other
 * hardware members are constants or no-ops.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;

using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.P20.Simulation
{
	/// <summary>
	/// Class for vector camera simulation.
	/// </summary>
	public class VectorCameraSimulation : IVectorCamera, IDisposable
	{
		// Camera parameters.
		private double m_FocLen;
		/// <summary>
		/// Together with m_FocLen, these are replaced as a set in OnKinParamsChanged and read as a
		/// set by the grab methods.
		/// </summary>
		private double m_PixelSizeX;
		private double m_ImageHeight;
		private double m_HorRad;

		private readonly TraceSource m_TraceSource = new TraceSource("CCAM");
		private Font m_FontText = new Font(FontFamily.GenericSansSerif, 12);
		private readonly SimulatedPointCloudCollection m_SimulatedPointClouds;
		private readonly IPointKinModule m_KinModule;
		/// <summary>
		/// Set only through Initialize; nothing else in this class reads it except the
		/// FittingCameraRight getter.
		/// </summary>
		bool m_FittingCameraRight = false;
        /// <summary>
        /// Minimum spacing between two rendered live images, enforced by sleeping inside
        /// GrabLiveImage.
        /// </summary>
        private readonly TimeSpan m_SafetyDelayBetweenTwoSnapShots = TimeSpan.FromMilliseconds(1000);
        /// <summary>
        /// Starting at MinValue makes the first live grab's time difference huge, so it never
        /// waits.
        /// </summary>
        private DateTime m_timestampLastSnapshot = DateTime.MinValue;
        private int m_integrationTime = 0;
        private bool m_autoExposure = false;


		/// <summary>
		/// The constructor subscribes to KinParamsChanged and then calls the handler once, so the
		/// camera fields are filled before any grab can run.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public VectorCameraSimulation(SimulatedPointCloudCollection simulatedPointClouds, IPointKinModule kinModule)
		{
			m_SimulatedPointClouds = simulatedPointClouds;
			m_KinModule = kinModule;
			m_KinModule.KinParamsChanged += OnKinParamsChanged;
			OnKinParamsChanged();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnKinParamsChanged()
		{
			// Grab methods take the same lock when copying these fields, so they never see a mix
			// of old and new values.
			lock (this)
			{
				KinParams kinParams = m_KinModule.CorrectionParameters;
				// Only calibrated parameters are used; in any other state an error is traced and
				// fixed defaults are used instead.
				if (kinParams.camValid == KinParamsState.ValidCal)
				{
					m_FocLen = Math.Abs(kinParams.FocLen);
					m_PixelSizeX = kinParams.PixelSizeX;
					m_ImageHeight = 1920;
					Tuple<double, double, double, Tilt, double> paramGroup = m_KinModule.GetAllParameters();
					// Item5 of the module's parameter tuple becomes m_HorRad, which is later
					// passed to the renderer next to the focal length.
					m_HorRad = paramGroup.Item5;
				}
				else
				{
					m_TraceSource.TraceEvent(TraceEventType.Error, 0, "No camera PCPM parameters found, using default values");
					m_FocLen = 0.0145;
					m_PixelSizeX = 2.2e-6;
					m_ImageHeight = 1920;
					m_HorRad = 0.0;
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Initialize(bool fittingCameraRight)
		{
			m_FittingCameraRight = fittingCameraRight;
			// the camera type is known once initialized (the licence manager learns from it that a camera is there)
			VectorCameraTypeAvailableEventHandler handler = VectorCameraTypeAvailable;
			if (handler != null)
				handler(new VectorCameraTypeMessage(VectorCameraType));
		}

		/// <summary>
		/// Always reports ready, whatever has been called before.
		/// </summary>
		public ICameraStates State
		{ get { return ICameraStates.Idle; } }

		private bool m_RealImageGeneration = false;

		public bool RealImageGeneration
		{ get { return m_RealImageGeneration; } set { m_RealImageGeneration = value; } }

		public bool FittingCameraRight
		{
			get { return m_FittingCameraRight; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int[] CaptureImage(IntPtr buffer, int bufferlength, int offset, int width, int height, double zoom, ImageType type)
		{
			// Writes nothing to the buffer and only reports the pixel count, e.g. 640 by 480 gives
			// a one-element array holding 307200.
			return new int[] { width * height };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public int[] CaptureImage(byte[] buffer, int offset, int width, int height, double zoom, ImageType type)
		{
             return new int[] { width * height };
        }

		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged(string propName)
		{
			// Raises PropertyChanged only when a handler is attached.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			m_KinModule.KinParamsChanged -= OnKinParamsChanged;
			m_FontText.Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void GrabLiveImage(int zoom, double angle, TimeSpan integrationTime, byte[] buffer, long bufferOffset)
		{
			// Determines if the real image will be generated or not.
			if (RealImageGeneration)
			{
				double focLen;
				double pixSizeX;
				double imgHeight;
				double horRad;
				// Dividing the pixel size by zoom makes zoom 2 render with half-size pixels, which
				// magnifies the scene.
				lock (this)
				{
					focLen = m_FocLen;
					pixSizeX = m_PixelSizeX / zoom;
					imgHeight = m_ImageHeight;
					horRad = m_HorRad;
				}
				// Do not create real snap shots more often than it is predefined
				TimeSpan timeDiff = DateTime.Now - m_timestampLastSnapshot;
				// Example: if the last live image was 300 ms ago, this sleeps 700 ms, so
				// consecutive calls are at least one second apart.
				if (timeDiff < m_SafetyDelayBetweenTwoSnapShots)
				{
					TimeSpan delay = m_SafetyDelayBetweenTwoSnapShots - timeDiff;
					Thread.Sleep(delay);
				}
				// The timestamp is taken after any sleep, so the next call measures from when this
				// render actually started.
				m_timestampLastSnapshot = DateTime.Now;
				// Holding the collection's lock keeps the laser orientation read and the render
				// consistent with each other.
				lock (m_SimulatedPointClouds)
				{
					// Target ori
					OriDirection targetOri = new OriDirection(Angle.FromRadian(m_SimulatedPointClouds.LaserAzimuthOri), Angle.FromRadian(m_SimulatedPointClouds.LaserElevationOri));
					// Forwards camera trafo
					Tuple<SensorDirection, Face> camTiltOriFace = m_KinModule.CameraAndTiltForward(targetOri);
					SensorDirection camDir = camTiltOriFace.Item1;
					Face face = camTiltOriFace.Item2;
					// The 0.5, 0.5 pixel position is the image centre, so the result is the
					// direction of the image centre at this angle and zoom.
					SensorDirection camDirFine = m_KinModule.PixelToCameraDirection(camDir, face, angle, zoom, 0.5, 0.5);
					// Backwards camera trafo
					OriDirection camTiltOriBack = m_KinModule.CameraAndTiltBackward(camDirFine, face);
					// The backward result is flipped in direction and face to obtain the direction
					// the camera looks along.
					OriDirection lookingDir = camTiltOriBack.OppositeDirection().OppositeFace();

					// Pixel size
					double pixelSize = pixSizeX * imgHeight / 320.0;

					// The unnumbered line above scales pixel size by 1920/320 = 6, e.g. 2.2e-6 at
					// zoom 1 becomes 1.32e-5; here the angle plus m_HorRad is negated on face B.
					double horRadLocal = angle + horRad;
					if (face == Face.Face2)
						horRadLocal = -horRadLocal;
					// Live images are always rendered at a fixed 320 by 240 into the buffer
					// starting at bufferOffset.
					m_SimulatedPointClouds.TakeABitmapSnapShot(320, 240, lookingDir.Az.UnsignedCircle.Radian, lookingDir.El.UnsignedCircle.Radian,
						horRadLocal, focLen, pixelSize, buffer, bufferOffset);
				}
			}
			else
			{
				// Fill the image data with zeros.
				for (long j = bufferOffset; j < buffer.Length; j++)
					buffer[j] = 0;
			}
		}

		/// <summary>
		/// Delegates with no gains and no timeout; the longer overload does not use either
		/// argument.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, Texture image)
		{
			return GrabRawSnapShotImage(imgWidth, integrationTime, null, image, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public TimeSpan GrabRawSnapShotImage(int imgWidth, TimeSpan integrationTime, CameraGains cameraGains, Texture image, TimeSpan? timeout)
		{

			// Determines if the real image will be generated or not.
			if (RealImageGeneration)
			{
				double focLen;
				double pixSizeX;
				double imgHeight;
				double horRad;
				lock (this)
				{
					focLen = m_FocLen;
					// Unlike the live path, no zoom is applied to the pixel size here.
					pixSizeX = m_PixelSizeX;
					imgHeight = m_ImageHeight;
					horRad = m_HorRad;
				}
				lock (m_SimulatedPointClouds)
				{
					// Target ori
					OriDirection targetOri = new OriDirection(Angle.FromRadian(m_SimulatedPointClouds.LaserAzimuthOri), Angle.FromRadian(m_SimulatedPointClouds.LaserElevationOri));
					// Forwards camera trafo
					Tuple<SensorDirection, Face> camTiltOriFace = m_KinModule.CameraAndTiltForward(targetOri);
					SensorDirection camDir = camTiltOriFace.Item1;
					Face face = camTiltOriFace.Item2;
					// Zoom is fixed at 1.0 and the camera direction's own elevation is used as the
					// angle argument.
					SensorDirection camDirFine = m_KinModule.PixelToCameraDirection(camDir, face, camDir.El, 1.0, 0.5, 0.5);
					// Backwards camera trafo
					OriDirection camTiltOriBack = m_KinModule.CameraAndTiltBackward(camDirFine, face);
					OriDirection lookingDir = camTiltOriBack.OppositeDirection().OppositeFace();

					// Pixel size
					double pixelSize = pixSizeX * imgHeight / (double)imgWidth;

					// Renders a square imgWidth by imgWidth Bayer image; with imgWidth 1920 the
					// pixel size stays exactly the sensor pixel size.
					m_SimulatedPointClouds.TakeABayerSnapShot(imgWidth, imgWidth, lookingDir.Az.UnsignedCircle.Radian,
						lookingDir.El.UnsignedCircle.Radian, horRad, focLen, pixelSize, image.PixelStorage);
				}
			}
			else
			{
				// Fill the image data with zeros.
				for (long j = 0; j < image.PixelStorage.Length; j++)
					image.PixelStorage[j] = 0;
			}

            // The requested integration time is returned unchanged, as if exposure matched the
            // request.
            return integrationTime;
		}

        /// <summary>
        /// This and the following configuration and logging methods do nothing in the simulation.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetColorGain(float totalredgain, float totalgreengain, float totalbluegain)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ConfigureAutoExposure(byte optimalEv, byte hysteresisEv)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PrepareLiveImageMode()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelLiveImageMode()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void StartLog(string filePath)
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public void StopLog()
		{
		}

        public int IntegrationTime
        {
            get
            {
                return m_integrationTime;
            }
            set
            {
                // PropertyChanged fires only on an actual change; setting the current value is
                // silent.
                if (m_integrationTime == value)
                {
                    return;
                }

                m_integrationTime = value;
                OnPropertyChanged("IntegrationTime");
            }
        }

        public bool AutoExposure
        {
            get
            {
                return m_autoExposure;
            }

            set
            {
                // Same rule as IntegrationTime: notify only when the stored value changes.
                if (m_autoExposure == value)
                {
                    return;
                }

                m_autoExposure = value;
                OnPropertyChanged("AutoExposure");
            }
        }

        /// <summary>
        /// Retrieves the type of the configured camera.
        /// </summary>
        public VectorCameraType VectorCameraType
        {
            // Always reports the same camera type.
            get { return VectorCameraType.MicroCameraSensors; }
        }

        /// <summary>
        /// Fired when the configured camera type became available.
        /// </summary>
        public event VectorCameraTypeAvailableEventHandler VectorCameraTypeAvailable;

        /// <summary>
        /// Triggers when an image has been acquired automatically.
        /// </summary>
        public event EventHandler ImageAcquired;

        /// <summary>
        /// Occurs once the state of the vector camera has been changed.
        /// </summary>
        public event EventHandler StateChanged;

        /// <summary>
        /// Determines whether the camera just forwards an empty request to take software-triggered image.
        /// </summary>
        public bool DontMoveTakeOneImage { get { return false; } }
	}
}

/*
 * Holds one shared set of kinematic correction parameters and the sub-modules built on it, and
 * converts between Ori vectors, laser and camera sensor vectors, and camera image pixels. Setting
 * CorrectionParameters reloads or creates the shared parameter object, rebuilds every sub-module
 * and raises KinParamsChanged. Temperature and tilt are applied afterwards, and a rebuild replaces
 * the RayPointTiltCorrection that holds the tilt. Forward chains run ray or camera kinematics and
 * then tilt correction; backward chains undo tilt first. Direction-only overloads build a vector
 * at a fixed range of 100 and return only its direction.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.P20.Kinematic
{
    /// <summary>
    /// This is the entry point for the P20 kinematics transformation. This class should be used by the scan service to 
    /// do the kinematic transforming.
    /// </summary>
    public class P20KinModule : IPointKinModule
    {
        //kinematic sub modules
        protected KinematicsCorrectionParameters correctionParams;
        /// <summary>
        /// Stored and copied by Clone only; ExtCameraFisheyeModel receives its ExtCamParams as an
        /// argument instead of reading this field.
        /// </summary>
        protected ExtCamParamsCollection extCamParams;

        /// <summary>
        /// Every sub-module below is built on the one correctionParams instance, and all of them
        /// are recreated together by CreateKinSubModules.
        /// </summary>
        protected RayPointKinematics rayKinematics;
        protected RayPointTiltCorrection rayTiltCorrection;
        protected CameraPointKinematics cameraKin;
        protected OpticalDistortion opticalDistortion;
        protected ImageDistortion imageDistortion;
        protected HQBilinearDemosaicing demosaicing;
        protected ImagePositions imagePositions;
        protected PinholeCameraProjection cameraPinholeModel;

        /// <summary>
        /// Used only for the verbose traces in ExtCameraFisheyeModel.
        /// </summary>
        private readonly TraceSource TraceSource = new TraceSource("KINMOD");

        /// <summary>
        /// Constructor of the P20 kinematic module.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public P20KinModule()
        {
            // On this first call the setter creates correctionParams and the sub-modules. The two
            // calls below depend on both, so this line has to come first.
            this.CorrectionParameters = KinParams.GenerateDefaultKinParams();
            ChangeTemperature(KinParams.BaseTemperature);
            // Starts with the Tilt.OutOfRange value until the caller supplies a tilt through
            // ChangeTilt.
            ChangeTilt(Tilt.OutOfRange);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IPointKinModule Clone()
        {
            // CreateInstance is virtual, so a derived module clones into its own type. The new
            // instance starts with default parameters, which the following lines overwrite.
            IPointKinModule cloneKinModule = CreateInstance();
            // Assigning parameters rebuilds the clone's sub-modules, so temperature and tilt are
            // copied after this line; copied earlier they would be lost with the replaced tilt
            // module.
            cloneKinModule.CorrectionParameters = this.correctionParams.KinParams;
            cloneKinModule.ExtCamParams = this.ExtCamParams;
            //Set the parameters related to temperature and tilt from current module to be the same to cloned Kin module, 
            //e.g. the detailed params of tilt index, height of angle, tilt correction terms)
            cloneKinModule.ChangeTemperature(this.correctionParams.Temperature);
            cloneKinModule.ChangeTilt(this.rayTiltCorrection.Tilt);
            return cloneKinModule;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual IPointKinModule CreateInstance()
        {
            return new P20KinModule();
        }

        /// <summary>
        /// Raised, if <see cref="CorrectionParameters"/> are changed.
        /// </summary>
        public event Action KinParamsChanged;

        /// <summary>
        /// The current correction parameters.
        /// </summary>
        public KinParams CorrectionParameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.correctionParams.KinParams;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // After construction correctionParams is never null, so later assignments reload
                // into the same object. The TemperatureChanged handlers are attached to that
                // object through the event accessors, so they stay attached.
                if (this.correctionParams != null)
                {
                    this.correctionParams.LoadCorrectionParameters(value);
                }
                else
                {
                    this.correctionParams = new KinematicsCorrectionParameters(value);
                }
                // The sub-modules are rebuilt even when the object was only reloaded. This
                // discards the tilt held by the previous RayPointTiltCorrection.
                CreateKinSubModules();

                // The handler is copied to a local first, so an unsubscribe on another thread
                // between the null check and the call cannot leave a null delegate to invoke.
                Action eventHandler = KinParamsChanged;
                if (eventHandler != null) eventHandler();
            }
        }

        public ExtCamParamsCollection ExtCamParams
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return extCamParams;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                extCamParams = value;
            }
        }

        /// <summary>
        /// Where one sub-module is passed to another, the order matters: opticalDistortion must
        /// exist before cameraKin, and imageDistortion before demosaicing. ImagePositions takes no
        /// parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void CreateKinSubModules()
        {
            this.rayKinematics = new RayPointKinematics(this.correctionParams);
            this.rayTiltCorrection = new RayPointTiltCorrection(this.correctionParams);
            this.opticalDistortion = new OpticalDistortion(this.correctionParams);
            this.cameraKin = new CameraPointKinematics(this.correctionParams, this.opticalDistortion);
            this.imageDistortion = new ImageDistortion(this.correctionParams);
            this.demosaicing = new HQBilinearDemosaicing(this.imageDistortion);
            this.imagePositions = new ImagePositions();
            this.cameraPinholeModel = new PinholeCameraProjection(this.correctionParams);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeTemperature(Temperature temperature)
        {
            // Changes the temperature on the shared parameter object itself; no sub-module is
            // rebuilt.
            this.correctionParams.ChangeTemperature(temperature, false);
        }
    
        /// <summary>
        /// Raised, if <see cref="ChangeTemperature"/> was called with a different temperature than was set before.
        /// </summary>
        public event Action TemperatureChanged
        {
            // Subscriptions are forwarded to correctionParams rather than stored here, which is
            // why the setter keeps that object alive across reloads.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { this.correctionParams.TemperatureChanged += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { this.correctionParams.TemperatureChanged -= value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ChangeTilt(Tilt tilt)
        {
            // The tilt is held only by rayTiltCorrection, so it must be set again after any new
            // CorrectionParameters.
            this.rayTiltCorrection.Tilt = tilt;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ImageDebayeringAndRectification(Texture correctedImage, Texture uncorrectedImage, bool withDistortionCorrection)
        {
            // Locking on the demosaicing instance lets only one thread at a time demosaic through
            // this module.
            lock (this.demosaicing)
            {
                this.demosaicing.Demosaic(correctedImage, uncorrectedImage, withDistortionCorrection);
            }
        }

        /// <summary>
        /// Multiplies the first three bytes of each pixel by rows and columns 1 to 3 of
        /// colorCorrection, which is indexed from 1. A pixel takes 4 bytes in R8_G8_B8_A8 and 3
        /// bytes in any other format.
        /// </summary>
        public void ImageColorCorrection(Texture correctedImage, Texture uncorrectedImage, Matrix colorCorrection)
        {
            int sourceStep = uncorrectedImage.PixelFormat == Texture.Format.R8_G8_B8_A8 ? 4 : 3;
            int targetStep = correctedImage.PixelFormat == Texture.Format.R8_G8_B8_A8 ? 4 : 3;
            byte[] source = uncorrectedImage.PixelStorage;
            byte[] target = correctedImage.PixelStorage;
            // Pixels are paired by linear index, not by row and column, and only the smaller of
            // the two pixel counts is processed.
            int pixels = Math.Min(uncorrectedImage.Width * uncorrectedImage.Height, correctedImage.Width * correctedImage.Height);
            double[] color = new double[3];
            for (int i = 0; i < pixels; i++)
            {
                int s = i * sourceStep;
                int t = i * targetStep;
                for (int channel = 0; channel < 3; channel++)
                {
                    // Output channel c is the dot product of matrix row c+1 with the three source
                    // bytes, taken in storage order.
                    color[channel] = colorCorrection[channel + 1, 1] * source[s] + colorCorrection[channel + 1, 2] * source[s + 1] + colorCorrection[channel + 1, 3] * source[s + 2];
                }

                // Source alpha is kept when the source has a fourth byte; otherwise the pixel is
                // treated as fully opaque (255).
                byte alpha = sourceStep == 4 ? source[s + 3] : (byte)255;
                for (int channel = 0; channel < 3; channel++)
                {
                    // Rounds and then clamps to 0..255. With a gain of 1.2, a byte of 220 gives
                    // 264, which is stored as 255; negative sums are stored as 0.
                    target[t + channel] = (byte)Math.Max(0.0, Math.Min(255.0, Math.Round(color[channel])));
                }

                if (targetStep == 4)
                {
                    target[t + 3] = alpha;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<double, double, double, Tilt, double> GetAllParameters()
        {
            // The tuple order is temperature in °C, delta elevation, range offset in meters, a
            // tilt copy, and CCD mount rotation offset in radians.
            double temperatureInDegreesCelsius = this.correctionParams.Temperature.Celsius;
            double deltaEl = this.correctionParams.DelEl;
            double rangeOffset_InMeters = this.correctionParams.RangeOffset;
            //a copy of tilt values (raw values) here!
            Tilt tilt = new Tilt(this.rayTiltCorrection.Tilt); 
            double ccdMountRotationOffset_InRadians = this.correctionParams.CCDMountRotationOffset;

            return Tuple.Create(temperatureInDegreesCelsius, deltaEl, rangeOffset_InMeters, tilt, ccdMountRotationOffset_InRadians);
        }

        public Angle DeltaElevation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return Angle.FromRadian(this.correctionParams.DelEl); }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tilt CorrectTilt(Angle tiltIndexLength, Angle tiltIndexCross, Tilt rawTilt)
        {
            // Subtracts the index offsets from the raw angles; cross is negated after the
            // subtraction. Raw length 0.010 with index 0.002 gives 0.008, and raw cross 0.004 with
            // index 0.001 gives -0.003. Module state is not used.
            Angle correctedLength = Angle.FromRadian(rawTilt.Length) - tiltIndexLength;
            Angle correctedCross = -(Angle.FromRadian(rawTilt.Cross) - tiltIndexCross);

            // Status is Ok only when the raw tilt is valid; the timestamp and azimuth pass through
            // unchanged.
            return new Tilt((rawTilt.Valid ? Tilt.Statuses.Ok : Tilt.Statuses.OutOfRange), rawTilt.TimeStamp, correctedLength, correctedCross, Angle.FromRadian(rawTilt.Azimuth));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriVector OriForward(Angle azRaw, Angle elRaw, Distance rgRaw)
        {
            // Azimuth passes through unchanged, elevation gets DeltaElevation added, and range is
            // scaled and then offset. With 10 m, scale 1.0001 and offset 0.002 m, the result is
            // 10.003 m.
            Angle azFinal = azRaw;
            Angle elFinal = elRaw + this.DeltaElevation;
            Distance rgFinal = rgRaw * this.correctionParams.RangeScale + Distance.FromMeters(this.correctionParams.RangeOffset);
            return OriVector.FromDirectionAndRange(new OriDirection(azFinal, elFinal), rgFinal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<SensorVector, Face> KinLaserForward(OriVector oriVector)
        {
            // Kinematics only, with no tilt step; LaserAndTiltForward chains this with
            // TiltForward.
            return this.rayKinematics.KinematicFowardRay(oriVector);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorVector TiltForward(SensorVector sensorVectorBFrame)
        {
            return this.rayTiltCorrection.TiltCorrection(sensorVectorBFrame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorVector TiltBackward(SensorVector sensorVectorGFrame)
        {
            return this.rayTiltCorrection.InverseTiltCorrection(sensorVectorGFrame);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriVector KinLaserBackward(SensorVector sensorVectorBFrame, Face face)
        {
            return this.rayKinematics.KinematicBackwardRay(sensorVectorBFrame, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection KinLaserBackward(SensorDirection sensorDirectionBFrame, Face face)
        {
            // Wraps the direction in a vector with range 100 and keeps only the direction of the
            // result.
            return KinLaserBackward(SensorVector.FromAzElDist(sensorDirectionBFrame.Az, sensorDirectionBFrame.El, 100.0), face).Direction;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<double, double, double> OriBackward(OriVector oriVector, Face face)
        {
            double[] sensorVector;
			double azFinal, elFinal, rgFinal;
			
			double[] input = new double[3] {oriVector.X.Meters, oriVector.Y.Meters, oriVector.Z.Meters};
            // Face1 selects mode 1 in Cartesian2Polar, and any other face selects mode 2.
            sensorVector = AngleFunctions.Cartesian2Polar(input, ((face == Face.Face1) ? 1 : 2));
			azFinal = AngleFunctions.ConvertToUnsignedRadian(sensorVector[0]);
			// Undoes OriForward: DeltaElevation is subtracted, and both angles are wrapped by
			// ConvertToUnsignedRadian.
			elFinal = AngleFunctions.ConvertToUnsignedRadian(sensorVector[1] - this.DeltaElevation.Radian);
			// Removes the offset first and then the scale, the reverse order of OriForward:
			// (10.003 - 0.002) / 1.0001 = 10.0 m.
			rgFinal = (sensorVector[2] - this.correctionParams.RangeOffset) / this.correctionParams.RangeScale;

            return Tuple.Create(azFinal, elFinal, rgFinal);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<SensorDirection, Face> LaserAndTiltForward(OriDirection oriDirection)
        {
            // Uses an Ori vector at 100 m and returns only the sensor direction and face.
            var result = LaserAndTiltForward(OriVector.FromDirectionAndRange(oriDirection, Distance.FromMeters(100.0)));
            return Tuple.Create(result.Item1.Direction, result.Item2);
        }

        /// <summary>
        /// Gets the sensor vector by X,Y,Z
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<SensorVector, Face> LaserAndTiltForward(OriVector oriVector)
        {
            // The face comes from the kinematics step and is returned unchanged after tilt
            // correction.
            var result = this.rayKinematics.KinematicFowardRay(oriVector);
            SensorVector tilterdSensorVec = this.rayTiltCorrection.TiltCorrection(result.Item1);
            return Tuple.Create(tilterdSensorVec, result.Item2);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection LaserAndTiltBackward(SensorDirection direction, Face face)
        {
            return LaserAndTiltBackward(SensorVector.FromAzElDist(direction.Az, direction.El, 100.0), face).Direction;
        }

        /// <summary>
        /// Gets the X, Y, Z positions and distance information. 
        /// </summary>
        /// <param name="sensorVector"></param>
        /// <param name="face"></param>
        /// <returns>Returns the Ori information of the scan head, with Azimuth, Elevation and Distance.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriVector LaserAndTiltBackward(SensorVector sensorVector, Face face)
        {
            // Tilt is undone before the kinematics, the reverse of the forward order.
            SensorVector correctedSV = this.rayTiltCorrection.InverseTiltCorrection(sensorVector);
            OriVector result = this.rayKinematics.KinematicBackwardRay(correctedSV, face);
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<SensorDirection, Face> CameraAndTiltForward(OriDirection oriDirection)
        {
            var result = CameraAndTiltForward(OriVector.FromDirectionAndRange(oriDirection, Distance.FromMeters(100.0)));
           return Tuple.Create(result.Item1.Direction, result.Item2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<SensorVector, Face> CameraAndTiltForward(OriVector oriVector)
        {
            // Only the direction of oriVector is used, so its range has no effect. The returned
            // face is the opposite of the direction's face.
            Face face = oriVector.Direction.OppositeFace().Face;
            // Packs azimuth and elevation as a 2x1 column in signed radians for PixelToPoint.
            double[,] direction ={
                                    {oriVector.Direction.Az.SignedCircle.Radian},
                                    {oriVector.Direction.El.SignedCircle.Radian}
                                 };
            double[,] rayPoint, rayDirection;
            this.cameraKin.PixelToPoint(this.correctionParams.ImageCenterPixel, direction, out rayPoint, out rayDirection);
            // Only the ray direction is kept and the ray point is dropped; the direction's XYZ
            // then goes through tilt correction.
            SensorVector sensorVector = this.rayTiltCorrection.TiltCorrection(SensorVector.FromXYZ(rayDirection[0, 0], rayDirection[1, 0], rayDirection[2, 0]));
            return Tuple.Create(sensorVector, face);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriDirection CameraAndTiltBackward(SensorDirection direction, Face face)
        {
            return CameraAndTiltBackward(SensorVector.FromAzElDist(direction.Az, direction.El, 100.0), face).Direction;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OriVector CameraAndTiltBackward(SensorVector sensorVector, Face face)
        {
            // Tilt is removed first, and the vector is passed to CameraInverse as a 3x1 column.
            SensorVector corrSV = this.rayTiltCorrection.InverseTiltCorrection(sensorVector);
            double[,] ray ={
                            { corrSV.X }, 
                            { corrSV.Y }, 
                            { corrSV.Z }
                          };

            double[,] result = this.cameraKin.CameraInverse(ray, this.correctionParams.ImageCenterPixel, face);
            // CameraInverse returns azimuth and elevation in rows 0 and 1. The range is set to
            // NaN, so callers should use only the Direction.
            return OriVector.FromDirectionAndRange(new OriDirection(Angle.FromRadian(result[0, 0]), Angle.FromRadian(result[1, 0])), Distance.FromMeters(double.NaN));
        }

        #region zoom to rect

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePosition[] GetImagePositions(SensorWindow window)
        {
            return this.imagePositions.GetImagePositions(window);
        }

        /// <summary>
        /// Computes the sensor direction for a given pixel position in the camera image.
        /// </summary>
        /// <param name="imageCenter">The image center to apply the distortion to.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotaion.</param>
        /// <param name="imageZoom">The image zoom.</param>
        /// <param name="x">The x position in the image.</param>
        /// <param name="y">The y position in the image.</param>
        /// <returns>The sensor direction for the given pixel.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection PixelToCameraDirection(SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
        {
            // The image center sensor direction is mapped back to an Ori direction, then packed as
            // unsigned radians with a zero third entry. PixelToPB, PixelToLaserDirection and
            // LaserDirectionToPixel all start from this same ray.
            var imageCenterDirection = CameraAndTiltBackward(imageCenter, imageFace);
            double[,] imageCenterRay =
                                      {
                                           {imageCenterDirection.Az.UnsignedCircle.Radian}, 
                                           {imageCenterDirection.El.UnsignedCircle.Radian}, 
                                           {0.0}
                                      };

            // The rotation is negated in all three pixel methods, which keeps them consistent with
            // each other.
            double[,] direction = this.cameraKin.PixelToPB(imageCenterRay, -imageRotation, imageZoom, x, y);
            // The pixel ray goes back through the camera model to an Ori direction and then
            // forward again. This yields a camera sensor direction.
            double[,] cameraDirection = this.cameraKin.CameraInverse(direction, this.correctionParams.ImageCenterPixel, imageFace);
            var result = CameraAndTiltForward(new OriDirection(Angle.FromRadian(cameraDirection[0, 0]), Angle.FromRadian(cameraDirection[1, 0])));
            return result.Item1;
        }

        /// <summary>
        /// Computes the sensor direction for a given pixel position in the camera image.
        /// </summary>
        /// <param name="imageCenter">The image center to apply the distortion to.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotaion.</param>
        /// <param name="imageZoom">The image zoom.</param>
        /// <param name="x">The x position in the image.</param>
        /// <param name="y">The y position in the image.</param>
        /// <returns>The sensor direction for the given pixel.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SensorDirection PixelToLaserDirection(SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, double x, double y)
        {
            var imageCenterDirection = CameraAndTiltBackward(imageCenter, imageFace);
            double[,] imageCenterRay =
                                      {
                                           {imageCenterDirection.Az.UnsignedCircle.Radian}, 
                                           {imageCenterDirection.El.UnsignedCircle.Radian}, 
                                           {0.0}
                                      };

            // This method departs from PixelToCameraDirection only here: the PixelToPB ray goes
            // straight into tilt correction without passing through the camera model.
            double[,] direction = this.cameraKin.PixelToPB(imageCenterRay, -imageRotation, imageZoom, x, y);
            var result = this.rayTiltCorrection.TiltCorrection(SensorVector.FromXYZ(direction[0, 0], direction[1, 0], direction[2, 0]));
            return result.Direction;
        }

        /// <summary>
        /// Computes the pixel for a given sensor direction.
        /// </summary>
        /// <param name="laserDirection">The sensor direction.</param>
        /// <param name="imageCenter">The image center.</param>
        /// <param name="imageFace">The image face.</param>
        /// <param name="imageRotation">The image rotation.</param>
        /// <param name="imageZoom">The image zoom.</param>
        /// <param name="x">The computed x position of the pixel.</param>
        /// <param name="y">The computed y position of the pixel.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LaserDirectionToPixel(SensorDirection laserDirection, SensorDirection imageCenter, Face imageFace, double imageRotation, double imageZoom, out double x, out double y)
        {
            var imageCenterDirection = CameraAndTiltBackward(imageCenter, imageFace);
            double[,] imageCenterRay =
                                      {
                                           {imageCenterDirection.Az.UnsignedCircle.Radian}, 
                                           {imageCenterDirection.El.UnsignedCircle.Radian}, 
                                           {0.0}
                                      };
            // Reverses PixelToLaserDirection: tilt is undone on a vector at range 100 built from
            // the laser direction, and PBToPixel then uses the same negated rotation and zoom.
            var correctedSV = this.rayTiltCorrection.InverseTiltCorrection(SensorVector.FromAzElDist(laserDirection.Az, laserDirection.El, 100.0));
            double[,] vec ={
                            { correctedSV.X }, 
                            { correctedSV.Y }, 
                            { correctedSV.Z }
                           };

            double[,] pixel = this.cameraKin.PBToPixel(vec, imageCenterRay, -imageRotation, imageZoom);
            // PBToPixel returns x in row 0 and y in row 1.
            x = pixel[0, 0];
            y = pixel[1, 0];
        }
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Returns a pinhole camera model for the given sensor direction
        /// </summary>
        /// <param name="imageCenter">The sensor direction <c>(Az, El)</c> representing the image center.</param>
        public Tuple<ExteriorOrientation, InteriorOrientation> CameraPinholeModel(SensorDirection imageCenter, Face imageFace, int imageWidth, int imageHeight)
        {
            // The image center is placed at range 100 and converted to Cartesian before the camera
            // inverse. The result is wrapped to unsigned radians and passed to the pinhole model.
            double[,] baseRay =
                                      {
                                           {imageCenter.Az}, 
                                           {imageCenter.El}, 
                                           {100}
                                      };

            double[,] ray = Alrinor.Scanning.Mathematics.AngleFunctions.Polar2Cartesian(baseRay);

            var baseDirection = this.cameraKin.CameraInverse(ray, this.correctionParams.ImageCenterPixel, imageFace);

            double azInRadians = AngleHelper.ConvertToUnsignedRadian(baseDirection[0, 0]);
            double elInRadians = AngleHelper.ConvertToUnsignedRadian(baseDirection[1, 0]);

            double[,] projectionCenter, rayDirection, imageCenterPixelLocation;
            this.cameraPinholeModel.Calculate(azInRadians, elInRadians, out projectionCenter, out rayDirection, out imageCenterPixelLocation);

            // The pinhole rotation output is decomposed into omega, phi and kappa for the exterior
            // orientation.
            double[,] eulerAngles = Alrinor.Scanning.Mathematics.Geometry.DecomposeRotationMatrix(rayDirection);
            double omega = eulerAngles[0, 0];
            double phi = eulerAngles[1, 0];
            double kappa = eulerAngles[2, 0];

            ExteriorOrientation externalOri = new ExteriorOrientation(
                projectionCenter[0, 0],
                projectionCenter[1, 0],
                projectionCenter[2, 0],
                omega,
                phi,
                kappa);

            //Calculate focal length
            double scaleFactor = imageWidth / 1920.0;

            double imageCenterX = imageCenterPixelLocation[0, 0] * scaleFactor;
            double imageCenterY = imageCenterPixelLocation[1, 0] * scaleFactor;

            double pixelSize = this.correctionParams.CameraPixelSize / scaleFactor;

            InteriorOrientation internalOri = new InteriorOrientation(imageCenterX, imageCenterY, this.correctionParams.CameraFocalLength, pixelSize);

            return Tuple.Create(externalOri, internalOri);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        /// <summary>
        /// Returns a fisheye camera model for the given laser <c>OriDirection</c>
        /// </summary>
        /// <param name="laserOriDirection">The laser direction <c>(Az, El)</c>.</param>
        public ExtCamFisheyeImageOrientation ExtCameraFisheyeModel(OriDirection laserOriDirection, ExtCamParams extCamParams)
        {
            // When extCamParams is null, VCamParams is null and the calibration flag passed below
            // is false.
            VCamera vCamParams = extCamParams?.VCamParams;

            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: Laser ori direction {0}", laserOriDirection);
            Matrix matrixB2G = rayTiltCorrection.MatrixB2G;
            // S2B depends only on the laser azimuth, while B2G reflects the tilt currently held by
            // rayTiltCorrection.
            Matrix matrixS2B = this.rayKinematics.GenerateS2BMatrix(laserOriDirection.Az);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: Epsilon {0}rad", this.correctionParams.Eps);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: Tilt length {0}rad cross:{1}rad az={2}rad", 
                rayTiltCorrection.Tilt.Length, rayTiltCorrection.Tilt.Cross, rayTiltCorrection.Tilt.Azimuth);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: matrixB2G {0}", matrixB2G);
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: matrixS2B {0}", matrixS2B);
            Matrix matrixS2G = matrixB2G * matrixS2B;
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: matrixS2G {0}", matrixS2G);
            // The orientation receives the transpose of S2G, not S2G itself.
            Matrix mat = matrixS2G.Transpose();
            TraceSource.TraceEvent(TraceEventType.Verbose, 0, "ExtCameraFisheyeModel: RKin {0}", mat);
            return new ExtCamFisheyeImageOrientation(mat, vCamParams, (extCamParams?.IsCamOriCalib == true));
        }
    }
}

/*
 * Keeps a stack of simulated point clouds, with a dummy cloud at the bottom that is never popped,
 * and answers laser measurements and camera images from it. Setting the laser direction, pushing,
 * popping or changing the blend mode all rerun UpdatePointCloudMeasurements. That method queries
 * the top cloud, or walks the stack from the top, and caches range, intensity, status, tilt and
 * temperature under a lock on the instance, which the getters then read. The two snapshot methods
 * cast one ray per detector pixel into the same stack and map intensity through the shared
 * piecewise table built by the static constructor.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;

#endregion

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Manages collection of simulated point cloud(s) and also points to the currently selected simulated PC
    /// </summary>
    public class SimulatedPointCloudCollection : IDisposable
    {
        /// <summary>
        /// Trace source of the simulated point clouds
        /// </summary>
        public TraceSource Tracer { get; set; }

        /// <summary>
        /// Get the collection of simulated point clouds
        /// </summary>
        public Stack<ISimulatedPointCloud> SimulatedPointClouds
        {
            // Returns the live stack itself, so a push or pop made through it does not rerun the
            // measurement update the way PushSimulatedPointCloud and the pop methods do.
            get { return _simulatedPointClouds; }
        }

        /// <summary>
        /// Collection or simulated point clouds
        /// </summary>
        readonly Stack<ISimulatedPointCloud> _simulatedPointClouds = new Stack<ISimulatedPointCloud>();


        /// <summary>
        /// Constructor
        /// </summary>
        public SimulatedPointCloudCollection()
        {
            Tracer = new TraceSource("SIMPOINTCLOUD");

            // create dummy sim point cloud
            _SimPointCloud = new DummySimPointCloud(Scanning.Tilt.PerfectlyLevelled, Scanning.Temperature.FromCelsius(20));
            // The dummy is the bottom entry and the pop methods stop at one entry, so First()
            // always has a cloud to return.
            _simulatedPointClouds.Push(_SimPointCloud);

            // Runs the first measurement so that the cached values and _SimPointCloud are set
            // before any getter is read. It must follow the push because the update calls First()
            // on the stack.
            SetLaserDirection(0, 0);
        }

        /// <summary>
        /// Add another SimulatedPointCloud object at the top of the stack
        /// </summary>
        /// <param name="simPointCloud">Object to push</param>
        public void PushSimulatedPointCloud(ISimulatedPointCloud simPointCloud)
        {
            // The new cloud becomes the top, which First() returns and the blend walk visits
            // first.
            _simulatedPointClouds.Push(simPointCloud);
            UpdatePointCloudMeasurements();
        }

        /// <summary>
        /// Undo the last SimulatedPointCloud call
        /// </summary>
        public void PopOneSimulatedPointCloud()
        {
            // Keeps the dummy. With only the dummy left, the call still refreshes the measurement
            // and traces the active cloud.
            if (_simulatedPointClouds.Count > 1)
            {
                var removedPc = _simulatedPointClouds.Pop();
                Tracer.TraceEvent(TraceEventType.Information, 0, "Popped SimPointCloud: {0}", removedPc.Name);
                // The popped cloud is disposed here, so a caller holding a reference to it must
                // not keep measuring with it.
                removedPc.Dispose();
            }

            // Refreshes before the trace below so that _SimPointCloud already names the cloud now
            // in use.
            UpdatePointCloudMeasurements();

            Tracer.TraceEvent(TraceEventType.Information, 0, "Active SimPointCloud: {0}", _SimPointCloud.Name);
        }

        /// <summary>
        /// Undo all SimulatedPointCloud calls
        /// </summary>
        public void PopAllSimulatedPointClouds()
        {
            // Each iteration pops one cloud and reruns the full measurement update, so n pushed
            // clouds cost n updates.
            while(_simulatedPointClouds.Count > 1)
            {
                PopOneSimulatedPointCloud();
            }
        }

        /// <summary>
        /// Gets or sets whether a measurement falls through to the further point clouds on the stack
        /// until one responds, or whether only the topmost point cloud is used
        /// </summary>
        public bool BlendSimulatedPointClouds
        {
            get { return _blendSimulatedPointClouds; }

            set
            {
                // An unchanged value returns early and skips a needless remeasurement.
                if (_blendSimulatedPointClouds == value)
                {
                    return;
                }

                _blendSimulatedPointClouds = value;

                // refresh the measurement for the new mode
                UpdatePointCloudMeasurements();
            }
        }

        /// <summary>
        /// Starts in the mode where only the top cloud is asked.
        /// </summary>
        private bool _blendSimulatedPointClouds = false;

        /// <summary>
        /// Update the measurement for the current laser direction
        /// </summary>
        private void UpdatePointCloudMeasurements()
        {
            // compute angles in two faces
            var separatedAngles = AngleFunctions.SeparateFaceFromDirection(AngleHelper.ConvertToSignedRadian(LaserAzimuthOri),
                                                           AngleHelper.ConvertToSignedRadian(LaserElevationOri));

            // Only the top cloud is asked. On a miss, its status, tilt and temperature outputs are
            // still kept, and the miss is marked by range 0 and intensity -1.
            if (!BlendSimulatedPointClouds)
            {
                _SimPointCloud = _simulatedPointClouds.First();
                float inputRange, inputIntensity;
                MeasurePointStatus inputStatus;
                double? inputRaw;
                double? inputCroOrientation;
                double? inputTemperature;

                var foundResponse = _SimPointCloud.Measure(
                    separatedAngles.Item1,
                    separatedAngles.Item2,
                    separatedAngles.Item3,
                    out inputRange, out inputIntensity,
                    out inputStatus, out inputRaw, out inputCroOrientation, out inputTemperature);

                // Locks the same instance as the getters, so a reader never sees fields from two
                // different updates mixed.
                lock (this)
                {
                    _Range = inputRange;
                    _Intensity = inputIntensity;
                    _Status = inputStatus;
                    _InclLenOriAtAz0 = inputRaw;
                    _InclCroOriAtAz0 = inputCroOrientation;
                    _Temperature = inputTemperature;

                    if (!foundResponse)
                    {
                        _Range = 0;
                        _Intensity = -1;
                    }
                }
            }
            else
            {
                // Clears tilt and temperature so the fallback checks below can tell whether a
                // higher cloud already supplied them.
                lock (this)
                {
                    // Initialize tilt and temperature
                    _Range = 0;
                    _Intensity = -1;
                    _InclLenOriAtAz0 = null;
                    _InclCroOriAtAz0 = null;
                    _Temperature = null;
                }

                // Stack enumeration runs from top to bottom, so the most recently pushed cloud
                // that responds wins. _SimPointCloud ends on the responding cloud, or on the
                // bottom dummy when none responds.
                foreach (var simPointCloud in _simulatedPointClouds)
                {
                    _SimPointCloud = simPointCloud;
                    float inputRange, inputIntensity;
                    MeasurePointStatus status;
                    double? inputRaw;
                    double? inputCroOrientation;
                    double? inputTemperature;
                    
                    var found = _SimPointCloud.Measure(
                        separatedAngles.Item1,
                        separatedAngles.Item2,
                        separatedAngles.Item3,
                        out inputRange, out inputIntensity,
                        out status, out inputRaw, out inputCroOrientation, out inputTemperature);

                    lock (this)
                    {
                        // A hit takes every field from that cloud and stops the walk. If no cloud
                        // responds, range reads 0, intensity -1 and status comes from the last
                        // cloud asked.
                        if (found)
                        {
                            _Range = inputRange;
                            _Intensity = inputIntensity;
                            _Status = status;
                            _InclLenOriAtAz0 = inputRaw;
                            _InclCroOriAtAz0 = inputCroOrientation;
                            _Temperature = inputTemperature;

                            break;
                        }

                        _Status = status;

                        // The tilt pair is only taken whole: both cached values must still be
                        // empty and this cloud must supply both. It therefore comes from the
                        // highest cloud that reports a complete pair.
                        if (!_InclLenOriAtAz0.HasValue && inputRaw.HasValue && !_InclCroOriAtAz0.HasValue && inputCroOrientation.HasValue)
                        {
                            _InclLenOriAtAz0 = inputRaw;
                            _InclCroOriAtAz0 = inputCroOrientation;
                        }
                        // Temperature falls back on its own, from the highest cloud that reports
                        // one, whatever that cloud did for tilt.
                        if (!_Temperature.HasValue && inputTemperature.HasValue)
                        {
                            _Temperature = inputTemperature;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the slope column once for all instances. Each row holds an intensity, its display
        /// value, and the slope to the next row.
        /// </summary>
        static SimulatedPointCloudCollection()
        {
            _blendSlopes = new[,]
                 {
                     {0.0f, 0.0f, 0.0f},
                     {0.05f, 0.8f, 0.0f},
                     {0.12f, 0.99f, 0.0f},
                     {0.1f, 1.0f, 0.0f}
                 };

            // GetUpperBound(0) is 3, so ii runs from 0 to 2 and each row gets the slope to the row
            // after it. The last row keeps 0. For example, row 0's slope is (0.8 - 0) / (0.05 - 0)
            // = 16.
            for (int ii = 0, iiMax = _blendSlopes.GetUpperBound(0); ii < iiMax; ii++)
            {
                float slope = (_blendSlopes[ii + 1, 1] - _blendSlopes[ii, 1]) / (_blendSlopes[ii + 1, 0] - _blendSlopes[ii, 0]);
                _blendSlopes[ii, 2] = slope;
            }
        }

        /// <summary>
        /// Convert a value of the brighter display scale back to the linear intensity scale
        /// </summary>
        /// <param name="testValue">The value in the display scale</param>
        /// <returns></returns>
        internal float InterpolateIntensity(float testValue)
        {
            // find upper bound value
            for (int jj = 0, jjMax = _blendSlopes.GetUpperBound(0); jj < jjMax; jj++)
            {
                // Finds the first of rows 0 to 2 whose display value exceeds testValue and inverts
                // the segment that starts one row earlier. For example, 0.4 is first exceeded by
                // row 1's 0.8, so row 0 gives (0.4 - 0) / 16 + 0 = 0.025. A value not exceeded by
                // rows 0 to 2 leaves the loop and is returned unchanged.
                if (_blendSlopes[jj, 1] > testValue)
                {
                    var baseIntensity = _blendSlopes[jj - 1, 0];
                    var baseValue = _blendSlopes[jj - 1, 1];
                    var slope = _blendSlopes[jj - 1, 2];

                    // solve for new angle value -- y1 = y0 + (x1-x0) * slope
                    testValue = ((testValue - baseValue) / slope) + baseIntensity;

                    break;
                }
            }

            return testValue;
        }
        #region Take SnapShot
        /// <summary>
        /// Renders a 24-bit image of xResolution by yResolution pixels into bitmap, starting at
        /// bitmapOffset, with the detector centred on the given direction. As a side effect,
        /// _SimPointCloud and Status are left on what the last pixel's ray used, while the cached
        /// range, intensity, tilt and temperature stay as they were.
        /// </summary>
        public void TakeABitmapSnapShot(int xResolution, int yResolution, double azOriCenter, double elOriCenter, double rotationAngle, double focalLength,
                            double pixelSize, byte[] bitmap, long bitmapOffset)
        {
            // Graphics card bitmaps have to be padded out to 4 bytes
            var iBytesPerPixel = xResolution * 3;
            // Rounds the row stride up to a multiple of 4. For example, a 5-pixel row is 15 bytes,
            // 15 % 4 = 3, so the stride becomes 16. The buffer must hold bitmapOffset +
            // yResolution × stride bytes.
            var padding = iBytesPerPixel % 4;
            if (padding != 0)
            {
                iBytesPerPixel += (4 - (iBytesPerPixel % 4));
            }

            // compute angles in two faces
            var separatedAngles = AngleFunctions.SeparateFaceFromDirection(azOriCenter,elOriCenter);

            // Integer division sets the centre pixel. A width of 640 gives 320, so columns step
            // from -320 to 319; a width of 5 gives 2, so columns step from -2 to 2.
            var xCenter = xResolution / 2;
            var yCenter = yResolution / 2;
            #region compute basis vector for orientation
            var leftVect = new double[3, 1];
            // The first two separated angles, with 1.0 as the third entry, are turned into the
            // Cartesian line of sight EN2ND.
            leftVect[0, 0] = separatedAngles.Item1;
            leftVect[1, 0] = separatedAngles.Item2;
            leftVect[2, 0] = 1.0;

            var EN2ND = AngleFunctions.Polar2Cartesian(leftVect);
            // EN1ST is EN2ND turned by -π/2 about the Z axis, and N3RD is the cross product of the
            // two. These supply the detector's x and y directions.
            var EN1ST = MatrixFunctions.Multiply(Geometry.RotationMatrixAroundZ(-System.Math.PI / 2), EN2ND);
            var N3RD = MatrixFunctions.CrossProduct(EN2ND, EN1ST);
            // Since the detector is an overhead plane,  unit change in x,y detector plane 
            // to x,y,z is in the N1sT and N3RD direction respectively
            var BaseVx = MatrixFunctions.Multiply(pixelSize, EN1ST);
            var BaseVy = MatrixFunctions.Multiply(pixelSize, N3RD);

            //  then apply a rotation of the detector order around the center line of sight(rotationAngle)
            var rotAround = Geometry.RotationMatrix(EN2ND, rotationAngle);
            // Rolls both pixel steps about the line of sight by rotationAngle, which turns the
            // whole image around its centre.
            BaseVx = MatrixFunctions.Multiply(rotAround, BaseVx);
            BaseVy = MatrixFunctions.Multiply(rotAround, BaseVy);
            #endregion

            #region translate xy plane of detector into x,y,z plane coords by adding pixelIndx * UnitVectorX + pixelIndY * UnitVectorY

            for (var sx = 0; sx < xResolution; sx++)
            {
                for (var sy = 0; sy < yResolution; sy++)
                {
                    // Each pixel's point is its x and y offsets plus focalLength along the line of
                    // sight. Only the direction of this point is kept, so scaling pixelSize and
                    // focalLength together leaves the image unchanged.
                    var xoffset = MatrixFunctions.Multiply(sx - xCenter,BaseVx);    // X in x,y coords
                    var yoffset = MatrixFunctions.Multiply(sy - yCenter, BaseVy);   // Y in x,y coords
                    var zoffset = MatrixFunctions.Multiply(focalLength, EN2ND);
                    var lensResponsePoint = MatrixFunctions.Add(MatrixFunctions.Add(xoffset, yoffset), zoffset);    // x,y,z point in the lens response
                    var polar = AngleFunctions.Cartesian2Polar(lensResponsePoint, 1);
                    var az2 = polar[0, 0];
                    var el2 = polar[1, 0];
        #endregion

                    // find match in point cloud collection
                    // a flag to indicates if active range is determined
                    var rangeSet = false;
                    float range;
                    float intensity = -1.0f;
                    double? inputRaw;
                    double? inputCroOrientation;
                    double? inputTemperature;

                    // Uses the same cloud selection as the measurement update, but with 1 as the
                    // third argument, and the tilt and temperature outputs are discarded. Status
                    // is written straight into the _Status field.
                    if (!BlendSimulatedPointClouds)
                    {
                        _SimPointCloud = _simulatedPointClouds.First();
                        rangeSet = _SimPointCloud.Measure(az2, el2, 1, out range, out intensity, out _Status,
                                                          out inputRaw, out inputCroOrientation, out inputTemperature);
                    }
                    else
                    {
                        // Walks from the top and stops at the first hit. If every cloud misses,
                        // rangeSet stays false from the last call.
                        foreach (var simPointCloud in _simulatedPointClouds)
                        {
                            _SimPointCloud = simPointCloud;

                            rangeSet = _SimPointCloud.Measure(az2, el2, 1, out range, out intensity, out _Status,
                                                              out inputRaw, out inputCroOrientation, out inputTemperature);

                            if (rangeSet)
                            {
                                break;
                            }
                        }
                    }

                    byte redComponent;
                    byte greenComponent;
                    byte blueComponent;
                    // Misses and hits with intensity of 0 or less are painted green. Requiring
                    // intensity above 0 also means row 0 can never match below, so jj - 1 is never
                    // negative.
                    if (rangeSet && intensity > 0.0f)
                    {
                        // map the linear intensity onto the brighter display scale
                        for (int jj = 0, jjMax = _blendSlopes.GetUpperBound(0); jj < jjMax; jj++)
                        {
                            // Forward version of InterpolateIntensity. For example, 0.03 is first
                            // exceeded by row 1's 0.05, so row 0 gives 0 + 0.03 × 16 = 0.48.
                            // Intensities of 0.12 and above match no row and pass through
                            // unchanged.
                            if (_blendSlopes[jj, 0] > intensity)
                            {
                                var baseIntensity = _blendSlopes[jj - 1, 0];
                                var baseValue = _blendSlopes[jj - 1, 1];
                                var slope = _blendSlopes[jj - 1, 2];

                                intensity = baseValue + (intensity - baseIntensity) * slope;

                                break;
                            }
                        }

                        // For example, 0.48 × 255 = 122.4, which is truncated to index 122 in the
                        // three colour tables.
                        var colorIndex = (byte)(intensity * 255.0f);

                        redComponent = ImageUtils.IntensityMapRed[colorIndex];
                        greenComponent = ImageUtils.IntensityMapGreen[colorIndex];
                        blueComponent = ImageUtils.IntensityMapBlue[colorIndex];
                    }
                    else
                    {
                        // make target unknown region bright green
                        redComponent = 0;
                        greenComponent = 255;
                        blueComponent = 0;
                    }

                    // Row sy starts at the padded stride and column sx is 3 bytes wide, written in
                    // red, green, blue order. For example, pixel (2, 1) in a 5-wide image lands at
                    // bitmapOffset + 16 + 6.
                    var pixelIndex = bitmapOffset + (sy * iBytesPerPixel) + (sx * 3);
                    bitmap[pixelIndex] = redComponent;
                    bitmap[pixelIndex + 1] = greenComponent;
                    bitmap[pixelIndex + 2] = blueComponent;
                }
            }

        }
        #endregion

        #region Take SnapShot Bayer version

        /// <summary>
        /// Renders one byte per pixel with no row padding and no offset, writing from index 0, so
        /// bitmap needs xResolution × yResolution bytes. It uses the same detector geometry and
        /// leaves the same side effects on _SimPointCloud and Status as the bitmap version.
        /// </summary>
        public void TakeABayerSnapShot(int xResolution, int yResolution, double azOriCenter, double elOriCenter, double rotationAngle, double focalLength,
                            double pixelSize, byte[] bitmap)
        {
            // Bayer version of snapshot
            var iBytesPerPixel = xResolution;

            // compute angles in two faces
            var separatedAngles = AngleFunctions.SeparateFaceFromDirection(azOriCenter, elOriCenter);

            var xCenter = xResolution / 2;
            var yCenter = yResolution / 2;
            #region compute basis vector for orientation
            var leftVect = new double[3, 1];
            leftVect[0, 0] = separatedAngles.Item1;
            leftVect[1, 0] = separatedAngles.Item2;
            leftVect[2, 0] = 1.0;

            var EN2ND = AngleFunctions.Polar2Cartesian(leftVect);
            var EN1ST = MatrixFunctions.Multiply(Geometry.RotationMatrixAroundZ(-System.Math.PI / 2), EN2ND);
            var N3RD = MatrixFunctions.CrossProduct(EN2ND, EN1ST);
            // Since the detector is an overhead plane,  unit change in x,y detector plane 
            // to x,y,z is in the N1sT and N3RD direction respectively
            var BaseVx = MatrixFunctions.Multiply(pixelSize, EN1ST);
            var BaseVy = MatrixFunctions.Multiply(pixelSize, N3RD);

            //  then apply a rotation of the detector order around the center line of sight(rotationAngle)
            var rotAround = Geometry.RotationMatrix(EN2ND, rotationAngle);
            BaseVx = MatrixFunctions.Multiply(rotAround, BaseVx);
            BaseVy = MatrixFunctions.Multiply(rotAround, BaseVy);
            #endregion

            #region translate xy plane of detector into x,y,z plane coords by adding pixelIndx * UnitVectorX + pixelIndY * UnitVectorY

            for (var sx = 0; sx < xResolution; sx++)
            {
                for (var sy = 0; sy < yResolution; sy++)
                {
                    var xoffset = MatrixFunctions.Multiply(sx - xCenter, BaseVx);    // X in x,y coords
                    var yoffset = MatrixFunctions.Multiply(sy - yCenter, BaseVy);   // Y in x,y coords
                    var zoffset = MatrixFunctions.Multiply(focalLength, EN2ND);
                    var lensResponsePoint = MatrixFunctions.Add(MatrixFunctions.Add(xoffset, yoffset), zoffset);    // x,y,z point in the lens response
                    var polar = AngleFunctions.Cartesian2Polar(lensResponsePoint, 1);
                    var az2 = polar[0, 0];
                    var el2 = polar[1, 0];
                    #endregion

                    // find match in point cloud collection
                    // a flag to indicates if active range is determined
                    var rangeSet = false;
                    float range;
                    float intensity = -1.0f;
                    double? inputRaw;
                    double? inputCroOrientation;
                    double? inputTemperature;

                    if (!BlendSimulatedPointClouds)
                    {
                        _SimPointCloud = _simulatedPointClouds.First();
                        rangeSet = _SimPointCloud.Measure(az2, el2, 1, out range, out intensity, out _Status,
                                                          out inputRaw, out inputCroOrientation, out inputTemperature);
                    }
                    else
                    {
                        foreach (var simPointCloud in _simulatedPointClouds)
                        {
                            _SimPointCloud = simPointCloud;
                            rangeSet = _SimPointCloud.Measure(az2, el2, 1, out range, out intensity, out _Status,
                                                              out inputRaw, out inputCroOrientation, out inputTemperature);

                            if (rangeSet)
                            {
                                break;
                            }
                        }
                    }

                    byte redPixel;
                    // Misses and non-positive intensities are written as 0.
                    if (rangeSet && intensity > 0.0f)
                    {
                        // map the linear intensity onto the brighter display scale
                        for (int jj = 0, jjMax = _blendSlopes.GetUpperBound(0); jj < jjMax; jj++)
                        {
                            if (_blendSlopes[jj, 0] > intensity)
                            {
                                var baseIntensity = _blendSlopes[jj - 1, 0];
                                var baseValue = _blendSlopes[jj - 1, 1];
                                var slope = _blendSlopes[jj - 1, 2];

                                intensity = baseValue + (intensity - baseIntensity) * slope;

                                break;
                            }
                        }

                        // The display value is scaled by 5 × 255 = 1275. For example, intensity
                        // 0.01 maps to 0.16 in the table, and 0.16 × 1275 = 204.
                        redPixel = (byte)(intensity * 5.0f * 255.0f);
                    }
                    else
                    {
                        redPixel = 0;
                    }

                    // fill in the Bayer raw image
                    var bufferIndex = (sy * iBytesPerPixel) +  sx;
                    // Row-major index with stride xResolution, so pixel (2, 1) in a 5-wide image
                    // is byte 7.
                    bitmap[bufferIndex] = redPixel;
                }
            }
        }


        #endregion

        /// <summary>
        /// Update the direction that is being evaluated for a new reflectance call
        /// </summary>
        /// <param name="azOri"></param>
        /// <param name="elOri"></param>
        public void SetLaserDirection(double azOri, double elOri)
        {
            // Stored as passed in; conversion to signed radians happens only inside the update, so
            // the getters return the caller's values.
            _LaserAzimuthOri = azOri;
            _LaserElevationOri = elOri;

            // The remeasurement runs synchronously, so the getters reflect the new direction as
            // soon as this returns.
            UpdatePointCloudMeasurements();
        }


        /// <summary>
        /// Last horizontal direction that was determined through range reflectance call
        /// </summary>
        public double LaserAzimuthOri
        {
            get
            {
                return _LaserAzimuthOri;
            }
        }

        /// <summary>
        /// Last vertical direction that was determined through range reflectance call
        /// </summary>
        public double LaserElevationOri
        {
            get
            {
                return _LaserElevationOri;
            }
        }


        /// <summary>
        /// Range to the last object hit from the range reflectance call
        /// </summary>
        public double Range
        {
            get
            {
                lock (this)
                {
                    // The stored float is widened to double. A miss reads 0 here.
                    return _Range;
                }
            }
        }


        /// <summary>
        /// Intensity of the last object hit from the range reflectance call
        /// </summary>
        public double Intensity
        {
            get
            {
                lock (this)
                {
                    // A miss reads -1 here.
                    return _Intensity;
                }
            }
        }


        /// <summary>
        /// Status of the last object hit from the range reflectance call
        /// </summary>
        public MeasurePointStatus Status
        {
            get
            {
                lock (this)
                {
                    return _Status;
                }
            }
        }

        /// <summary>
        /// Inclination length orientation at azimuth 0 of the last call
        /// </summary>
        public double InclLenOriAtAz0
        {
            get
            {
                lock (this)
                {
                    // Reads 0.0 when no cloud supplied tilt, so TiltValid is needed to tell a
                    // missing tilt from a level one.
                    return (_InclLenOriAtAz0 != null) ? (double)_InclLenOriAtAz0.Value : 0.0;
                }
            }
        }


        /// <summary>
        /// Inclination cross orientation at azimuth 0 of the last call
        /// </summary>
        public double InclCroOriAtAz0
        {
            get
            {
                lock (this)
                {
                    return (_InclCroOriAtAz0 != null) ? (double)_InclCroOriAtAz0.Value : 0.0;
                }
            }
        }


        /// <summary>
        /// Indicates if the simulated point cloud has a tilt value
        /// </summary>
        public bool TiltValid
        {
            get
            {
                lock (this)
                {
                    // True only when both tilt components were supplied, which the blend walk
                    // takes as a pair.
                    return _InclCroOriAtAz0 != null && _InclLenOriAtAz0 != null;
                }
            }
        }


        /// <summary>
        /// Current temperature for the device
        /// </summary>
        public double Temperature
        {
            get
            {
                lock (this)
                {
                    if (_Temperature == null)
                    {
                        // Used when no cloud reported a temperature in the last update.
                        return 21.0;
                    }
                    return (double)_Temperature.Value;
                }
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Stops the finalizer from running once Dispose has been called explicitly.
            GC.SuppressFinalize(this);

            if (_simulatedPointClouds != null)
            {
                // Disposes every cloud still on the stack, the dummy included, from top to bottom.
                foreach (var spc in _simulatedPointClouds)
                {
                    spc.Dispose();                    
                }
            }
        }

        // Use C# destructor syntax for finalization code.
        ~SimulatedPointCloudCollection()
        {
            // Finalization routes through the same cleanup as an explicit Dispose.
            Dispose();
        }

        #endregion

        #region Backing variables

        /// <summary>
        /// Point cloud used to determine range returns
        /// </summary>
        private ISimulatedPointCloud _SimPointCloud;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private float _Range;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private float _Intensity;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private MeasurePointStatus _Status;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private double? _InclLenOriAtAz0;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private double? _InclCroOriAtAz0;

        /// <summary>
        /// Measurement from the range reflectance call
        /// </summary>
        private double? _Temperature;

        /// <summary>
        /// Last horizontal direction that was determined through range reflectance call
        /// </summary>
        private double _LaserAzimuthOri;

        /// <summary>
        /// Last vertical direction that was determined through range reflectance call
        /// </summary>
        private double _LaserElevationOri;

        /// <summary>
        /// Piecewise linear mapping between intensity and display value: intensity, display value, slope to the next row
        /// </summary>
        private static float[,] _blendSlopes;

        #endregion
    }
}

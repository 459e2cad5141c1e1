namespace Alrinor.Scanning.Algorithm.TargetFitModule
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Measurement;
    using Alrinor.Scanning.P20;

    /// <summary>
    /// Wraps a TargetFit dll.  
    /// </summary>
    public class TargetFitModule : ITargetFitModule
    {
        /// <summary>
        /// FIT_PARAM_ERR - Range: 0x11251 (70201)
        /// </summary>
        public const int FIT_PARAM_ERR = 70201;

        /// <summary>
        /// FIT_THRESHOLD_ERR - Range: 0x11252 (70202)
        /// </summary>
        public const int FIT_THRESHOLD_ERR = 70202;

        /// <summary>
        /// FIT_MIN_POINTS_ERR - Range: 0x11253 (70203)
        /// </summary>
        public const int FIT_MIN_POINTS_ERR = 70203;

        /// <summary>
        /// FIT_FOPEN_ERR - Range: 0x11254 (70204)
        /// </summary>
        public const int FIT_FOPEN_ERR = 70204;

        /// <summary>
        /// FIT_HIST_ERR - Range: 0x11255 (70205)
        /// </summary>
        public const int FIT_HIST_ERR = 70205;

        /// <summary>
        /// FIT_SPLIT_ERR - Range: 0x11256 (70206)
        /// </summary>
        public const int FIT_SPLIT_ERR = 70206;

        /// <summary>
        /// FIT_LOW_CONFIDENCE_ERR - Range: 0x11258 (70208)
        /// </summary>
        public const int FIT_LOW_CONFIDENCE_ERR = 70208;

        /// <summary>
        /// FIT_FREAD_ERR - Range: 0x11259 (70209)
        /// </summary>
        public const int FIT_FREAD_ERR = 70209;

        /// <summary>
        /// FIT_MAX_SEG_ERR - Range: 0x1125B (70211)
        /// </summary>
        public const int FIT_MAX_SEG_ERR = 70211;

        /// <summary>
        /// FIT_MALLOC_ERR - (70251)
        /// </summary>
        public const int FIT_MALLOC_ERR = 70251;

        /// <summary>
        /// FIT_INIT_ERR - (70252)
        /// </summary>
        public const int FIT_INIT_ERR = 70252;
        
        /// <summary>
        /// Debug Manager
        /// </summary>
        private DebugManager debugManager;

        /// <summary>
        /// Source to write traces
        /// </summary>
        private static TraceSource traceSource = new TraceSource("TGTFITMODULE");
        private static int maxCountToSave = 2;
        private static int fitCount = 0;
        private static int distanceScan = 0;
        private static readonly List<byte[]> distanceScanPoint = new List<byte[]>();
        private static readonly List<byte[]> scanPoint = new List<byte[]>();
        private static readonly List<TargetType> targetTypeFit = new List<TargetType>();
        private static readonly List<TargetType> targetTypeDist = new List<TargetType>();
        private static readonly List<SensorVector> guessCenterDist = new List<SensorVector>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TargetFitModule" /> class.
        /// </summary>
        /// <param name="debugManager">Debug Manager</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetFitModule(DebugManager debugManager)
        {
            this.debugManager = debugManager;
        }

        /// <summary>
        /// Target types known by the fit module dll.
        /// </summary>
        private enum FitModuleTargetType
        {
            IIST_TYPE_SPHERE = 1,
            IIST_TYPE_HDS6100 = 2,
            IIST_TYPE_CUSTOM_SPHERE = 16,
            IIST_TYPE_N345PAC = 150,
            IIST_TYPE_CYLINDER = 170,
            IIST_TYPE_HDS6100_6TH_GEN = 181
        }

        /// <summary>
        /// Gets the version of the fit module dll.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_GetVersion", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr FIT_GetVersion(ref int major, ref int minor);

        /// <summary>
        /// Gets the scan parameters for a target.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_GetScanParamsPolar", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FIT_GetScanParamsPolar(FitModuleTargetType fitType, int targetScanType, ref TargetFitParam guess, ref TargetFitParam range, out ScanParams scanParams);

        /// <summary>
        /// Finds the target center with an initial guess.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_FindTargetPolar", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FIT_FindTargetPolar(FitModuleTargetType fitType, int targetScanType, byte[] scan, int numberOfPoints, ref TargetFitParam guess, out TargetCenter centerXyz, float[] center, float[] fitError);

        /// <summary>
        /// Finds the target center without an initial guess.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_FindTargetPolar", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FIT_FindTargetPolar(FitModuleTargetType fitType, int targetScanType, byte[] scan, int numberOfPoints, IntPtr guess, out TargetCenter centerXyz, float[] center, float[] fitError);

        /// <summary>
        /// Sets the diameter of a custom sphere.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_SetCustomSphereDiameter", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FIT_SetCustomSphereDiameter(float diameter);

        /// <summary>
        /// Sets the minimum confidence of a fit.
        /// </summary>
        [DllImport("FitModule.dll", EntryPoint = "FIT_SetMinimumConfidence", CallingConvention = CallingConvention.Cdecl)]
        private static extern int FIT_SetMinimumConfidence(float confidence);

        /// <summary>
        /// Gets the version of the Target Fitter library.
        /// </summary>
        /// <returns>
        /// Returns dll version of Target Fitter library.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tuple<string, int, int> GetFitterVersion()
        {
            try
            {
                int major = -1;
                int minor = -1;

                IntPtr ptrData = FIT_GetVersion(ref major, ref minor);
                string FitModuleBuildNumber = Marshal.PtrToStringAnsi(ptrData);

                return new Tuple<string, int, int>(FitModuleBuildNumber, major, minor);
            }
            catch (DllNotFoundException)
            {
                throw new DllNotFoundException("Could not find FitModule dll");
            }
            catch (Exception)
            {
                throw new Exception("Could not get FitModule version");
            }
        }

        /// <summary>
        /// Map ScanTargetType to Target Fitter's TargetType
        /// </summary>
        /// <param name="fitType">Scan target type</param>
        /// <returns>Target Fitter's target type</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static FitModuleTargetType MapTargetTypeToTargetFitterTargetType(TargetFitType fitType)
        {
            switch (fitType)
            {
                case TargetFitType.Sphere:
                    return FitModuleTargetType.IIST_TYPE_SPHERE;
                case TargetFitType.HDS6100:
                    return FitModuleTargetType.IIST_TYPE_HDS6100;
                case TargetFitType.CustomSphere:
                    return FitModuleTargetType.IIST_TYPE_CUSTOM_SPHERE;
                case TargetFitType.N345Pac:
                    return FitModuleTargetType.IIST_TYPE_N345PAC;
                case TargetFitType.Cylinder:
                    return FitModuleTargetType.IIST_TYPE_CYLINDER;
                case TargetFitType.HDS6100_6th_Gen:
                    return FitModuleTargetType.IIST_TYPE_HDS6100_6TH_GEN;
                default:
                    return FitModuleTargetType.IIST_TYPE_SPHERE;
            }
        }

        /// <summary>
        /// Provides the parameters needed for the specified target with the specified target scan type.
        /// </summary>
        /// <param name="scannerType">Scanner type requesting target fit parameters</param>
        /// <param name="guessCenter">Initial center guess</param>
        /// <param name="targetType">Type of target</param>
        /// <param name="targetScanType">Target scan type</param>
        /// <param name="rangeScanMode">Range scan mode</param>
        /// <param name="qualityType">Quality type</param>
        /// <param name="window">Window for target scan</param>
        /// <param name="numAz">Number of Azimuth</param>
        /// <param name="numEl">Number of Elevation</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetRangeScanParameter(ScannerType scannerType, SensorVector guessCenter, TargetType targetType, TargetScanType targetScanType, RangeScanMode rangeScanMode, ref QualityType qualityType, out SensorWindow window, out int numAz, out int numEl)
        {
            TargetFitModule.traceSource.TraceEvent(TraceEventType.Information, 0, "GetRangeScanParameter");

            if (guessCenter == null)
            {
                throw new ArgumentNullException("guessCenter");
            }

            if (targetType == null)
            {
                throw new ArgumentNullException("targetType");
            }

            // point spacing on the target
            Distance targetDiameter = TargetFitModule.GetTargetAngularResolution(targetType);

            // target horizontal / vertical sensor angle size at estimated center radial distance
            double horAngleSizeInRad = targetScanType == TargetScanType.DistanceMeasurement ? targetType.Diameter * 1.5 : targetType.Diameter * 0.7;

            double radialDistanceInMeters = guessCenter.Distance > 0 ? guessCenter.Distance : 10.0;

            // default Quality Type to be used if parameter QualityType is wildcard
            QualityType defaultQuality = rangeScanMode == RangeScanMode.RangeOnly ? QualityType.ScanQuickManeuverLow : QualityType.ScanFastestRangeFinding;

            if (QualityType.AllWildcards == qualityType)
            {
                // so that QualityType has a value and validator validates this parameter
                qualityType = defaultQuality;
            }
            
            // validator is needed to retrieve valid qualities
            ScanParameterValidator scanParameterValidator = new ScanParameterValidator(scannerType); 
            AngularResolution desiredResolution = new AngularResolution(targetDiameter, Distance.FromMeters(radialDistanceInMeters));
            AngularResolution maximalResolution = desiredResolution;
            double lineDirectionEl = guessCenter.Direction.El;

            scanParameterValidator.GetValidTargetScanParameters(rangeScanMode, lineDirectionEl, ref maximalResolution, ref desiredResolution, ref qualityType, true);            
            
            double windowHeightInRad = horAngleSizeInRad;
            numEl = (int)(windowHeightInRad / (desiredResolution.DistanceStep.Meters));
            double winodwHeightOnSpere = numEl * desiredResolution.AngleStep.Radian;

            // maximum horizontal range in radians.  note azimiths around 90 deg should have the same number of points as el (so divide by cos).
            double maxAzimuthRad = Math.Abs(Math.Cos(lineDirectionEl + (Math.Sign(lineDirectionEl) * (winodwHeightOnSpere / 4))));
            double windowWidthInRad = maxAzimuthRad > 0.000001 ? Math.Min(winodwHeightOnSpere / maxAzimuthRad, 2 * Math.PI) : 2 * Math.PI; //Range determined by the elevation step and azimuth step.
            window = ConvertToEvenWindow(guessCenter, windowWidthInRad, winodwHeightOnSpere);
            double azimuthSize = window.DeltaAz;
            numAz = (int)(azimuthSize / maximalResolution.AngleStep.Radian);

            TargetFitModule.traceSource.TraceEvent(TraceEventType.Information, 0, "Tgt scan parametes -> NoOfLines: {0}, NumEl = {1}, AzResolutionAtObject: {2}, ElResolutionAtObject: {3} WindowWidth: {4}, WindowHeight: {5}", numAz, numEl, maximalResolution.DistanceStep, desiredResolution.DistanceStep, window.DeltaAz, window.DeltaEl);
        }

        /// <summary>
        /// Converts the window to an even sides value.
        /// This is needed because the window is defined from the center of the window.
        /// </summary>
        /// <param name="center">Guess center of the target.</param>
        /// <param name="width">Scan window width in radians.</param>
        /// <param name="height">Scan window height in radians.</param>
        /// <returns>
        /// A sensor window. 
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static SensorWindow ConvertToEvenWindow(SensorVector center, double width, double height)
        {
            if ((center.Direction.El + (height / 2)) >= (Math.PI / 2)) // Window exceeding top el limit
            {
                double bottomrange = center.Direction.El - (height / 2);
                height = (Math.PI / 2) - bottomrange;
                double new_center_el = (Math.PI / 2 + bottomrange) / 2;
                center = new SensorVector(new SensorDirection(center.Direction.Az, new_center_el), center.Distance);
                width = 2 * Math.PI; // Always 360 az movement for this scenario

                return new SensorWindow(center.Direction, width, height);
            }
            else if (width >= Math.PI)
            {
                width = 2 * Math.PI; // Max az movement is set to 360 when the window is bigger than 180 or equals
            }

            return new SensorWindow(center.Direction, width, height);
        }

        /// <summary>
        /// Get target type angular resolution.
        /// </summary>
        /// <param name="targetType">Target type</param>
        /// <returns>Angular resolution</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Distance GetTargetAngularResolution(TargetType targetType)
        {
            switch (targetType.FitType)
            {
                case TargetFitType.Cylinder:
                    return Distance.FromMilliMeters(1.5);
                default:
                    return Distance.FromMilliMeters(2.0);
            }
        }

        /// <summary>
        /// Saves the byte arrays or the object list to the location path.
        /// </summary>
        /// <param name="objectToSave">Object or array to check</param>
        /// <param name="Location">Location were the object is to be saved</param>
        /// <param name="serializer">serializes the parameter object to byte[]</param>
        /// <param name="fileName">file name with which the file to be saved</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveToLocation(object objectToSave, string Location, DataContractSerializer serializer, string fileName)
        {
            MemoryStream memstream = new MemoryStream();
            serializer.WriteObject(memstream, objectToSave);
            File.WriteAllBytes(Path.Combine(Location, fileName), memstream.ToArray());
        }

        /// <summary>
        /// Find Center of Target
        /// </summary>
        /// <param name="scan">Scan data array</param>
        /// <param name="binaryType">Scan data format</param>
        /// <param name="targetType">Type of target</param>
        /// <param name="targetScanType">Target scan type</param>
        /// <param name="guessCenter">Initial center guess</param>
        /// <param name="error">Error value</param>
        /// <param name="confidence">Confidence value</param>
        /// <returns>Target fit data.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetFit FindTargetCenter(byte[] scan, BinaryType binaryType, TargetType targetType, TargetScanType targetScanType, SensorVector guessCenter, out double error, out double confidence)
        {
            if (binaryType != BinaryType.IntensityDistancePolar)
            {
                throw new NotSupportedException(string.Format("Target Fitter does not support binary type {0}", binaryType));
            }

            if (null == scan)
            {
                throw new ArgumentNullException("scan", "No Scan defined for target fitting");
            }

            if ((scan.Length % 20) != 0)
            {
                throw new ArgumentException("Invalid Scan Size for target fitting");
            }

            if (null == targetType)
            {
                throw new ArgumentNullException("targetType", "Invalid target type for target fitting");
            }

            float[] center = new float[5];
            float[] fitError = new float[2];
            TargetCenter center_xyz_as_ptr;
            FitModuleTargetType fitType = TargetFitModule.MapTargetTypeToTargetFitterTargetType(targetType.FitType);
            int hxError;

            if (fitType == FitModuleTargetType.IIST_TYPE_CUSTOM_SPHERE)
            {
                hxError = FIT_SetCustomSphereDiameter((float)targetType.Diameter);
                TargetFitModule.ThrowIfError(hxError);
            }

            int targetScanTypeAsInt = targetScanType == TargetScanType.ClosedTarget ? 0 : 1;
            int numberOfScanPointsInScan = scan.Length / 20;
            string propertyValue = debugManager.GetProperty(DebugManager.DebugProperties.TargetFitCapture);

            if (propertyValue == null)
            {
                propertyValue = false.ToString();
            }

            bool isDebugEnabled = bool.Parse(propertyValue);

            if (null == guessCenter)
            {
                if (isDebugEnabled)
                {
                    if (fitCount < (maxCountToSave - 1))
                    {
                        fitCount++;
                        scanPoint.Add(scan);
                        targetTypeFit.Add(targetType);
                    }
                    else
                    {
                        scanPoint.Add(scan);                     
                        targetTypeFit.Add(targetType);                      
                        string path = Path.GetFullPath(".\\CamOriData\\");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        
                        this.SaveToLocation(scanPoint, path, new DataContractSerializer(typeof(List<byte[]>), new[] { typeof(Stream), typeof(byte[]), typeof(List<byte[]>) }), "fitScan.xml");
                        this.SaveToLocation(targetTypeFit, path, new DataContractSerializer(typeof(List<TargetType>), new[] { typeof(Stream), typeof(TargetType), typeof(List<TargetType>) }), "targetTypeFit.xml");

                        scanPoint.Clear();    // don't keep a list of all  scans
                        targetTypeFit.Clear();
                        fitCount = 0;
                    }
                }
                
                hxError = FIT_FindTargetPolar(fitType, targetScanTypeAsInt, scan, numberOfScanPointsInScan, IntPtr.Zero, out center_xyz_as_ptr, center, fitError);
            }
            else
            {
                if (isDebugEnabled)
                {
                    if (distanceScan < (maxCountToSave - 1))
                    {
                        distanceScanPoint.Add(scan);          
                        targetTypeDist.Add(targetType);
                        guessCenterDist.Add(guessCenter);
                        distanceScan++;
                    }
                    else
                    {
                        distanceScanPoint.Add(scan);
                        targetTypeDist.Add(targetType);
                        guessCenterDist.Add(guessCenter);                       
                        distanceScan = 0;
                        string path = Path.GetFullPath(".\\CamOriData\\");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        this.SaveToLocation(distanceScanPoint, path, new DataContractSerializer(typeof(List<byte[]>), new[] { typeof(Stream), typeof(byte[]), typeof(List<byte[]>) }), "distanceScan.xml");
                        this.SaveToLocation(targetTypeDist, path, new DataContractSerializer(typeof(List<TargetType>), new[] { typeof(Stream), typeof(TargetType), typeof(List<TargetType>) }), "targetTypeDist.xml");
                        this.SaveToLocation(guessCenterDist, path, new DataContractSerializer(typeof(List<SensorVector>), new[] { typeof(SensorVector), typeof(List<SensorVector>) }), "guessCenterDist.xml");
                        
                        distanceScanPoint.Clear();    // don't keep a list of all  scans
                        targetTypeDist.Clear();
                        guessCenterDist.Clear();
                    }
                }

                TargetFitParam targetFitParam = new TargetFitParam { az0 = (float)guessCenter.Direction.Az, el0 = (float)guessCenter.Direction.El, radial_distance0 = (float)guessCenter.Distance };
                hxError = FIT_FindTargetPolar(fitType, targetScanTypeAsInt, scan, numberOfScanPointsInScan, ref targetFitParam, out center_xyz_as_ptr, center, fitError);
            }

            // Target fit center in scanner coordinates            
            SensorVector targetFitCenterXYZ = SensorVector.FromXYZ(center_xyz_as_ptr.x, center_xyz_as_ptr.y, center_xyz_as_ptr.z);

            // Target fit center in polar coordinates            
            SensorVector targetCenter = SensorVector.FromXYZ(center[0], center[1], center[2]);

            Distance radialDistance = Distance.FromMeters(center[3]);
            Angle azimuth = Angle.FromRadian(center[4]);

            error = fitError[0];
            confidence = fitError[1];
            if (targetScanType == TargetScanType.DistanceMeasurement && confidence < 0.75)
            {
                return null;
            }

            if (hxError != 0)
            {
                return null;
            }

            return new TargetFit(targetFitCenterXYZ, targetCenter, radialDistance, azimuth);
        }

        /// <summary>
        /// Find Center of Target
        /// </summary>
        /// <param name="scan">Scan data array</param>
        /// <param name="binaryType">Scan data format</param>
        /// <param name="targetType">Type of target</param>
        /// <param name="targetScanType">Target scan type</param>
        /// <param name="guessCenter">Initial center guess</param>
        /// <param name="error">Error value</param>
        /// <param name="confidence">Confidence value</param>
        /// <returns>Target fit data.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetFit FindTargetCenterWithoutCheck(byte[] scan, BinaryType binaryType, TargetType targetType, TargetScanType targetScanType, SensorVector guessCenter, out double error, out double confidence)
        {
            if (binaryType != BinaryType.IntensityDistancePolar)
            {
                throw new NotSupportedException(string.Format("Target Fitter does not support binary type {0}", binaryType));
            }

            if (null == scan)
            {
                throw new ArgumentNullException("scan", "No Scan defined for target fitting");
            }

            if ((scan.Length % 20) != 0)
            {
                throw new ArgumentException("Invalid Scan Size for target fitting");
            }

            if (null == targetType)
            {
                throw new ArgumentNullException("targetType", "Invalid target type for target fitting");
            }

            float[] center = new float[5];
            float[] fitError = new float[2];
            TargetCenter center_xyz_as_ptr;
            FitModuleTargetType fitType = TargetFitModule.MapTargetTypeToTargetFitterTargetType(targetType.FitType);
            int hxError;

            if (fitType == FitModuleTargetType.IIST_TYPE_CUSTOM_SPHERE)
            {
                hxError = FIT_SetCustomSphereDiameter((float)targetType.Diameter);
                TargetFitModule.ThrowIfError(hxError);
            }

            int targetScanTypeAsInt = targetScanType == TargetScanType.ClosedTarget ? 0 : 1;
            int numberOfScanPointsInScan = scan.Length / 20;
            string propertyValue = debugManager.GetProperty(DebugManager.DebugProperties.TargetFitCapture);

            if (propertyValue == null)
            {
                propertyValue = false.ToString();
            }

            bool isDebugEnabled = bool.Parse(propertyValue);

            if (null == guessCenter)
            {
                if (isDebugEnabled)
                {
                    if (fitCount < (maxCountToSave - 1))
                    {
                        fitCount++;
                        scanPoint.Add(scan);
                        targetTypeFit.Add(targetType);
                    }
                    else
                    {
                        scanPoint.Add(scan); 
                        targetTypeFit.Add(targetType);

                        string path = Path.GetFullPath(".\\CamOriData\\");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }
                        
                        this.SaveToLocation(scanPoint, path, new DataContractSerializer(typeof(List<byte[]>), new[] { typeof(Stream), typeof(byte[]), typeof(List<byte[]>) }), "fitScan.xml");
                        this.SaveToLocation(targetTypeFit, path, new DataContractSerializer(typeof(List<TargetType>), new[] { typeof(Stream), typeof(TargetType), typeof(List<TargetType>) }), "targetTypeFit.xml");
                        
                        scanPoint.Clear();    // don't keep a list of all  scans
                        targetTypeFit.Clear();
                        fitCount = 0;
                    }
                }

                hxError = FIT_FindTargetPolar(fitType, targetScanTypeAsInt, scan, numberOfScanPointsInScan, IntPtr.Zero, out center_xyz_as_ptr, center, fitError);
            }
            else
            {
                if (isDebugEnabled)
                {
                    if (distanceScan < (maxCountToSave - 1))
                    {
                        distanceScanPoint.Add(scan); 
                        targetTypeDist.Add(targetType);
                        guessCenterDist.Add(guessCenter);
                        distanceScan++;
                    }
                    else
                    {
                        distanceScanPoint.Add(scan);
                        targetTypeDist.Add(targetType);
                        guessCenterDist.Add(guessCenter);
                        distanceScan = 0;
                       
                        string path = Path.GetFullPath(".\\CamOriData\\");
                        if (!Directory.Exists(path))
                        {
                            Directory.CreateDirectory(path);
                        }

                        this.SaveToLocation(distanceScanPoint, path, new DataContractSerializer(typeof(List<byte[]>), new[] { typeof(Stream), typeof(byte[]), typeof(List<byte[]>) }), "distanceScan.xml");
                        this.SaveToLocation(targetTypeDist, path, new DataContractSerializer(typeof(List<TargetType>), new[] { typeof(Stream), typeof(TargetType), typeof(List<TargetType>) }), "targetTypeDist.xml");
                        this.SaveToLocation(guessCenterDist, path, new DataContractSerializer(typeof(List<SensorVector>), new[] { typeof(SensorVector), typeof(List<SensorVector>) }), "guessCenterDist.xml");
                        
                        distanceScanPoint.Clear();    // don't keep a list of all  scans
                        targetTypeDist.Clear();
                        guessCenterDist.Clear();
                    }
                }

                TargetFitParam targetFitParam = new TargetFitParam { az0 = (float)guessCenter.Direction.Az, el0 = (float)guessCenter.Direction.El, radial_distance0 = (float)guessCenter.Distance };
                hxError = FIT_FindTargetPolar(fitType, targetScanTypeAsInt, scan, numberOfScanPointsInScan, ref targetFitParam, out center_xyz_as_ptr, center, fitError);
            }

            // Target fit center in scanner coordinates            
            SensorVector targetFitCenterXYZ = SensorVector.FromXYZ(center_xyz_as_ptr.x, center_xyz_as_ptr.y, center_xyz_as_ptr.z);

            // Target fit center in polar coordinates            
            SensorVector targetCenter = SensorVector.FromXYZ(center[0], center[1], center[2]);

            Distance radialDistance = Distance.FromMeters(center[3]);
            Angle azimuth = Angle.FromRadian(center[4]);

            error = fitError[0];
            confidence = fitError[1];

            if (hxError != 0)
            {
                return null;
            }

            return new TargetFit(targetFitCenterXYZ, targetCenter, radialDistance, azimuth);
        }

        /// <summary>
        /// Throw if error from Fit Module
        /// </summary>
        /// <param name="hxError">The error</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ThrowIfError(int hxError)
        {
            if (hxError == 0)
            {
                return;
            }

            throw new TargetFitModuleException(hxError, HXError.GetText(hxError));
        }

        /// <summary>
        /// Fitted target center in scanner coordinates.
        /// </summary>
        private struct TargetCenter
        {
            public float x;
            public float y;
            public float z;
        }

        /// <summary>
        /// Scan parameters returned by the fit module.
        /// </summary>
        private struct ScanParams
        {
            public int num_az;
            public int num_el;
            public int quality;
            public float delta_az;
            public float delta_el;
        }

        /// <summary>
        /// Initial guess for the target fit.
        /// </summary>
        private struct TargetFitParam
        {
            public float az0;
            public float el0;
            public float radial_distance0;
        }
    }
}

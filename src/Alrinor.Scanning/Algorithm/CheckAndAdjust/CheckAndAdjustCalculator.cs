/*
 * Estimates kinematic correction parameters from pairs of face-1 and face-2 target readings taken
 * from one or two stations. AddTarget turns each kinematically corrected center back into raw
 * values through the working module and files them by station id, target name and face.
 * CalculateCaA then adds fast estimates of mu and delEl (from targets near the horizon) and of
 * lam1 (from steep targets) into that same working module. When a second station setup is set and
 * OverallCheckSucceeded is true, it also runs a nonlinear least-squares fit over up to ten
 * parameters. Expected order: construct or Reset, AddTarget for both faces of every target,
 * optionally SetSecondStationSetup and the check flags, then CalculateCaA.
 */
namespace Alrinor.Scanning.Algorithm.CheckAndAdjust
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using Alrinor.Scanning.Control;
    using Alrinor.Scanning.Data;
    using Alrinor.Scanning.Mathematics;
    using System.Runtime.CompilerServices;
    using TiltScanning;

    /// <summary>
    /// Class for calculation of CnA.
    /// </summary>
    public class CheckAndAdjustCalculator : IDisposable, ICheckAndAdjustCalculator
    {
        #region Methods

        /// <summary>
        /// Constructor for the calculator
        /// </summary>
        /// <param name="systemKinModule"> Original Kin Module, stays as reference </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CheckAndAdjustCalculator(IPointKinModule systemKinModule)
        {
            // Kept unchanged as the baseline: Reset builds the working module from its Clone(),
            // and Check2 measures every result against this module's parameters.
            this.systemOriginalKinModule = systemKinModule;
            // Calling Reset here means a new instance already has a working module, an empty
            // measurement map and a NaN station setup.
            this.Reset();
        }

        /// <summary>
        /// Writes the matrix row by row to the log, as comma-separated values with a trailing comma
        /// and one line per row. It needs streamLogFile to be non-null, so every caller checks that
        /// first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WriteMatrix(double[,] matriz)
        {
            for (int i = 0; i <= matriz.GetUpperBound(0); i++)
            {
                for (int j = 0; j <= matriz.GetUpperBound(1); j++)
                {
                    this.streamLogFile.Write("{0},", matriz[i, j]);
                }

                this.streamLogFile.WriteLine(string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the path of the log file.
        /// </summary>
        public string LogFile
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.logFile;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the same path again keeps the open writer. Reopening it would create a
                // new StreamWriter on the same file, and that truncates what has been logged so
                // far.
                if (this.logFile == value)
                {
                    return;
                }

                // Any previous writer is flushed and closed before a new path is used, so at most
                // one log file is open at a time.
                if (this.streamLogFile != null)
                {
                    this.streamLogFile.Flush();
                    this.streamLogFile.Close();
                    this.streamLogFile = null;
                }

                this.logFile = value;
                // A null path only closes the log, and Dispose relies on this. A non-null path
                // opens the file with StreamWriter(string), which creates it or overwrites an
                // existing one.
                if (value != null)
                {
                    this.streamLogFile = new StreamWriter(this.logFile);
                }
            }
        }

        /// <summary>
        /// Reset the calculator.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            // Every calculation works on this clone, and the fast estimates add their increments
            // into it. Its tilt is set to OutOfRange so that AddTarget's backward chain starts
            // from the same tilt state each time.
            this.kinModule = this.systemOriginalKinModule.Clone();
            this.kinModule.ChangeTilt(Tilt.OutOfRange);
            this.checkMeasurementsStation1 = new SortedList<int, SortedList<string, SortedList<Face, TiltReading>>>();
            // NaN marks the station setup as "not set". CalculateCaA skips the least-squares
            // adjustment until all four values are real numbers.
            this.easting = double.NaN;
            this.northing = double.NaN;
            this.height = double.NaN;
            this.orientation = double.NaN;
            this.IntermediateCheckSucceeded = false;
            this.OverallCheckSucceeded = false;
        }

        /// <summary>
        /// Adds a new CnA measurement to the calculator.
        /// </summary>
        /// <param name="stationIndex"> Station ID in Database (not its index!) </param>
        /// <param name="targetName"> Target Name </param>
        /// <param name="face"> Face </param>
        /// <param name="kinCorrectedCenter"> Kin Corrected Center point of Target's Sphere </param>
        /// <param name="rawTilt"> Raw tilt </param>
        /// <param name="temperature"> Temperature </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTarget(int stationIndex, string targetName, Face face, SensorVector kinCorrectedCenter, Tilt rawTilt, double temperature)
        {
            // Builds the three-level map station id → target name → face, creating the inner lists
            // on first use. The station key must be the database id; later code indexes arrays
            // with id-1 and looks up id 1 directly.
            if (!this.checkMeasurementsStation1.TryGetValue(stationIndex, out SortedList<string, SortedList<Face, TiltReading>> station))
            {
                this.checkMeasurementsStation1.Add(stationIndex, new SortedList<string, SortedList<Face, TiltReading>>());
                station = this.checkMeasurementsStation1[stationIndex];
            }

            if (!station.TryGetValue(targetName, out SortedList<Face, TiltReading> crossFaces))
            {
                station.Add(targetName, new SortedList<Face, TiltReading>());
                crossFaces = station[targetName];
            }

            // A second reading for the same station, target and face is ignored, so the first one
            // added is the one used.
            if (!crossFaces.TryGetValue(face, out TiltReading md))
            {
                // Runs the kinematic chain in reverse (TiltBackward, KinLaserBackward,
                // OriBackward) at the reading's temperature with tilt OutOfRange. The three values
                // stored as X, Y and Z are later passed on as azimuth, elevation and slope
                // distance.
                this.kinModule.ChangeTemperature(Temperature.FromCelsius(temperature));
                this.kinModule.ChangeTilt(Tilt.OutOfRange);
                SensorVector sensorVector = this.kinModule.TiltBackward(SensorVector.FromXYZ(kinCorrectedCenter.X, kinCorrectedCenter.Y, kinCorrectedCenter.Z));
                OriVector oriVector = this.kinModule.KinLaserBackward(sensorVector, face);
                Tuple<double, double, double> cnaMeasurements = this.kinModule.OriBackward(oriVector, face);
                // The temperature given here is read back later as Tag and passed where
                // cnaMeasurementBackwardProjection expects a temperature.
                TiltReading data = new TiltReading(cnaMeasurements.Item1, cnaMeasurements.Item2, cnaMeasurements.Item3, rawTilt, temperature);
                crossFaces.Add(face, data);
            }
        }

        /// <summary>
        ///  Sets the cartesian coordinates and orientation of the second occupied station for Station Independent CnA.
        /// </summary>
        /// <param name="stationPoint"> Easting, Northing, Height </param>
        /// <param name="orientation"> Station orientation along instrument origin. </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSecondStationSetup(Data.Coordinate stationPoint, double orientation)
        {
            // All four values must be non-NaN for CalculateCaA to attempt the least-squares fit.
            // They also seed the last four entries of its parameter vector.
            this.easting = stationPoint.Easting;
            this.northing = stationPoint.Northing;
            this.height = stationPoint.Height;
            this.orientation = orientation;
        }

        /// <summary>
        /// Gets a value indicating whether the intermediate CnA evaluation saw significance or not.
        /// </summary>
        public bool IntermediateCheckSucceeded
        {
            // When false, both fast estimates use only station id 1 and skip every other station.
            // Reset sets it to false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.intermediateCheckSucceeded;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.intermediateCheckSucceeded = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the overall CnA evaluation saw significance or not.
        /// </summary>
        public bool OverallCheckSucceeded
        {
            // CalculateCaA runs the least-squares adjustment only when this is true and a full
            // second station setup is present. Otherwise it returns the fast-estimate values with
            // quality 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.overallCheckSucceeded;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.overallCheckSucceeded = value;
            }
        }

        /// <summary>
        /// Calculates CnA corrections based on the entered measurements.
        /// </summary>
        /// <returns> 
        /// The parameters that should be modified mapped to the corresponding values.
        /// </returns>
        /// <param name="checkEvaluationQualityFailed"> Is evaluation failed (or succeeded) </param>
        /// <param name="significantParameterChangeDetected"> If results deviates significantly </param>
        /// <param name="sigma0"> Sigma0 (accuracy indicator) </param>
        /// <param name="stationSetup"> Target station setup </param>
        /// <param name="res"> Residuum </param>
        /// <param name="recalculatedTargetCenters"> Recalculated target center </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<CaAKinematicParameterWithQuality> CalculateCaA(out bool checkEvaluationQualityFailed, out bool significantParameterChangeDetected, out double sigma0, out double[] stationSetup, out double[] res, out List<CaARecalcTargetCenter> recalculatedTargetCenters)
        {
            // Logs every stored reading before any calculation, so the trace shows the exact input
            // even if a later step fails.
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "BEGIN CnA");
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Input:");
            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> station in this.checkMeasurementsStation1)
            {
                int stationId = station.Key;
                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> target in station.Value)
                {
                    string tgt = target.Key;
                    foreach (KeyValuePair<Face, TiltReading> fm in target.Value)
                    {
                        Face face = fm.Key;
                        TiltReading data = fm.Value;
                        this.traceSource.TraceEvent(TraceEventType.Information, 0, "St:{0} Tgt:{1} Face:{2} Center: AzRaw={3} ElRaw={4} RgRaw={5} Tilt: LengthRaw={6} CrossRaw={7}", stationId, tgt, (Face.Face1) == face ? "I" : "II", data.X, data.Y, data.Z, data.TiltLength, data.TiltCross);
                    }
                }
            }

            // Outputs get neutral defaults because the fast-only and failure paths do not assign
            // sigma0, stationSetup or res.
            checkEvaluationQualityFailed = false;
            significantParameterChangeDetected = false;
            sigma0 = 0;
            stationSetup = null;
            res = null;
            List<CaAKinematicParameterWithQuality> corrections = null;
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "CalculateFastMuAndDeltaEl start");
            // Must run before CalculateFastLambda1. It writes mu and delEl increments into the
            // working module, and the lam1 estimate projects the targets with those updated
            // values. If it fails, lam1 is not attempted and the result is an empty list.
            bool fastMuAndEps1 = this.CalculateFastMuAndDeltaEl();
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "CalculateFastMuAndDeltaEl finished. Success:{0}", fastMuAndEps1);
            if (fastMuAndEps1)
            {
                this.traceSource.TraceEvent(TraceEventType.Information, 0, "CalculateFastLambda1 starts");
                bool calculateFastLambda1Success = this.CalculateFastLambda1();
                this.traceSource.TraceEvent(TraceEventType.Information, 0, string.Format("CalculateFastLambda1 finished. Success: {0}", calculateFastLambda1Success));

                // Any one NaN among the four setup values counts as no setup.
                bool hasStationSetup = !double.IsNaN(this.easting) &&
                    !double.IsNaN(this.northing) &&
                    !double.IsNaN(this.height) &&
                    !double.IsNaN(this.orientation);
                if (!hasStationSetup || (!this.OverallCheckSucceeded))
                {
                    // Fallback path: reports the working module's current mu and delEl (and lam1
                    // when its fast estimate succeeded), each with quality 0. These are the
                    // original values plus the fast increments.
                    KinParams ScparameterSystem = this.kinModule.CorrectionParameters;
                    corrections = new List<CaAKinematicParameterWithQuality>();
                    corrections.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature, ScparameterSystem.muUserAtBaseTemperature), 0));
                    corrections.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature, ScparameterSystem.delElUserAtBaseTemperature), 0));
                    if (calculateFastLambda1Success)
                    {
                        corrections.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature, ScparameterSystem.lam1UserAtBaseTemperature), 0));
                    }

                    this.traceSource.TraceEvent(TraceEventType.Information, 0, string.Format("Least sqaure adjustment cannot be executed. {0} {1}", hasStationSetup ? string.Empty : "No valid setup on station2", this.OverallCheckSucceeded ? string.Empty : "Overall check failed"));
                }
                else
                {
                    this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Starting least square adjustment");
                    // Frozen parameters are held at their current values. With lam1 frozen, the
                    // free ones are lam2, eps and the four station setup values; without it, lam1
                    // is free as well.
                    List<CaAKinematicParameter.ParameterType> frozenParameter = new List<CaAKinematicParameter.ParameterType>();

                    if (calculateFastLambda1Success)
                    {
                        frozenParameter.Add(CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature);
                    }

                    frozenParameter.Add(CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature);
                    frozenParameter.Add(CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature);
                    frozenParameter.Add(CaAKinematicParameter.ParameterType.RngOffUserAtBaseTemperature);
                    Tuple<List<CaAKinematicParameterWithQuality>, double, double[], double[]> kinematicParametersSigma = this.LeastSquareAdjustment(frozenParameter);
                    corrections = kinematicParametersSigma.Item1;
                    sigma0 = kinematicParametersSigma.Item2;
                    stationSetup = kinematicParametersSigma.Item3;
                    res = kinematicParametersSigma.Item4;

                    if (this.streamLogFile != null)
                    {
                        this.streamLogFile.WriteLine("sigma0= {0}", sigma0);
                    }

                    // Check1 fails when sigma0 exceeds 2.0.
                    checkEvaluationQualityFailed = this.Check1(sigma0);
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "Least square adjustment finished. CheckEvaluationQualityFailed:{0}, sigma0:{1}", checkEvaluationQualityFailed, sigma0);
                    this.traceSource.TraceEvent(TraceEventType.Information, 0, "Parameters after the Least Square Adjustment:\n{0}", string.Join("\n", corrections));

                    // An out parameter cannot be used inside a lambda, so the flag is copied into
                    // a local first.
                    bool evaluationQualityFailed = checkEvaluationQualityFailed;
                    // When the quality check failed, the lam2 and eps entries are dropped and only
                    // lam1, mu and delEl are kept. When it passed, all five entries stay.
                    corrections = corrections.Where((parameter) => !evaluationQualityFailed || ((parameter.Type != CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature) && (CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature != parameter.Type))).ToList();
                }
            }
            else
            {
                corrections = new List<CaAKinematicParameterWithQuality>();
            }

            // Runs on every path. An empty list gives false, because Check2 returns true only when
            // some parameter exceeds the threshold.
            significantParameterChangeDetected = this.Check2(corrections);
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "SignificantParameterChangeDetected =  {0}", significantParameterChangeDetected);
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "Final Parameters:\n{0}", string.Join("\n", corrections));
            this.traceSource.TraceEvent(TraceEventType.Information, 0, "END CnA");
            // Projects all stored readings again with the final parameters so the caller can
            // compare the centers. It runs after the END trace, so its own trace lines follow that
            // marker.
            recalculatedTargetCenters = this.RecalculateTargetCenters(corrections);
            return corrections;
        }

        /// <summary>
        /// Checks for qualitiy of the results. The quality is bad if sigma0 > 2.
        /// </summary>
        /// <param name="stdDev"> Sigma 0 </param>
        /// <returns> true if check failed </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Check1(double stdDev)
        {
            double sigma0AllowedMax = 2.0;
            // The limit is inclusive: sigma0 = 2.0 passes and 2.0001 fails.
            return stdDev > sigma0AllowedMax;
        }

        /// <summary>
        /// Checks for significant changes in parameters. If some parameter deviates more than a threshold value.
        /// </summary>
        /// <param name="parameters"> Results of the CnA, to be compared. </param>
        /// <returns> true if check failed </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool Check2(List<CaAKinematicParameterWithQuality> parameters)
        {
            // 20 arcseconds is about 9.7e-5 rad. Example: an original lam1 of 1.0e-4 against a
            // result of 2.0e-4 differs by 1.0e-4 rad, so the check returns true.
            Angle angleThreshold = Angle.FromArcSec(20);
            // The comparison is against the original module, not the working one, so fast
            // increments count toward the change.
            KinParams ScparameterSystem = this.systemOriginalKinModule.CorrectionParameters;

            // Returns at the first parameter over the threshold. Types without a case here, such
            // as the range offset, are never checked.
            foreach (CaAKinematicParameterWithQuality parameter in parameters)
            {
                switch (parameter.Type)
                {
                    case CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature:
                        if (Math.Abs((ScparameterSystem.lam1UserAtBaseTemperature - parameter.Value)) > angleThreshold.Radian)
                        {
                            return true;
                        }

                        break;
                    case CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature:
                        if (Math.Abs((ScparameterSystem.lam2UserAtBaseTemperature - parameter.Value)) > angleThreshold.Radian)
                        {
                            return true;
                        }

                        break;
                    case CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature:
                        if (Math.Abs((ScparameterSystem.muUserAtBaseTemperature - parameter.Value)) > angleThreshold.Radian)
                        {
                            return true;
                        }

                        break;
                    case CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature:
                        if (Math.Abs((ScparameterSystem.epsUserAtBaseTemperature - parameter.Value)) > angleThreshold.Radian)
                        {
                            return true;
                        }
                        break;
                    case CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature:
                        if (Math.Abs((ScparameterSystem.delElUserAtBaseTemperature - parameter.Value)) > angleThreshold.Radian)
                        {
                            return true;
                        }

                        break;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the measurements and scales their slope distances.
        /// </summary>
        /// <param name="inMap"> Measurements as they come from outside </param>
        /// <param name="averageFactor"> Scale factor for the slope distances </param>
        /// <returns> Copied measurements with scaled slope distances </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> augmentMeasurements(SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> inMap, double averageFactor)
        {
            // Builds a new nested map with the same keys as the input. Each reading is copied with
            // the TiltReading copy constructor and only its Z (slope distance) is scaled. Example:
            // Z = 25 m with factor 0.1 becomes 2.5.
            SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> outMap = new SortedList<int, SortedList<string, SortedList<Face, TiltReading>>>();
            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> con1 in inMap)
            {
                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> con2 in con1.Value)
                {
                    foreach (KeyValuePair<Face, TiltReading> con3 in con2.Value)
                    {
                        if (!outMap.TryGetValue(con1.Key, out SortedList<string, SortedList<Face, TiltReading>> nextLevel1))
                        {
                            outMap.Add(con1.Key, new SortedList<string, SortedList<Face, TiltReading>>());
                            nextLevel1 = outMap[con1.Key];
                        }

                        if (!nextLevel1.TryGetValue(con2.Key, out SortedList<Face, TiltReading> nextLevel2))
                        {
                            nextLevel1.Add(con2.Key, new SortedList<Face, TiltReading>());
                            nextLevel2 = nextLevel1[con2.Key];
                        }

                        // Face keys are unique within a SortedList, so this always inserts and
                        // each reading is copied once.
                        if (!nextLevel2.TryGetValue(con3.Key, out TiltReading nextLevel3))
                        {
                            TiltReading data = new TiltReading(con3.Value);
                            data.Z *= averageFactor;
                            nextLevel2.Add(con3.Key, data);
                        }
                    }
                }
            }

            return outMap;
        }

        /// <summary>
        /// Performs a nonlinear least square adjustment of the assumed Kinematic model against existing results.
        /// </summary>
        /// <param name="frozenParameters"> Which parameters has to be frozen. </param>
        /// <returns>
        /// The corrections on the system parameters for a least square adjustment,
        /// mapped to the parameters that should be corrected,
        /// the sigma of the solution, the station setup and the residuals.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Tuple<List<CaAKinematicParameterWithQuality>, double, double[], double[]> LeastSquareAdjustment(List<CaAKinematicParameter.ParameterType> frozenParameters)
        {
            // Restarts the counter that evaluationFct writes to the log, so iteration numbers
            // begin at 1 for every adjustment.
            this.iterationCount = 0;

            KinParams ScparameterSystem = this.kinModule.CorrectionParameters;
            // The 10×1 vector, in order: lam1, lam2, mu, eps, delEl, rngOff, easting, northing,
            // height, orientation. The handler indices below are one-based positions in this
            // vector.
            double[,] kinParams = new double[,]
            {
                { ScparameterSystem.lam1UserAtBaseTemperature },
                { ScparameterSystem.lam2UserAtBaseTemperature },
                { ScparameterSystem.muUserAtBaseTemperature },
                { ScparameterSystem.epsUserAtBaseTemperature },
                { ScparameterSystem.delElUserAtBaseTemperature },
                { ScparameterSystem.rngOffUserAtBaseTemperature },
                { this.easting },
                { this.northing },
                { this.height },
                { this.orientation }
            };

            // Range offset, easting, northing, height and the slope distances are all scaled by
            // 0.1, and evaluationFct multiplies by 10 again. Example: an easting of 1234.5 enters
            // the solver as 123.45 and is evaluated as 1234.5.
            double measurementScale = 0.1;

            kinParams[5, 0] *= measurementScale;
            kinParams[6, 0] *= measurementScale;
            kinParams[7, 0] *= measurementScale;
            kinParams[8, 0] *= measurementScale;
            SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> localMap = this.augmentMeasurements(this.checkMeasurementsStation1, measurementScale);
            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Least square adjustment freezes: {0}", string.Join(",", frozenParameters.Select((par) => par.ToString())));
            // Row 0 holds the one-based index of each frozen parameter, row 1 its fixed value, and
            // row 2 is zero except entry [2,0], which is set to the total count below.
            double[,] frozenParametersHandler = new double[3, frozenParameters.Count];
            {
                int count = 0;
                foreach (CaAKinematicParameter.ParameterType parameter in frozenParameters)
                {
                    switch (parameter)
                    {
                        case CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature:
                            frozenParametersHandler[0, count] = 1;
                            frozenParametersHandler[1, count] = kinParams[0, 0];
                            frozenParametersHandler[2, count] = 0;
                            break;
                        case CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature:
                            frozenParametersHandler[0, count] = 3;
                            frozenParametersHandler[1, count] = kinParams[2, 0];
                            frozenParametersHandler[2, count] = 0;
                            break;
                        case CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature:
                            frozenParametersHandler[0, count] = 5;
                            frozenParametersHandler[1, count] = kinParams[4, 0];
                            frozenParametersHandler[2, count] = 0;
                            break;
                        case CaAKinematicParameter.ParameterType.RngOffUserAtBaseTemperature:
                            frozenParametersHandler[0, count] = 6;
                            frozenParametersHandler[1, count] = kinParams[5, 0];
                            frozenParametersHandler[2, count] = 0;
                            break;
                        default:
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Parameter {0} cannot be frozen.", parameter);
                            // Types without a case are only traced. The count is not advanced, so
                            // their column keeps its zero initial values.
                            continue;
                    }

                    count++;
                }

                // evaluationFct and the rebuild below read the full parameter count (10) from
                // here.
                frozenParametersHandler[2, 0] = 10;
                // Cast<double>() walks the 2-D array row by row, so taking the first column-count
                // items yields row 0, the indices. Example: freezing Lam1, Mu, DelEl and RngOff
                // gives [1, 3, 5, 6].
                List<int> frozenParametersIndex = frozenParametersHandler.Cast<double>().Select(x => (int)x).Take(frozenParametersHandler.GetUpperBound(1) + 1).ToList();

                // The starting vector for the free parameters keeps their order in the full
                // vector. With four frozen, it holds the six values at positions 2, 4, 7, 8, 9 and
                // 10.
                double[,] minimizationConstraint = new double[10 - frozenParameters.Count, 1];
                {
                    int j = 0;
                    for (int i = 1; i <= 10; i++)
                    {
                        if (!frozenParametersIndex.Contains(i))
                        {
                            minimizationConstraint[j, (0)] = kinParams[i - 1, 0];
                            j++;
                        }
                    }
                }

                // The closure binds the scaled measurement copy, the handler and the parameter
                // set, so the solver only sees the free-parameter vector.
                Func<double[,], double[,]> evaluationFct = evaluationParameters => this.evaluationFct(evaluationParameters, localMap, frozenParametersHandler, ScparameterSystem);
                Tuple<double[,], int, double[,], double[,]> leastSquareMinimizate = LeastSquareMinimizer.LeastSquareNonLinear(evaluationFct, minimizationConstraint, 1e-7, 100);

                //// Calculation measurementStdDev

                double[,] estimatedParameters = leastSquareMinimizate.Item1;
                // Item3 is a 1×N row of residuals and Item4 the Jacobian, as their use below
                // shows.
                double[,] residual = leastSquareMinimizate.Item3;
                double[,] jacobian = leastSquareMinimizate.Item4;
                // Both counts come from the map, and the target count from station id 1, so that
                // station must exist. Example: 2 stations with 5 targets give 6·5·1 + 5·2 = 40
                // observations; with 6 free parameters the divisor is 34.
                int nStations = localMap.Count();
                int nTargetsPerStation = localMap[1].Count();
                int dof = (6 * nTargetsPerStation * (nStations - 1)) + (nTargetsPerStation * nStations);
                int allOrientationsCount = MatrixFunctions.Size(minimizationConstraint, 0);
                // r·rᵀ is the sum of squared residuals, so this is sqrt(SSR / (observations − free
                // parameters)).
                double stdDev = Math.Sqrt(MatrixFunctions.Multiply(residual, MatrixFunctions.Transpose(residual))[0, 0] / (dof - allOrientationsCount));

                // Covariance estimate: the inverse of JᵀJ. The square roots of its diagonal, times
                // stdDev, give one standard deviation per free parameter.
                double[,] inversee = LinearEquation.InvertmatrixByLUDecomposition(MatrixFunctions.Multiply(MatrixFunctions.Transpose(jacobian), jacobian));
                double[,] diagonal = MatrixFunctions.Multiply(stdDev, MatrixFunctions.ByElement(MatrixFunctions.Diagonal(inversee), Math.Sqrt));

                // Rebuilds the full 10×2 table of value and sigma. Frozen rows get their fixed
                // value and sigma 0; the NaN rows are then filled in order from the solver's
                // estimates.
                int frozen = (int)frozenParametersHandler[2, 0];
                double[,] matrix2 = new double[frozen, 2];

                for (int i = 0; i <= matrix2.GetUpperBound(0); i++)
                {
                    matrix2[i, 0] = double.NaN;
                    matrix2[i, 1] = double.NaN;
                }

                int k;
                for (int i = 0; i <= frozenParametersHandler.GetUpperBound(1); i++)
                {
                    k = (int)frozenParametersHandler[0, i] - 1;
                    matrix2[k, 0] = frozenParametersHandler[1, i];
                    matrix2[k, (1)] = 0;
                }

                k = 0;
                for (int i = 0; i <= matrix2.GetUpperBound(0); i++)
                {
                    if (double.IsNaN(matrix2[i, 0]))
                    {
                        matrix2[i, 0] = estimatedParameters[k, 0];
                        matrix2[i, 1] = diagonal[k, 0];
                        k++;
                    }
                }

                // Rows 6 to 9 hold easting, northing, height and orientation, packed as value,
                // sigma pairs into 8 entries. They are taken as the solver holds them, so the
                // first three still carry the 0.1 scaling.
                double[] stationSetup = new double[8];
                k = 0;
                for (int i = 6; i <= matrix2.GetUpperBound(0); i++)
                {
                    stationSetup[k] = matrix2[i, 0];
                    k++;
                    stationSetup[k] = matrix2[i, 1];
                    k++;
                }

                // Flattens the residual row into a plain array for the caller.
                double[] residualArray = new double[residual.GetLength(1)];
                for (int i = 0; i < (int)residualArray.Length; i++)
                {
                    residualArray[i] = residual[0, i];
                }

                // Only the five angular parameters are returned. The range offset and the station
                // setup go out through the tuple's other items.
                List<CaAKinematicParameterWithQuality> returnValues = new List<CaAKinematicParameterWithQuality>();
                returnValues.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature, matrix2[0, 0]), matrix2[0, 1]));
                returnValues.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature, matrix2[1, 0]), matrix2[1, 1]));
                returnValues.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature, matrix2[2, 0]), matrix2[2, 1]));
                returnValues.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature, matrix2[3, 0]), matrix2[3, 1]));
                returnValues.Add(new CaAKinematicParameterWithQuality(new CaAKinematicParameter(CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature, matrix2[4, 0]), matrix2[4, 1]));
                return new Tuple<List<CaAKinematicParameterWithQuality>, double, double[], double[]>(returnValues, stdDev, stationSetup, residualArray);
            }
        }

        /// <summary>
        /// Defines ths evaluation function for the CnA least squre error adjustment.
        /// </summary>
        /// <param name="evaluationParameters">
        /// The non-frozen parameters to be evaluated for error distances. Restored with the frozen ones they are:
        /// [0,i]: lambda1.
        /// [1,i]: lambda2.
        /// [2,i]: mu.
        /// [3,i]: eps.
        /// [4,i]: delta elevation.
        /// [5,i]: range offset (scaled).
        /// [6,i]: second station easting (scaled).
        /// [7,i]: second station northing (scaled).
        /// [8,i]: second station height (scaled).
        /// [9,i]: second station orientation.
        /// </param>
        /// <param name="measurementData"> Data </param>
        /// <param name="frozenParametersHandler"> Indices and values of the frozen parameters, and the total parameter count </param>
        /// <param name="parametersUser"> Params to evaluate </param>
        /// <returns> The error values of the evaluation. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[,] evaluationFct(double[,] evaluationParameters, SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> measurementData, double[,] frozenParametersHandler, KinParams parametersUser)
        {
            // Counts calls so each block in the log can be told apart.
            this.iterationCount++;
            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("==================================================================================================================================================================");
                this.streamLogFile.WriteLine("fct loop {0}", this.iterationCount);
            }

            double[,] estimatedParametersAll = evaluationParameters;
            int imaxStation = measurementData.Count();
            int imaxStTgtPairs = measurementData[1].Count();

            // When some index is set, rebuilds the full 10-entry vector: frozen values go to their
            // one-based positions, and the solver's free values fill the remaining NaN slots in
            // order.
            if (frozenParametersHandler[0, 0] > 0)
            {
                int length = (int)frozenParametersHandler[2, 0];
                double[,] estimatedParametersAllRestored = new double[length, 1];
                {
                    for (int i = 0; i <= estimatedParametersAllRestored.GetUpperBound(0); i++)
                    {
                        estimatedParametersAllRestored[i, 0] = double.NaN;
                    }

                    int j;
                    for (int i = 0; i <= frozenParametersHandler.GetUpperBound(1); i++)
                    {
                        j = (int)frozenParametersHandler[0, i] - 1;
                        estimatedParametersAllRestored[j, 0] = frozenParametersHandler[1, i];
                    }

                    j = 0;
                    for (int i = 0; i <= estimatedParametersAllRestored.GetUpperBound(0); i++)
                    {
                        if (double.IsNaN(estimatedParametersAllRestored[i, 0]))
                        {
                            estimatedParametersAllRestored[i, 0] = estimatedParametersAll[j, 0];
                            j++;
                        }
                    }

                    estimatedParametersAll = estimatedParametersAllRestored;
                }
            }

            // Undoes the 0.1 scaling from LeastSquareAdjustment, both for the parameters and,
            // through augmentMeasurements, for the slope distances. Example: Z 25 → 2.5 → 25.
            double factor = 10;

            estimatedParametersAll[5, 0] *= factor;
            estimatedParametersAll[6, 0] *= factor;
            estimatedParametersAll[7, 0] *= factor;
            estimatedParametersAll[8, 0] *= factor;
            // Orientation is wrapped to a signed angle before it is used in the rotation.
            estimatedParametersAll[9, 0] = AngleFunctions.ConvertToSignedRadian(estimatedParametersAll[9, 0]);
            SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> localMap = this.augmentMeasurements(measurementData, factor);
            // Writes the trial values into the parameter set and gives it to a clone of the
            // working module, so every evaluation projects with the solver's current guess.
            parametersUser.lam1UserAtBaseTemperature = estimatedParametersAll[0, 0];
            parametersUser.lam2UserAtBaseTemperature = estimatedParametersAll[1, 0];
            parametersUser.muUserAtBaseTemperature = estimatedParametersAll[2, 0];
            parametersUser.epsUserAtBaseTemperature = estimatedParametersAll[3, 0];
            parametersUser.delElUserAtBaseTemperature = estimatedParametersAll[4, 0];
            parametersUser.rngOffUserAtBaseTemperature = estimatedParametersAll[5, 0];
            IPointKinModule trialModule = this.kinModule.Clone();
            trialModule.CorrectionParameters = parametersUser;

            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("kinParams =");
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.lam1AtBaseTemperature, parametersUser.lam1DeltaP, parametersUser.lam1UserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.lam2AtBaseTemperature, parametersUser.lam2DeltaP, parametersUser.lam2UserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.muAtBaseTemperature, parametersUser.muDeltaP, parametersUser.muUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.epsAtBaseTemperature, parametersUser.epsDeltaP, parametersUser.epsUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.soyAtBaseTemperature, parametersUser.soyDeltaP, parametersUser.soyUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.moxAtBaseTemperature, parametersUser.moxDeltaP, parametersUser.moxUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.ls2AtBaseTemperature, parametersUser.ls2DeltaP, parametersUser.ls2UserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.ls3AtBaseTemperature, parametersUser.ls3DeltaP, parametersUser.ls3UserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.rngOffAtBaseTemperature, parametersUser.rngOffDeltaP, parametersUser.rngOffUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.rngSclAtBaseTemperature, parametersUser.rngSclDeltaP, parametersUser.rngSclUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.lenIdxAtBaseTemperature, parametersUser.lenIdxDeltaP, parametersUser.lenIdxUserAtBaseTemperature);
                this.streamLogFile.WriteLine("{0},{1},{2}", parametersUser.croIdxAtBaseTemperature, parametersUser.croIdxDeltaP, parametersUser.croIdxUserAtBaseTemperature);
            }

            // tDef becomes 4×2. Column 0 stays zero for the first station, and column 1 receives
            // the second station's easting, northing, height and orientation.
            double[,] tDef = MatrixFunctions.Zeros(4, 1);
            tDef = MatrixFunctions.Insert(tDef, 0, 1, MatrixFunctions.Select(estimatedParametersAll, 6, int.MaxValue, 0, 0));
            double[,] meanCenter = MatrixFunctions.Zeros(3, 1);

            // The mean of the face-1 centers of station id 1's targets serves as the local origin.
            foreach (KeyValuePair<string, SortedList<Face, TiltReading>> a in localMap[1])
            {
                TiltReading md1 = a.Value[Face.Face1];
                TiltReading md2 = a.Value[Face.Face2];
                double[,] targetCenter = this.cnaMeasurementBackwardProjection(md1.X, md1.Y, md1.Z, Face.Face1, md1.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, trialModule);
                meanCenter[0, 0] += targetCenter[0, 0];
                meanCenter[1, 0] += targetCenter[1, 0];
                meanCenter[2, 0] += targetCenter[2, 0];
            }

            meanCenter[0, 0] /= imaxStTgtPairs;
            meanCenter[1, 0] /= imaxStTgtPairs;
            meanCenter[2, 0] /= imaxStTgtPairs;
            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("centr = ");
                this.WriteMatrix(meanCenter);
            }

            // Both station positions are shifted so they are relative to that mean. Example: a
            // mean of (10,0,0) moves station 2 from (12,3,0) to (2,3,0) and station 1 from the
            // origin to (−10,0,0).
            double[,] temp1 = MatrixFunctions.Subtract(MatrixFunctions.Select(tDef, 0, 2, 0, 0), meanCenter);
            double[,] temp2 = MatrixFunctions.Subtract(MatrixFunctions.Select(tDef, 0, 2, 1, 1), meanCenter);
            tDef = MatrixFunctions.Insert(tDef, 0, 0, temp1);
            tDef = MatrixFunctions.Insert(tDef, 0, 1, temp2);

            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("t_def =");
                this.WriteMatrix(tDef);
            }

            // tgtPtStation0 holds each station's centers in its own frame, one column per target
            // and one array per face. tgtPtStation holds the same centers rotated by −orientation
            // and shifted by the station position into the common frame. Both are indexed by id−1,
            // so station ids must run from 1 to the station count.
            int valuesInOneStation = 2;
            double[,][,] tgtPtStation0 = new double[imaxStation, (valuesInOneStation)][,];
            double[,][,] tgtPtStation = new double[imaxStation, (valuesInOneStation)][,];

            // Walks the stored station keys but reads the readings from the rescaled copy, which
            // has the same keys.
            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> d in this.checkMeasurementsStation1)
            {
                int stationId = d.Key;
                int stTgtPairCount = 0;
                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> sameSt in localMap[stationId])
                {
                    TiltReading md1 = sameSt.Value[Face.Face1];
                    TiltReading md2 = sameSt.Value[Face.Face2];

                    double[,] stationKinCorrected1 = this.cnaMeasurementBackwardProjection(md1.X, md1.Y, md1.Z, Face.Face1, md1.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, trialModule);
                    tgtPtStation0[stationId - 1, 0] = MatrixFunctions.Insert(tgtPtStation0[stationId - 1, 0], 0, stTgtPairCount, stationKinCorrected1);
                    double[,] t_rot = Alrinor.Scanning.Mathematics.Geometry.RotationMatrixAroundZ(-tDef[3, stationId - 1]);
                    double[,] tgtPtStationInsertion = MatrixFunctions.Add(MatrixFunctions.Select(tDef, 0, 2, stationId - 1, stationId - 1), MatrixFunctions.Multiply(t_rot, stationKinCorrected1));
                    double[,] stationKinCorrected2 = this.cnaMeasurementBackwardProjection(md2.X, md2.Y, md2.Z, Face.Face2, md2.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, trialModule);
                    tgtPtStation0[stationId - 1, 1] = MatrixFunctions.Insert(tgtPtStation0[stationId - 1, 1], 0, stTgtPairCount, stationKinCorrected2);
                    double[,] tgtPtStationInsertion2 = MatrixFunctions.Add(MatrixFunctions.Select(tDef, 0, 2, stationId - 1, stationId - 1), MatrixFunctions.Multiply(t_rot, stationKinCorrected2));
                    tgtPtStation[stationId - 1, 0] = MatrixFunctions.Insert(tgtPtStation[stationId - 1, 0], 0, stTgtPairCount, tgtPtStationInsertion);
                    tgtPtStation[stationId - 1, 1] = MatrixFunctions.Insert(tgtPtStation[stationId - 1, 1], 0, stTgtPairCount, tgtPtStationInsertion2);
                    stTgtPairCount++;
                }

                if (this.streamLogFile != null)
                {
                    this.streamLogFile.WriteLine("station = {0}", d.Key);
                    this.streamLogFile.WriteLine("tgt_pt0 face 1 =");
                    this.WriteMatrix(tgtPtStation0[stationId - 1, 0]);
                    this.streamLogFile.WriteLine("tgt_pt0 face 2 =");
                    this.WriteMatrix(tgtPtStation0[stationId - 1, 1]);
                    this.streamLogFile.WriteLine("tgt_pt face 1 =");
                    this.WriteMatrix(tgtPtStation[stationId - 1, 0]);
                    this.streamLogFile.WriteLine("tgt_pt face 2 =");
                    this.WriteMatrix(tgtPtStation[stationId - 1, 1]);
                }
            }

            // Six blocks of differences in millimetres: face 1 against face 2 within each station,
            // then the four face combinations between station 1 and station 2.
            Func<double, double> convertToMillimeter = (a) => a * 1000;
            double[,] estStationDiff = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation0[0, 0], tgtPtStation0[0, 1]), convertToMillimeter);
            double[,] estStationDiff2 = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation0[1, 0], tgtPtStation0[1, 1]), convertToMillimeter);
            double[,] estTrialKinDiff = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation[0, 0], tgtPtStation[1, 0]), convertToMillimeter);
            double[,] estTrialKinDiff2 = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation[0, 0], tgtPtStation[1, 1]), convertToMillimeter);
            double[,] estTrialKinDiff3 = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation[0, 1], tgtPtStation[1, 0]), convertToMillimeter);
            double[,] estTrialKinDiff4 = MatrixFunctions.ByElement(MatrixFunctions.Subtract(tgtPtStation[0, 1], tgtPtStation[1, 1]), convertToMillimeter);
            double[,] squaredDistances = MatrixFunctions.Zeros(1, 1);
            // Each column sum of squared components gives one squared 3-D distance per target. The
            // row grows to six blocks of n values.
            squaredDistances = MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estStationDiff, estStationDiff), 0);
            squaredDistances = MatrixFunctions.Insert(squaredDistances, 0, MatrixFunctions.Size(squaredDistances, 1), MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estStationDiff2, estStationDiff2), 0));
            squaredDistances = MatrixFunctions.Insert(squaredDistances, 0, MatrixFunctions.Size(squaredDistances, 1), MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estTrialKinDiff, estTrialKinDiff), 0));
            squaredDistances = MatrixFunctions.Insert(squaredDistances, 0, MatrixFunctions.Size(squaredDistances, 1), MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estTrialKinDiff2, estTrialKinDiff2), 0));
            squaredDistances = MatrixFunctions.Insert(squaredDistances, 0, MatrixFunctions.Size(squaredDistances, 1), MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estTrialKinDiff3, estTrialKinDiff3), 0));
            squaredDistances = MatrixFunctions.Insert(squaredDistances, 0, MatrixFunctions.Size(squaredDistances, 1), MatrixFunctions.Sum(MatrixFunctions.MultiplyByElement(estTrialKinDiff4, estTrialKinDiff4), 0));
            double[,] distances;

            Func<double, double> squareRooter = (a) => Math.Sqrt(a);

            distances = MatrixFunctions.ByElement(squaredDistances, squareRooter);

            // Item1 of the projection supplies the azimuth and elevation parts of the
            // face-1/face-2 difference for each station.
            Tuple<Tuple<double[,], double[,]>, Tuple<double[,], double[,], double[,]>> projectionEstStationDiff = Alrinor.Scanning.Mathematics.Geometry.ErrorProjection3DToPolar(tgtPtStation0[0, 0], tgtPtStation0[0, 1]);
            Tuple<double[,], double[,]> azimuthAndElevationEstStationDiff = projectionEstStationDiff.Item1;
            Tuple<Tuple<double[,], double[,]>, Tuple<double[,], double[,], double[,]>> projectionEstStationDiff2 = Alrinor.Scanning.Mathematics.Geometry.ErrorProjection3DToPolar(tgtPtStation0[1, 0], tgtPtStation0[1, 1]);
            Tuple<double[,], double[,]> azimuthAndElevationEstStationDiff2 = projectionEstStationDiff2.Item1;
            // Angular errors are weighted by 10 against the millimetre distances.
            double angularScale = 10;
            // Layout of the error vector: azimuth for stations 1 and 2, then elevation for
            // stations 1 and 2 (4n entries), then the distances from index 2n onward, which are
            // the four cross-station blocks. Example n = 5: 20 + 20 = 40 entries, matching the
            // observation count in LeastSquareAdjustment.
            double[,] fAdv1 = MatrixFunctions.Multiply(angularScale, azimuthAndElevationEstStationDiff.Item1);
            fAdv1 = MatrixFunctions.Insert(fAdv1, 0, MatrixFunctions.Size(fAdv1, 1), MatrixFunctions.Multiply(angularScale, azimuthAndElevationEstStationDiff2.Item1));
            fAdv1 = MatrixFunctions.Insert(fAdv1, 0, MatrixFunctions.Size(fAdv1, 1), MatrixFunctions.Multiply(angularScale, azimuthAndElevationEstStationDiff.Item2));
            fAdv1 = MatrixFunctions.Insert(fAdv1, 0, MatrixFunctions.Size(fAdv1, 1), MatrixFunctions.Multiply(angularScale, azimuthAndElevationEstStationDiff2.Item2));
            fAdv1 = MatrixFunctions.Insert(fAdv1, 0, MatrixFunctions.Size(fAdv1, 1), MatrixFunctions.Select(distances, int.MinValue, int.MaxValue, 2 * imaxStTgtPairs, int.MaxValue));

            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("f_b4 =");
                this.WriteMatrix(fAdv1);
            }

            // Two one-based ranges: the angular block [1, stations·n·2] and the distance block
            // [that + 1, end]. With 2 stations and 5 targets these are [1..20] and [21..40].
            double[,] abToDel = new double[,] { { 1, (imaxStation * imaxStTgtPairs * valuesInOneStation) + 1 }, { imaxStation * imaxStTgtPairs * valuesInOneStation, MatrixFunctions.Length(fAdv1) } };

            // For each block, the sorted values are trimmed by 10% at each end (rounded), and the
            // mean and population standard deviation of the rest are computed. Every entry more
            // than 3 deviations from that mean is damped to a tenth. Example: 20 values trim 2 per
            // end and leave 16 for the statistics.
            for (int i = 1; i <= 2; i++)
            {
                double[,] distancesToOutlierLook = MatrixFunctions.Select(fAdv1, (int)abToDel[0, i - 1] - 1, (int)abToDel[1, i - 1] - 1);
                // Item2 of the sort is used as positions into the unsorted block, so entries are
                // read and damped in place.
                double[,] distanceTolerance = MatrixFunctions.Sort(distancesToOutlierLook).Item2;
                int numberWhisker = (int)Math.Round(0.10 * MatrixFunctions.Length(distancesToOutlierLook));
                IEnumerable<double> valuesDistanceExceptWithoutWhiskers = MatrixFunctions.Select(distanceTolerance, numberWhisker, MatrixFunctions.Length(distancesToOutlierLook) - numberWhisker - 1).Cast<double>().Select(a => distancesToOutlierLook[0, (int)a]);
                double avgWithoutWhiskers = valuesDistanceExceptWithoutWhiskers.Sum() / (MatrixFunctions.Length(distancesToOutlierLook) - (2 * numberWhisker));
                double stdAbw = valuesDistanceExceptWithoutWhiskers.Select(x => Math.Pow(x - avgWithoutWhiskers, 2)).Sum() / (MatrixFunctions.Length(distancesToOutlierLook) - (2 * numberWhisker));
                double stdAbw2 = Math.Sqrt(stdAbw);
                for (int k = 1; k <= MatrixFunctions.Length(distanceTolerance); k++)
                {
                    if (Math.Abs(distancesToOutlierLook[0, (int)distanceTolerance[0, k - 1]] - avgWithoutWhiskers) > (3.0 * stdAbw2))
                    {
                        distancesToOutlierLook[0, (int)distanceTolerance[0, k - 1]] *= 0.1;
                    }
                }

                // Writes the damped block back at its start, so the layout of the vector is
                // unchanged.
                fAdv1 = MatrixFunctions.Insert(fAdv1, 0, (int)abToDel[0, i - 1] - 1, distancesToOutlierLook);
            }

            if (this.streamLogFile != null)
            {
                this.streamLogFile.WriteLine("f_after =");
                this.WriteMatrix(fAdv1);
            }

            return fAdv1;
        }

        /// <summary>
        /// Calculated the kinematic corrected target center position with the chosen parameters for minimization of the least square error minimization.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[,] cnaMeasurementBackwardProjection(double azimuth, double elevation, double slopedistance, Face face, double temperature, double cross, double length, double crossO, double lengthO, IPointKinModule trialModule)
        {
            // Sets the temperature on the module it is given and changes its tilt further down.
            // When the fast estimates pass the working module, they leave that state on it.
            trialModule.ChangeTemperature(Temperature.FromCelsius(temperature));

            // The tilt is corrected against the average of both faces' readings, while the Tilt
            // object itself is built from the current face's pair.
            double crossMeanTray = (cross + crossO) / 2.0;
            double lenghtMeanTray = (length + lengthO) / 2.0;

            Tilt tilt;
            if ((Face.Face1) == face)
            {
                tilt = new Tilt(Tilt.Statuses.Valid, 0, cross, length, azimuth);
            }
            else
            {
                tilt = new Tilt(Tilt.Statuses.Valid, 0, crossO, lengthO, azimuth);
            }

            Tilt correctedTilt = trialModule.CorrectTilt(Angle.FromRadian(crossMeanTray), Angle.FromRadian(lenghtMeanTray), tilt);

            trialModule.ChangeTilt(correctedTilt);
            // Forward chain OriForward → KinLaserForward → TiltForward, the reverse of the chain
            // in AddTarget. It returns the center as a 3×1 column.
            OriVector oriVector = trialModule.OriForward(Angle.FromRadian(azimuth), Angle.FromRadian(elevation), Distance.FromMeters(slopedistance));
            Tuple<SensorVector, Face> sensorVectorFace = trialModule.KinLaserForward(oriVector);
            SensorVector sensorVectorKinCorrected = trialModule.TiltForward(sensorVectorFace.Item1);
            double[,] returnValue = new double[3, 1];
            returnValue[0, 0] = sensorVectorKinCorrected.X;
            returnValue[1, 0] = sensorVectorKinCorrected.Y;
            returnValue[2, 0] = sensorVectorKinCorrected.Z;
            return returnValue;
        }

        /// <summary>
        /// Calculate Lambda1 and store resulting value into kin models. We use theory section 2.3.3 (Fast lambda1). To do this, we need targets with 15 degrees above horizon.
        /// </summary>
        /// <returns> True if lambda is calculated correctly </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalculateFastLambda1()
        {
            // Collects one lam1 candidate per steep target whose two faces agree, then adds their
            // mean to the working module.
            List<double> candidatesLambda1 = new List<double>();

            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> stationMeasurements in this.checkMeasurementsStation1)
            {
                // Stations other than id 1 are used only after the intermediate check succeeded.
                if (!this.IntermediateCheckSucceeded && stationMeasurements.Key != 1)
                {
                    continue;
                }

                int targetIndex = 0;

                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> targetMeasurements in stationMeasurements.Value)
                {
                    TiltReading md1 = targetMeasurements.Value[Face.Face1];
                    TiltReading md2 = targetMeasurements.Value[Face.Face2];

                    double[,] kinCorrected1 = this.cnaMeasurementBackwardProjection(md1.X, md1.Y, md1.Z, Face.Face1, md1.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, this.kinModule);
                    double[,] polar = AngleFunctions.Cartesian2Polar(kinCorrected1, 1);
                    double azimuth1 = polar[0, (0)];
                    double elevation1 = polar[1, (0)];

                    double[,] kinCorrected2 = this.cnaMeasurementBackwardProjection(md2.X, md2.Y, md2.Z, Face.Face2, md2.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, this.kinModule);
                    polar = AngleFunctions.Cartesian2Polar(kinCorrected2, 2);
                    double azimuth2 = polar[0, (0)];
                    double elevation2 = polar[1, (0)];

                    double minimumElevation = AngleFunctions.Deg2Rad(15);
                    // Steep means at least 15° away from the horizon in face 1, and face 2's
                    // elevation at least 15° away from π. Example: el1 = 0.5 rad (28.6°) and el2 ≈
                    // π − 0.5 pass, since 0.5 > 0.262.
                    bool aboveHorizon = Math.Abs(elevation1) > minimumElevation && Math.Abs(Math.Abs(elevation2) - Math.PI) > minimumElevation;
                    if (!aboveHorizon)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Stations {0} Target {1} is not above 15°", stationMeasurements.Key, targetIndex);
                    }
                    else
                    {
                        // The faces must agree within 60 arcseconds: el1 ≈ π − el2, and az1 ≈ az2
                        // + π with the azimuth gap weighted by cos(el1).
                        bool aim2 = Math.Abs(AngleFunctions.ConvertToSignedRadian(elevation1 - (Math.PI - elevation2))) < this.longDistanceThreshold.Radian && Math.Abs(AngleFunctions.ConvertToSignedRadian(azimuth1 - (azimuth2 + Math.PI)) * Math.Cos(elevation1)) < this.longDistanceThreshold.Radian;

                        if (aim2)
                        {
                            double meanElevationDifference = (elevation1 + elevation2) / 2.0;
                            double normedMeanElevationDifference = AngleFunctions.ConvertToSignedRadian(meanElevationDifference);
                            double backsightingDirection = normedMeanElevationDifference + Math.PI;
                            double azimuthMeasurementsDifference;
                            if (((normedMeanElevationDifference <= backsightingDirection) && (elevation1 >= normedMeanElevationDifference)) || ((normedMeanElevationDifference > backsightingDirection) && (elevation1 > normedMeanElevationDifference)))
                            {
                                azimuthMeasurementsDifference = AngleFunctions.ConvertToSignedRadian(-(meanElevationDifference + (Math.PI / 2.0)));
                            }
                            else
                            {
                                azimuthMeasurementsDifference = AngleFunctions.ConvertToSignedRadian(-(meanElevationDifference - (Math.PI / 2.0)));
                            }

                            // Dividing by sin(el1) turns the face discrepancy into a lam1
                            // candidate. Example: el1 = 0.5 and el2 = π − 0.5 + 2e-5 give a mean
                            // of π/2 + 1e-5. The else branch yields about −1e-5, and dividing by
                            // 0.479 gives about −2.09e-5.
                            double radLam1Temp = azimuthMeasurementsDifference / Math.Sin(elevation1);
                            candidatesLambda1.Add(radLam1Temp);
                        }
                        else
                        {
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Stations {0} Target {1} azimuth and elevation in face1 and 2 are not close, could not count Lambda1", stationMeasurements.Key, targetIndex);
                        }
                    }
                }

                targetIndex++;
            }

            // Without any candidate, the module is left as it is and false is returned.
            // CalculateCaA then omits lam1 from the fallback list and does not freeze it.
            if (candidatesLambda1.Count == 0)
            {
                return false;
            }

            double lambda1Sum = 0;

            foreach (double lam1 in candidatesLambda1)
            {
                double lambda1 = lam1;
                lambda1Sum = lambda1Sum + lambda1;
            }

            double lambda1Mean = lambda1Sum / candidatesLambda1.Count;

            KinParams newParams = this.kinModule.CorrectionParameters;
            // The mean is added to the current value as an increment, on top of whatever the
            // working module already holds.
            newParams.lam1UserAtBaseTemperature += lambda1Mean;
            this.kinModule.CorrectionParameters = newParams;

            return true;
        }

        /// <summary>
        /// Calculate Mean Delta El and Mu and store resulting value into kin models. We use theory section 2.3.4. To do this we need targets near the horizon.
        /// </summary>
        /// <returns> True if delta elevation and mu are calculated correctly </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool CalculateFastMuAndDeltaEl()
        {
            // Gathers delEl candidates from near-horizon targets whose elevations agree, and mu
            // candidates from those whose azimuths agree. Both means are added to the working
            // module.
            List<double> candidatesEps1 = new List<double>();
            List<double> candidatesMu = new List<double>();

            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> stationMeasurements in this.checkMeasurementsStation1)
            {
                if (!this.IntermediateCheckSucceeded && stationMeasurements.Key != 1)
                {
                    continue;
                }

                int targetIndex = 0;

                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> targetMeasurements in stationMeasurements.Value)
                {
                    TiltReading md1 = targetMeasurements.Value[Face.Face1];
                    TiltReading md2 = targetMeasurements.Value[Face.Face2];

                    double[,] kinCorrected1 = this.cnaMeasurementBackwardProjection(md1.X, md1.Y, md1.Z, Face.Face1, md1.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, this.kinModule);
                    double[,] polar = AngleFunctions.Cartesian2Polar(kinCorrected1, 1);
                    double azimuth1 = polar[0, (0)];
                    double elevation1 = polar[1, (0)];

                    double[,] kinCorrected2 = this.cnaMeasurementBackwardProjection(md2.X, md2.Y, md2.Z, Face.Face2, md2.Tag, md1.TiltLength, md1.TiltCross, md2.TiltLength, md2.TiltCross, this.kinModule);
                    polar = AngleFunctions.Cartesian2Polar(kinCorrected2, 2);
                    double azimuth2 = polar[0, (0)];
                    double elevation2 = polar[1, (0)];

                    Angle zAdTolerance = Angle.FromDegree(5);
                    // Half the face-1/face-2 elevation discrepancy. It counts as near the horizon
                    // within 5° of 0 or of π. Example: el1 = 0.01 and el2 = π − 0.01 give (0.01 −
                    // π + 0.01 + π)/2 = 0.01, which passes.
                    double horizonDeviation = (elevation1 - elevation2 + (Math.Sign(elevation1) * Math.PI)) / 2.0;
                    bool nearHorizon = Math.Abs(horizonDeviation) < zAdTolerance.Radian || Math.Abs(Math.Abs(horizonDeviation) - Math.PI) < zAdTolerance.Radian;
                    if (!nearHorizon)
                    {
                        this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Stations {0} Target {1} is not near horizont.", stationMeasurements.Key, targetIndex);
                    }
                    else
                    {
                        // The elevations must agree within 60 arcseconds (el1 ≈ π − el2). The
                        // candidate uses the same formula as lam1 but without the sin division.
                        bool aim1 = Math.Abs(AngleFunctions.ConvertToSignedRadian(elevation1 - (Math.PI - elevation2))) < this.longDistanceThreshold.Radian;
                        if (aim1)
                        {
                            double meanElevationDifference = (elevation1 + elevation2) / 2.0;
                            double normedMeanElevationDifference = AngleFunctions.ConvertToSignedRadian(meanElevationDifference);
                            double backsightingDirection = normedMeanElevationDifference + Math.PI;
                            double azimuthMeasurementsDifference;
                            if (((normedMeanElevationDifference <= backsightingDirection) && (elevation1 >= normedMeanElevationDifference)) || ((normedMeanElevationDifference > backsightingDirection) && (elevation1 > normedMeanElevationDifference)))
                            {
                                azimuthMeasurementsDifference = AngleFunctions.ConvertToSignedRadian(-(meanElevationDifference + (Math.PI / 2.0)));
                            }
                            else
                            {
                                azimuthMeasurementsDifference = AngleFunctions.ConvertToSignedRadian(-(meanElevationDifference - (Math.PI / 2.0)));
                            }

                            candidatesEps1.Add(azimuthMeasurementsDifference);
                        }
                        else
                        {
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Stations {0} Target {1} elevations are not close to each other, could not calculate DeltaEl", stationMeasurements.Key, targetIndex);
                        }

                        //// Mu
                        bool aim2 = Math.Abs(AngleFunctions.ConvertToSignedRadian(azimuth1 - (Math.PI + azimuth2))) < this.longDistanceThreshold.Radian;

                        if (aim2)
                        {
                            double meanAzimuthDifference;
                            // The branch picks ±π so the difference lands near zero. Halving twice
                            // makes the candidate a quarter of the discrepancy. Example: az1 = 1.0
                            // and az2 = 1.0 − π + 4e-5 give (−4e-5)/2 = −2e-5, then −1e-5.
                            if (azimuth1 > azimuth2)
                            {
                                meanAzimuthDifference = AngleFunctions.ConvertToSignedRadian(((azimuth1 - (azimuth2 + Math.PI)) / 2.0));
                            }
                            else
                            {
                                meanAzimuthDifference = AngleFunctions.ConvertToSignedRadian(((azimuth1 - (azimuth2 - Math.PI)) / 2.0));
                            }

                            meanAzimuthDifference = meanAzimuthDifference / 2;

                            candidatesMu.Add(meanAzimuthDifference);
                        }
                        else
                        {
                            this.traceSource.TraceEvent(TraceEventType.Verbose, 0, "Stations {0} Target {1} azimuths are not close to each other, could not calculate Mu", stationMeasurements.Key, targetIndex);
                        }

                        targetIndex++;
                    }
                }
            }

            // Both lists need at least one entry; otherwise nothing is written and CalculateCaA
            // returns an empty list.
            if (candidatesEps1.Count == 0 || candidatesMu.Count == 0)
            {
                return false;
            }

            double candidateEps1Sum = 0;

            foreach (double cand in candidatesEps1)
            {
                double candidateEps1 = cand;
                candidateEps1Sum = candidateEps1Sum + candidateEps1;
            }

            double candidateEps1Mean = candidateEps1Sum / candidatesEps1.Count;

            double candidateMuSum = 0;

            foreach (double cand in candidatesMu)
            {
                double candidateMu = cand;
                candidateMuSum = candidateMuSum + candidateMu;
            }

            double candidateMuMean = candidateMuSum / candidatesMu.Count;

            KinParams newParams = this.kinModule.CorrectionParameters;
            // Both means are added as increments to the working module, and CalculateFastLambda1
            // then projects with the updated values.
            newParams.delElUserAtBaseTemperature += candidateEps1Mean;
            newParams.muUserAtBaseTemperature += candidateMuMean;
            this.kinModule.CorrectionParameters = newParams;

            return true;
        }

        /// <summary>
        /// Calculates the kinematic corrected center points corresponding to the measured or given stationary against a recalling Kin model.
        /// </summary>
        /// <param name="correctionParams"> New parameters, after CnA has done. </param>
        /// <returns> The recalculated target center points. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private List<CaARecalcTargetCenter> RecalculateTargetCenters(List<CaAKinematicParameterWithQuality> correctionParams)
        {
            List<CaARecalcTargetCenter> targetCenters = new List<CaARecalcTargetCenter>();
            // Starts from the working module, fast increments included, and overwrites only the
            // five angular parameters that appear in the list. With an empty list, the current
            // values are used unchanged.
            IPointKinModule newKin = this.kinModule.Clone();
            KinParams methodPrivateParams = newKin.CorrectionParameters;

            foreach (CaAKinematicParameterWithQuality param in correctionParams)
            {
                switch (param.Type)
                {
                    case CaAKinematicParameter.ParameterType.Lam1UserAtBaseTemperature:
                        methodPrivateParams.lam1UserAtBaseTemperature = param.Value;
                        break;
                    case CaAKinematicParameter.ParameterType.Lam2UserAtBaseTemperature:
                        methodPrivateParams.lam2UserAtBaseTemperature = param.Value;
                        break;
                    case CaAKinematicParameter.ParameterType.MuUserAtBaseTemperature:
                        methodPrivateParams.muUserAtBaseTemperature = param.Value;
                        break;
                    case CaAKinematicParameter.ParameterType.EpsUserAtBaseTemperature:
                        methodPrivateParams.epsUserAtBaseTemperature = param.Value;
                        break;
                    case CaAKinematicParameter.ParameterType.DelElUserAtBaseTemperature:
                        methodPrivateParams.delElUserAtBaseTemperature = param.Value;
                        break;
                }
            }

            newKin.CorrectionParameters = methodPrivateParams;

            foreach (KeyValuePair<int, SortedList<string, SortedList<Face, TiltReading>>> stationMeasurements in this.checkMeasurementsStation1)
            {
                int currentStationId = stationMeasurements.Key;
                foreach (KeyValuePair<string, SortedList<Face, TiltReading>> targetMeasurements in stationMeasurements.Value)
                {
                    string currentTargetName = targetMeasurements.Key;
                    // Every stored face reading is projected forward without TiltForward. The face
                    // in the result is the one KinLaserForward reports, not the key the reading
                    // was stored under.
                    foreach (KeyValuePair<Face, TiltReading> faceMeasurements in targetMeasurements.Value)
                    {
                        TiltReading mdata = faceMeasurements.Value;
                        OriVector oriVector = newKin.OriForward(Angle.FromRadian(mdata.X), Angle.FromRadian(mdata.Y), Distance.FromMeters(mdata.Z));
                        Tuple<SensorVector, Face> sensorVectorFace = newKin.KinLaserForward(oriVector);
                        this.traceSource.TraceEvent(TraceEventType.Information, 0, "Corrected St:{0} Tgt:{1} X={2} Y={3} Z={4}", currentStationId, currentTargetName, sensorVectorFace.Item1.X, sensorVectorFace.Item1.Y, sensorVectorFace.Item1.Z);
                        targetCenters.Add(new CaARecalcTargetCenter { StationId = currentStationId, TargetName = currentTargetName, CenterPoint = sensorVectorFace.Item1, Face = sensorVectorFace.Item2 });
                    }
                }
            }

            return targetCenters;
        }

        /// <summary>
        /// Closes the log file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Setting the path to null flushes and closes any open writer through the LogFile
            // setter. If no log was set, the path is already null and nothing happens.
            this.LogFile = null;
        }

        #endregion Methods

        #region Fields and Properties

        private readonly IPointKinModule systemOriginalKinModule;
        private readonly TraceSource traceSource = new TraceSource("CheckAndAdjustCalculator");
        /// <summary>
        /// Tolerance for how closely face-1 and face-2 angles must agree before a target counts in
        /// either fast estimate.
        /// </summary>
        private readonly Angle longDistanceThreshold = Angle.FromArcSec(60);

        /// <summary> System parameters </summary>
        public IPointKinModule kinModule;

        private string logFile;
        private StreamWriter streamLogFile;
        /// <summary>
        /// Filled by AddTarget with raw values, and emptied only by Reset. The fast estimates and
        /// the evaluation expect both faces for every target.
        /// </summary>
        private SortedList<int, SortedList<string, SortedList<Face, TiltReading>>> checkMeasurementsStation1;
        /// <summary>
        /// NaN until SetSecondStationSetup is called; together with the next three fields it forms
        /// the second station's setup.
        /// </summary>
        private double easting;
        private double northing;
        private double height;
        private double orientation;
        /// <summary>
        /// Reset by LeastSquareAdjustment and increased on each evaluation, for numbering the log
        /// output.
        /// </summary>
        private int iterationCount;
        private bool intermediateCheckSucceeded;
        private bool overallCheckSucceeded;

        #endregion Fields and Properties
    }
}

/*
 * Computes a station position and orientation from pairs of measured sensor vectors and known
 * backsight coordinates. The pairs are validated and any entry with a null side is dropped. Then
 * either a 3D Helmert transformation from one native library or a free-station Helmert adjustment
 * from another is run. The free-station path mirrors the measurements for an upside-down scanner
 * and turns the native outputs into a left-handed sensor coordinate with sigmas, kappa, omega and
 * phi. A solver failure or too few usable pairs yields null rather than an exception.
 */
namespace Alrinor.Scanning.ScanControl
{
  using System.Collections.Generic;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  using Alrinor.Scanning;
  using Alrinor.Scanning.Data;

  public class ResectionCalculator
  {
    /// <summary>
    /// The two arrays are paired by index and must have equal length of at most ten. Nulls inside
    /// them are allowed and skipped; for example, four pairs with one null backsight leave three
    /// usable pairs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static CalcResectionResult CalculateResection(SensorVector[] measuredCoordinates, Coordinate[] backsightCoordinates, bool use6ParameterMethod, bool upsideDown)
    {
      if (measuredCoordinates == null)
      {
        throw new System.ArgumentNullException("measuredCoordinates");
      }

      if (backsightCoordinates == null)
      {
        throw new System.ArgumentNullException("backsightCoordinates");
      }

      if (measuredCoordinates.Length != backsightCoordinates.Length)
      {
        throw new System.ArgumentException("backsightCoordinates");
      }

      if (measuredCoordinates.Length > 10)
      {
        throw new System.ArgumentException("too many backsightCoordinates");
      }

      if (use6ParameterMethod)
      {
        var helmertParams = new List<Helmert3dCalculator.Helmert3dParam>();

        // Tie coordinates map easting, northing and height to X, Y and Z, so the returned shifts
        // are read back in that order as easting, northing and height.
        for (int i = 0; i < measuredCoordinates.Length; ++i)
        {
          var tieCoordinate = backsightCoordinates[i];
          var srCoordinate = measuredCoordinates[i];
          if (tieCoordinate != null && srCoordinate != null)
          {
            helmertParams.Add(
              new Helmert3dCalculator.Helmert3dParam()
              {
                OrgX = tieCoordinate.Easting,
                OrgY = tieCoordinate.Northing,
                OrgZ = tieCoordinate.Height,
                MeasuredX = srCoordinate.X,
                MeasuredY = srCoordinate.Y,
                MeasuredZ = srCoordinate.Z
              });
          }
        }

        int numParams = helmertParams.Count;
        // Three usable pairs are needed here, against two for the free-station path below.
        if (numParams < 3)
        {
          return null;
        }

        Helmert3dCalculator.Helmert3dResult result;
        if (!Helmert3dCalculator.CalculateHelmert3d(helmertParams.ToArray(), helmertParams.Count, out result))
        {
          return null;
        }

        // The Sigma arguments are passed as easting, northing, height, kappa, omega and phi, an
        // order different from the native result struct, which lists omega, phi, kappa.
        var helmertSigma = new Sigma(result.SigmaEasting, result.SigmaNorthing, result.SigmaHeight, result.SigmaKappa, result.SigmaOmega, result.SigmaPhi);
        var helmertResult = new CalcResectionResult();
        helmertResult.Coordinate = Coordinate.FromEastingNorthingHeight(CoordinateType.SensorLeftHanded, result.ShiftX, result.ShiftY, result.ShiftZ, helmertSigma, "", "");
        helmertResult.Kappa = result.Kappa;
        helmertResult.Omega = result.Omega;
        helmertResult.Phi = result.Phi;
        return helmertResult;
      }

      // use 4 bit flags (0x1 - position, 0x2 - orientation, 0x4 - scale, 0x8 - height)
      const Free.CalcFreeStationT flags = Free.CalcFreeStationT.CALC_Position | Free.CalcFreeStationT.CALC_Orientation | Free.CalcFreeStationT.CALC_Height;

      var points = new List<Free.CoordDim3>();
      var measData = new List<Free.MeasData>();
      int numObs = 0;
      const double refractionCoff = 0.0;
      const double instHeight = 0.0;
      const double t02 = 0.0;

      Free.HeightWeightingMethodT method = Free.HeightWeightingMethodT.HW_SquareDistance;
      /*
       * there is some strange behaviour with the scanner rotated.
       * Imagine there is a right hand coordinate system.
       * n = northing,  e = easting,  h = height,  k = rotation
       * unrotated
       * n = 0, e = 0, h = 0 k = 0
       *        ^ N
       *        |
       *        |
       * W <--- + ---> E
       *        |
       *        |
       *        V S
       * scanner outside (turned by 180 degree)
       * n = 0, e = 0, h = 0 k = 0
       *        ^ N
       *        |
       *        |
       * E <--- + ---> W
       *        |
       *        |
       *        V S
       * result is completly mirrored in easting direction
      */

      int o = upsideDown ? -1 : 1;
      // The factor o flips X and Z for an upside-down scanner while Y keeps its sign; for example,
      // a measured (1, 2, 3) becomes (-1, 2, -3).
      for (int i = 0; i < measuredCoordinates.Length; ++i)
      {
        var tieCoordinate = backsightCoordinates[i];
        var srCoordinate = measuredCoordinates[i] == null ? null : SensorVector.FromXYZ(o * measuredCoordinates[i].X, measuredCoordinates[i].Y, o * measuredCoordinates[i].Z);
        if (tieCoordinate != null && srCoordinate != null)
        {
          points.Add(new Free.CoordDim3() { Northing = tieCoordinate.Northing, Easting = tieCoordinate.Easting, Height = tieCoordinate.Height });
          // Each observation carries the horizontal angle, horizontal distance and height
          // difference of the mirrored vector, while slope distance and vertical angle are passed
          // as NaN.
          measData.Add(
            new Free.MeasData()
            {
              HzAngle = srCoordinate.Direction.Az,
              HeightDiff = srCoordinate.Z,
              HzDistance = srCoordinate.HorizontalDistance,
              InstrumentHeight = instHeight,
              PpmHeightReduction = 0.0,
              PpmProjection = 0.0,
              ReflectorHeight = 0.0,
              RefractionCoeff = refractionCoff,
              SlopeDistance = double.NaN,
              VAngle = double.NaN
            });
          // numObs rises together with points, so it always equals numPoints and sizes the
          // residual arrays below.
          ++numObs;
        }
      }

      int numPoints = points.Count;
      if (numPoints < 2)
      {
        return null;
      }

      Free.CoordDim3 station;
      double orient = 0.0;
      double kappa = 0.0;
      double sigmaOrient = 1.0;
      // The residual and t02 arrays are allocated here with one slot per observation for the
      // native function to fill; their contents are not read afterwards.
      var residual = new Free.Residual[numObs];
      var residualZ = new Free.Residual[numObs];
      var residualDist = new Free.Residual[numObs];
      var orientationT02 = new double[numObs];
      var positionT02 = new double[numObs];
      var elem = new Free.Qmatrix();
      // Only GMAT_RC_OK counts as success. Every other return code, including the solution-count
      // codes, yields null.
      if (Free.CalcFreeStationHelmert(out station, ref elem, ref orient, ref kappa, residual, residualZ, residualDist, orientationT02, positionT02, ref sigmaOrient, measData.ToArray(), points.ToArray(), (short)numPoints, t02, flags, method) != Free.GMAT_RcT.GMAT_RC_OK)
      {
        return null;
      }

      // Each sigma is the square root of a diagonal element of the Qmatrix; Elem22 feeds the
      // easting sigma and Elem11 the northing one.
      var sigx = System.Math.Sqrt(elem.Elem22);
      var sigy = System.Math.Sqrt(elem.Elem11);
      var sigz = System.Math.Sqrt(elem.Elem33);

      // The fourth Sigma slot receives the kappa returned by the solver, and the omega and phi
      // sigmas are zero.
      var sigma = new Sigma(sigx, sigy, sigz, kappa, 0.0, 0.0);
      var calcResectionResult = new CalcResectionResult();
      calcResectionResult.Coordinate = Coordinate.FromEastingNorthingHeight(CoordinateType.SensorLeftHanded, station.Easting, station.Northing, station.Height, sigma, "", "");
      // For an upside-down scanner the orientation sign is reversed and phi is set to pi, matching
      // the mirroring applied to the measurements. Otherwise kappa is the orientation and phi is
      // zero.
      calcResectionResult.Kappa = upsideDown ? -orient : orient;
      calcResectionResult.Omega = 0.0;
      calcResectionResult.Phi = upsideDown ? System.Math.PI : 0.0;
      return calcResectionResult;
    }

    /// <summary>
    /// P/Invoke declarations for the free-station solver in GeoMath.dll. The structs use the
    /// default sequential layout, so their field order and types (doubles, single-precision
    /// Qmatrix, ushort flag) must stay as the native side expects.
    /// </summary>
    private class Free
    {
      [DllImport("GeoMath.dll", EntryPoint = "CalcFreeStationHelmert", CallingConvention = CallingConvention.Cdecl)]
      public static extern GMAT_RcT CalcFreeStationHelmert(
        out CoordDim3 station,
        ref Qmatrix qmatrix,
        ref double orientation,
        ref double kappa,
        Residual[] residuals,
        Residual[] residualsHeight,
        Residual[] residualsDistance,
        double[] orientationT02,
        double[] positionT02,
        ref double sigmaOrientation,
        MeasData[] measData,
        CoordDim3[] points,
        short numPoints,
        double t02,
        CalcFreeStationT flags,
        HeightWeightingMethodT heightWeightingMethod = HeightWeightingMethodT.HW_SquareDistance);

      public enum CalcFreeStationT : int
      {
        CALC_Position = 1,
        CALC_Orientation = 2,
        CALC_Scale = 4,
        CALC_Height = 8,
      }

      public struct CoordDim3
      {
        public double Northing;
        public double Easting;
        public double Height;
      }

      /// <summary>
      /// These are the return codes of the native call, and CalculateResection compares only
      /// against GMAT_RC_OK.
      /// </summary>
      public enum GMAT_RcT : int
      {
        GMAT_RC_OK = 0,
        GMAT_TooManyIterations = 1,
        GMAT_SingularMatrix = 2,
        GMAT_NoProvisionalValues = 3,
        GMAT_IdenticalTiePoints = 4,
        GMAT_SetupEqualsTiePoint = 5,
        GMAT_NoSolution = 6,
        GMAT_OneSolution = 7,
        GMAT_TwoSolutions = 8,
        GMAT_HeightSolution = 9,
        GMAT_2DSolution = 10,
        GMAT_3DSolution = 11,
        GMAT_TooFewObservations = 12,
        GMAT_PlausibilityError = 13,
        GMAT_IdenticalPoints = 14,
        GMAT_DifferentPoints = 15,
        GMAT_NotComparable = 16,
        GMAT_NoCoordSys = 17,
        GMAT_PrjPointOutside = 18,
        GMAT_GeoidPointOutside = 19,
        GMAT_CscsPointOutside = 20,
        GMAT_ConversionFailed = 21,
        GMAT_AzimuthNotDefined = 22,
        GMAT_DistanceTooLarge = 23,
        GMAT_BadHeightQuality = 24,
        GMAT_IVPARAM = 25,
      }

      public enum HeightWeightingMethodT : int
      {
        HW_Distance = 0,
        HW_SquareDistance = 1,
      }

      public struct MeasData
      {
        public double HzAngle;
        public double VAngle;
        public double HzDistance;
        public double SlopeDistance;
        public double ReflectorHeight;
        public double HeightDiff;
        public double PpmHeightReduction;
        public double PpmProjection;
        public double RefractionCoeff;
        public double InstrumentHeight;
      }

      public struct Qmatrix
      {
        public float Elem11;
        public float Elem12;
        public float Elem13;
        public float Elem22;
        public float Elem23;
        public float Elem33;
      }

      public struct Residual
      {
        public double Value;
        public ushort Flag;
      }
    }

    /// <summary>
    /// P/Invoke wrapper for the 3D Helmert solver in GeoMathLib2.dll; a false return is turned into
    /// null by CalculateResection.
    /// </summary>
    private class Helmert3dCalculator
    {
      [DllImport("GeoMathLib2.dll", EntryPoint = "CalculateHelmert3d", CallingConvention = CallingConvention.Cdecl)]
      public static extern bool CalculateHelmert3d(Helmert3dParam[] parameters, int count, out Helmert3dResult result);

      /// <summary>
      /// Each entry pairs a known Org point with its measured counterpart, and CalculateResection
      /// leaves HeightInclOffset at its default of zero.
      /// </summary>
      public struct Helmert3dParam
      {
        public double OrgX;
        public double OrgY;
        public double OrgZ;
        public double HeightInclOffset;
        public double MeasuredX;
        public double MeasuredY;
        public double MeasuredZ;
      }

      public struct Helmert3dResult
      {
        public double ShiftX;
        public double ShiftY;
        public double ShiftZ;
        public double Omega;
        public double Phi;
        public double Kappa;
        public double SigmaEasting;
        public double SigmaNorthing;
        public double SigmaHeight;
        public double SigmaOmega;
        public double SigmaPhi;
        public double SigmaKappa;
      }
    }
  }
}

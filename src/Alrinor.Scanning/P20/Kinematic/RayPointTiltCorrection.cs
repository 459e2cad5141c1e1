/*
 * Rotates sensor vectors between a B frame and a G frame using a 3×3 matrix built from the
 * correction parameters and the current tilt. Assigning Tilt, or a TemperatureChanged event from
 * the parameters, rebuilds both matrices and then raises TiltChanged. TiltCorrection multiplies by
 * MatrixB2G, and InverseTiltCorrection multiplies by its transpose.
 */
using Alrinor.Scanning.Mathematics;
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.P20.Kinematic
{
  using Vector = Alrinor.Scanning.Mathematics.Vector;

  /// <summary>
  /// tilt module for directions and points (two vectors)
  /// </summary>
  public class RayPointTiltCorrection
  {
    /// <summary>
    /// Shared with whoever raises its TemperatureChanged event. This instance subscribes in the
    /// constructor and never unsubscribes.
    /// </summary>
    private readonly KinematicsCorrectionParameters myKinParam;
    private Tilt myTilt;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public RayPointTiltCorrection(KinematicsCorrectionParameters corrections)
    {
      myKinParam = corrections;
      // The parameters must already be stored at this point, because the setter immediately calls
      // myCalcMatrix, which reads them. Assigning here also builds both matrices before any other
      // member can be used.
      this.Tilt = Tilt.OutOfRange;
      myKinParam.TemperatureChanged += myTemperatureChanged;
    }

    public Tilt Tilt
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return myTilt; }

      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        myTilt = value;
        // Recomputes both matrices and raises TiltChanged every time, even if the same tilt is
        // assigned again.
        myTemperatureChanged();
      }
    }

    public event Action TiltChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void myTemperatureChanged()
    {
      this.MatrixB2G = myCalcMatrix();
      // The transpose is the reverse mapping only as long as MatrixB2G is orthogonal.
      this.MatrixG2B = MatrixB2G.Transpose();

      if (TiltChanged != null)
        TiltChanged();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorVector TiltCorrection(SensorVector sensorVectorBFrame)
    {
      // The Vector and matrix results are indexed from 1, as the reads of elements 1 to 3 below
      // show.
      var directionB = Vector.FromValues(new double[] { sensorVectorBFrame.X, sensorVectorBFrame.Y, sensorVectorBFrame.Z });
      var directionG = MatrixB2G * directionB;
      return SensorVector.FromXYZ(directionG[1], directionG[2], directionG[3]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public SensorVector InverseTiltCorrection(SensorVector sensorVectorGFrame)
    {
      // Mirrors TiltCorrection, but multiplies by MatrixG2B.
      var directionG = Vector.FromValues(new double[] { sensorVectorGFrame.X, sensorVectorGFrame.Y, sensorVectorGFrame.Z });
      var directionB = MatrixG2B * directionG;
      return SensorVector.FromXYZ(directionB[1], directionB[2], directionB[3]);
    }

    public Matrix MatrixG2B
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      private set;
    }

    public Matrix MatrixB2G
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;

      [MethodImpl(MethodImplOptions.NoInlining)]
      private set;
    }
      
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Matrix myCalcMatrix()
    {
      // Temperature-related rotation parameters
      var e1 = Vector.FromValues(new double[] { Math.Cos(myKinParam.Mu), Math.Sin(myKinParam.Mu), 0 });

      // rotation matrix describing the actual (=temperature corrected) zero tilt position
      var m0lam1 = Math.Cos(myKinParam.Lam1);
      // h1 has unit length for any Lam1 and Lam2, because the sum of its squared components
      // reduces to cos²Lam1 + sin²Lam1. For example, Lam1 = Lam2 = 0 gives h1 = (1, 0, 0).
      var m0lam2 = Math.Sin(myKinParam.Lam1);
      var m0nu1 = Math.Cos(myKinParam.Lam2);
      var m0nu2 = Math.Sin(myKinParam.Lam2);

      var h1 = Vector.FromValues(new double[] { m0lam1 * m0nu1, m0lam2, -m0lam1 * m0nu2 });
      // e1 is a unit vector, so this reflects h1 across the plane perpendicular to e1. For
      // example, with Mu = 0 and h1 = (1, 0, 0), the dot product is 1 and h2 = (−1, 0, 0).
      var h2 = h1 - 2.0 * (e1 * h1) * e1;

      // build an orthonormal frame from h2 and the x-z-plane direction h3
      var h3 = Vector.FromValues(new double[] { Math.Cos(myKinParam.Eps), 0, Math.Sin(myKinParam.Eps) });
      var e2 = h3.Cross(h2) / (h3.Norm() * h2.Norm());
      var e3 = e2.Cross(h3);

      // apply the tilt rotated to azimuth zero
      var tilt = myTilt.RotateToAz(Angle.Zero);
      // e4 lies in the span of e2 and e3, both of which are perpendicular to h3. With zero tilt,
      // e4 is the zero vector.
      var e4 = e3 * Math.Sin(tilt.Length) + e2 * Math.Sin(tilt.Cross);

      // Calculate matrix
      var s0 = Math.Sqrt(1.0 - e4.NormSquare());
      // Requires e4.NormSquare() ≤ 1; beyond that the square root yields NaN. With zero tilt, s0 =
      // 1 and hh = h3 = (cos Eps, 0, sin Eps).
      var hh = e4 + s0 * h3;
      // If hh has no x or y component, n1n2 is zero and n1 and n2 become NaN. With zero tilt and
      // Eps = 0, n1n2 = 1, n1 = 0 and n2 = −1.
      var n1n2 = Math.Sqrt(hh[1] * hh[1] + hh[2] * hh[2]);
      var n1 = hh[2] / n1n2;
      var n2 = -hh[1] / n1n2;
      var m11 = (1 - hh[3]) * n1 * n1;
      var m12 = (1 - hh[3]) * n2 * n1;
      var m22 = (1 - hh[3]) * n2 * n2;
      // The third row equals hh. The third component of a mapped vector is therefore its dot
      // product with hh.
      return new Matrix(new double[,]
      {
        { hh[3] + m11, m12, -hh[1] },
        { m12, hh[3] + m22, -hh[2] },
        { hh[1], hh[2], hh[3] }
      });
    }
  }
}

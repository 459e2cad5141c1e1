/*
 * Computes lens-distortion displacement for 2×1 points and inverts it. The forward model in
 * DistortionFunction is k(r)·p with k = (CP0·r + CP1·r²)/(1 + CQ0·r + CQ1·r²), plus, when A or B
 * is nonzero, (A·p)/(1 + B·p) times p turned a quarter turn. DistortionDisplacement evaluates the
 * model directly, and UnDistortPoint solves distorted = p + f(p) for p by Newton steps using
 * DistortionJacobian. Points whose norm is at most 0.1 × CameraPixelSize get zero displacement or
 * are returned as given; others are scaled by 1000 before the model and back by 1000 after.
 */
#region Namespace Information
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Mathematics;
#endregion

namespace Alrinor.Scanning.P20.Kinematic
{
    public class OpticalDistortion : IDisposable
    {
        #region <LocalFields>
        /// <summary>
        /// Read by the calculations here, never written.
        /// </summary>
        private KinematicsCorrectionParameters m_correctPara;
        #endregion

        #region Constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public OpticalDistortion(KinematicsCorrectionParameters correctionParameters)
        {
            m_correctPara = correctionParameters;
        }

        #endregion // Constructor

        #region <Methods>

        // Calculate displacement due to optical distortion.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] DistortionDisplacement(double[,] undistoredPoint)
        {
            double emax = 0.1;  // for the function
            // The threshold is compared with the unscaled input: with CameraPixelSize 0.005, a
            // point of norm 0.0004 is under 0.0005 and gets zero displacement.
            double minNorm = emax*m_correctPara.CameraPixelSize;
            double[,] displacementInmm;
            double[,] displacement;
            
            double pointNorm = MatrixFunctions.Norm(undistoredPoint);

            // in case we are at the image center
            if (minNorm >= pointNorm) 
            {
                // A new 2×1 array is all zeros, so no displacement is applied near the origin.
                displacement = new double[2, 1];
                return displacement;
            }
      
            // Here the eqaution is "distorted = undistored + DistortionFunction(undistored)"
           
            double[,] undistoredInmm = new double[2, 1];
            // The coefficients work on values 1000 times the input, so the point is scaled up here
            // and the displacement scaled back down below.
            undistoredInmm[0, 0] = undistoredPoint[0, 0] * 1000;
            undistoredInmm[1, 0] = undistoredPoint[1, 0] * 1000;
            displacementInmm = DistortionFunction(undistoredInmm);

            double[,] distoredInRad = new double[2, 1];
            distoredInRad[0, 0] = displacementInmm[0, 0] / 1000;
            distoredInRad[1, 0] = displacementInmm[1, 0] / 1000;
            // Only the displacement is returned; the caller adds it to the point.
            displacement = distoredInRad;
            
            return displacement;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[,] DistortionFunction(double[,] point)
        {
            // No copy is made; the point is only read, so the caller's array is untouched.
            double[,] undistorted = point;

            // Here we calculate the coefficient "k" as formulated into the relation
            // "distored = undistored + k*undistored".
            double radius = MatrixFunctions.Norm(undistorted);
            double[,] undistoredUtPow = new double[,] {{radius}, {radius * radius}};
            // CP and CQ are read as column vectors weighting r and r²; e.g. CP = (0.01, 0.002), CQ
            // = (0, 0), r = 5 gives k = (0.05 + 0.05)/1 = 0.1, so the displacement is 0.1·p.
            double numerator = (MatrixFunctions.Multiply(MatrixFunctions.Transpose(m_correctPara.CP), undistoredUtPow))[0, 0];
            double denominator = 1 + (MatrixFunctions.Multiply(MatrixFunctions.Transpose(m_correctPara.CQ), undistoredUtPow))[0, 0];
            double[,] distoredkp = MatrixFunctions.Multiply(numerator / denominator, undistorted);

            // Below we start to calculate the second term of the equation: 
            // "k*d = (a  -1)... due to line-of-sigh scale and astimgatism  "
            //  *------(b  c)-- due to line-of-sigh scale and astimgatism  "
            if (m_correctPara.A[0, 0] != 0 || m_correctPara.A[1, 0] != 0 || m_correctPara.B[0, 0] != 0 || m_correctPara.B[1, 0] != 0)
            {
                double tangentialNumerator = (MatrixFunctions.Multiply(MatrixFunctions.Transpose(m_correctPara.A), undistorted))[0, 0];
                double tangentialDenominator = 1 + (MatrixFunctions.Multiply(MatrixFunctions.Transpose(m_correctPara.B), undistorted))[0, 0];
                // The matrix maps (x, y) to (y, −x), at right angles to the radial term; the check
                // above skips this term when A and B are both zero.
                distoredkp = MatrixFunctions.Add(distoredkp, MatrixFunctions.Multiply(tangentialNumerator / tangentialDenominator, MatrixFunctions.Multiply(new double[,] {{0, 1}, {-1, 0}}, undistorted)));
            }
            return distoredkp;

        }
        // Calculate Undistored CameraPoint (Rad)IAW Distorted CameraPoint (Rad)
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] UnDistortPoint(double[,] distoredPoint)
        {
            double emax = 0.1;  //  in rad
            double minNorm = emax*m_correctPara.CameraPixelSize;
            double pointNorm = MatrixFunctions.Norm(distoredPoint);

            if (minNorm >= pointNorm)      // in case the image center
            {
                // Points this close to the origin come back as the same array, not a copy.
                return distoredPoint;
            }
            // turn point into um Here the eqaution is "distorted = undistored + DistortionFunction(undistored)"
            double[,] distoredInUm = new double[,] {{distoredPoint[0, 0] * 1000}, {distoredPoint[1, 0] * 1000}};
            // Set initial guess for undistored point
            double[,] undistored = new double[,] {{distoredInUm[0, 0]}, {distoredInUm[1, 0]}};

            double[,] displacement;
            int iteration;

            int maxIteration = 3;
            // Runs exactly four Newton steps (iteration 0 through 3) with no convergence test,
            // starting from the distorted point itself as the guess.
            for (iteration = 0; iteration <= maxIteration; iteration++)
            {
                displacement = DistortionFunction(undistored);
                double[,] jacobian = DistortionJacobian(undistored);
                // Residual of distorted = p + f(p) at the current guess.
                double[,] error = MatrixFunctions.Subtract(distoredInUm, MatrixFunctions.Add(undistored, displacement));
                // adding identity matrix by hand
                jacobian = MatrixFunctions.Add(jacobian, MatrixFunctions.Eye(2));

                // The step solves (J + I)·Δ = error with the 2×2 inverse written out; this factor
                // is 1/(−det), and the sign is undone in the updates below. Example: all
                // coefficients zero gives J + I = I, factor −1, zero error, so the guess stays at
                // the distorted point.
                double inverseDeterminant = 1 / (jacobian[0, 1] * jacobian[1, 0] - jacobian[0, 0] * jacobian[1, 1]);

                undistored[0, 0] = undistored[0, 0] + inverseDeterminant*(-jacobian[1, 1]*error[0, 0] + jacobian[0, 1]*error[1, 0]);
                undistored[1, 0] = undistored[1, 0] + inverseDeterminant*(jacobian[1, 0]*error[0, 0] - jacobian[0, 0]*error[1, 0]);
            }

            // Scales back down by 1000 to match the input.
            double[,] undistorededInRad = new double[,]{ { undistored[0, 0]/1000 }, { undistored[1, 0]/1000 }};
            return undistorededInRad;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private double[,] DistortionJacobian(double[,] point)
        {
            double[,] undistorted = point;

            // first turn into polar:
            double radius = MatrixFunctions.Norm(undistorted);
            // With exponents (1, 2) this gives the r-derivative of the numerator, CP0 + 2·CP1·r;
            // the same pattern with CQ gives the denominator's derivative.
            double[,] radiusPowers = new double[,] {{1}, {radius}};
            double[,] exponents = new double[,] {{1}, {2}};
            double[,] radialDerivative = MatrixFunctions.Multiply(MatrixFunctions.Transpose(MatrixFunctions.MultiplyByElement(exponents, m_correctPara.CP)), radiusPowers);
            double[,] polynomial = new double[,] {{1}, {radius}, {radius*radius}};
            double[,] denominator = MatrixFunctions.Multiply(new double[,] {{1, m_correctPara.CQ[0, 0], m_correctPara.CQ[1, 0]}}, polynomial);
            double[,] numerator = MatrixFunctions.Multiply(new double[,] {{0, m_correctPara.CP[0, 0], m_correctPara.CP[1, 0]}}, polynomial);
            double[,] radialFactor = MatrixFunctions.DivideByElement(numerator, denominator);
            // After this, radialDerivative holds N′ − k·D′, which equals D·dk/dr, so the division
            // by D and r below yields dk/dr divided by r.
            radialDerivative = MatrixFunctions.Subtract(radialDerivative, MatrixFunctions.MultiplyByElement(radialFactor, MatrixFunctions.Multiply(MatrixFunctions.Transpose(MatrixFunctions.MultiplyByElement(exponents, m_correctPara.CQ)), radiusPowers)));
            // scale is 1/(1 + B·p); when B is zero it stays 1, which is that same value.
            double scale = 1.0;
            if (m_correctPara.B[0, 0] != 0 || m_correctPara.B[1, 0] != 0)
            {
                scale = scale/(1 + m_correctPara.B[0, 0]*undistorted[0, 0] + m_correctPara.B[1, 0]*undistorted[1, 0]);
            }

            double tangentialFactor = scale*(m_correctPara.A[0, 0]*undistorted[0, 0] + m_correctPara.A[1, 0]*undistorted[1, 0]);
            double[,] normalizedPoint = MatrixFunctions.DivideByElement(undistorted, new[,] {{denominator[0, 0]}, {denominator[0, 0]}});

            // A guess exactly at the origin makes this non-finite.
            double derivativeOverRadius = radialDerivative[0, 0]/radius;

            // Each entry adds k on the diagonal, dk/dr · x_i·x_j / r through the last product, and
            // terms from the A/B factor built from tangentialFactor and scale.
            double j11 = radialFactor[0, 0] + scale*undistorted[1, 0]*(m_correctPara.A[0, 0] - tangentialFactor*m_correctPara.B[0, 0]) + derivativeOverRadius*normalizedPoint[0, 0]*undistorted[0, 0];
            double j12 = -tangentialFactor - scale*undistorted[0, 0]*(m_correctPara.A[0, 0] - tangentialFactor*m_correctPara.B[0, 0]) + derivativeOverRadius*normalizedPoint[1, 0]*undistorted[0, 0];
            double j21 = tangentialFactor + scale*undistorted[0, 0]*(m_correctPara.A[1, 0] - tangentialFactor*m_correctPara.B[1, 0]) + derivativeOverRadius*normalizedPoint[0, 0]*undistorted[1, 0];
            double j22 = radialFactor[0, 0] - scale*undistorted[0, 0]*(m_correctPara.A[1, 0] - tangentialFactor*m_correctPara.B[1, 0]) + derivativeOverRadius*normalizedPoint[1, 0]*undistorted[1, 0];

            double[,] jacobian = new[,] {{j11, j12}, {j21, j22}};
            return jacobian;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Nothing here needs releasing; Dispose only tells the runtime to skip the finalizer.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The finalizer only calls Dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        ~OpticalDistortion()
        {
            Dispose();
        }
        #endregion // Methods
    }
}

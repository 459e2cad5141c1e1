/*
 * Computes, for one image-center azimuth and elevation, a position vector, a 3×3 rotation and an
 * hP vector from a stored set of kinematic correction parameters. Calculate chains the static
 * builders. It builds EM_S from elevation and Mu, a 2×2 elevation rotation D, and EP_S from EM_S
 * and D-transformed EhPI. It also builds ES_B from azimuth and Eps, and that last matrix carries
 * both the position vector and EP_S into the outputs. Each builder is pure and depends only on its
 * arguments.
 */
using System;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.P20;

namespace Alrinor.Scanning.P20.Kinematic
{
    using System.Runtime.CompilerServices;
    
    public class PinholeCameraProjection
    {
        /// <summary>
        /// Supplies every offset, angle and matrix that Calculate reads.
        /// </summary>
        private KinematicsCorrectionParameters correctionParameters;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PinholeCameraProjection(KinematicsCorrectionParameters correctionParams)
        {
            this.correctionParameters = correctionParams;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Calculate(double imageCenterAzimuthOri, double imageCenterElevationOri, out double[,] vectorZsB, out double[,] matrixEP_B, out double[,] hP)
        {
            Func<double[,], double[,], double[,]> function = MatrixFunctions.Multiply;
            Func<double[,], double[,], double[,]> function2 = MatrixFunctions.Multiply;
            Func<double[,], double[,], double[,]> function4 = MatrixFunctions.Add;
            double[,] matrixEM_S = PinholeCameraProjection.CalcualteMatrixEM_S(imageCenterElevationOri, this.correctionParameters.Mu);
            // Multiplies ZsM_ by EM_S. Mox is then added to the first component of the result, so
            // that offset applies after the EM_S rotation.
            double[,] vectorZsS = function(matrixEM_S, this.correctionParameters.ZsM_);
            vectorZsS[0, 0] += this.correctionParameters.Mox;
            // D is a 2×2 rotation by elevation; at elevation 0 it is the identity.
            double[,] matrixDTransposed = MatrixFunctions.Transpose(PinholeCameraProjection.CalcualteMatrixD(imageCenterElevationOri));
            double[,] matrixA = function2(matrixDTransposed, this.correctionParameters.EhPI);
            // Transposing the already transposed D gives D back, so hP = OP + D·RP.
            hP = MatrixFunctions.Add(this.correctionParameters.OP, function2(MatrixFunctions.Transpose(matrixDTransposed), this.correctionParameters.RP));
            // EP_S gets matrixA, which is Dᵀ·EhPI, as its EhPI argument rather than the raw
            // parameter.
            double[,] matrixEP_S = PinholeCameraProjection.CalcualteMatrixEP_S(this.correctionParameters.EX_M_Matrix, matrixA, matrixEM_S, this.correctionParameters.Sig_Cam);
            double[,] matrixES_B = RayPointKinematics.GenerateESBMatrix(imageCenterAzimuthOri, this.correctionParameters.Eps);
            // EP_B = ES_B·EP_S.
            matrixEP_B = function(matrixES_B, matrixEP_S);
            double[,] matrixA2 = matrixES_B;
            double[,] matrixB = vectorZsS;
            // Soy is added to the second component before the ES_B rotation, unlike Mox, which is
            // added after the EM_S rotation. The result is vectorZsB = ES_B·(ZsS + [0, Soy, 0]ᵀ).
            double[,] soyOffset = new double[3, 1];
            soyOffset[1, 0] = this.correctionParameters.Soy;
            vectorZsB = function2(matrixA2, function4(matrixB, soyOffset));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[,] CalcualteMatrixEM_S(double imageCenterElevation, double mu)
        {
            double cosElevation = Math.Cos(imageCenterElevation);
            double sinElevation = Math.Sin(imageCenterElevation);
            double cosMu = Math.Cos(mu);
            double sinMu = Math.Sin(mu);
            return new double[,]
            {
                {
                    0.0,
                    sinMu,
                    cosMu
                },
                {
                    -sinElevation,
                    -cosMu * cosElevation,
                    sinMu * cosElevation
                },
                {
                    cosElevation,
                    -cosMu * sinElevation,
                    sinMu * sinElevation
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[,] CalcualteMatrixD(double imageCenterOriElevation)
        {
            double cosElevation = Math.Cos(imageCenterOriElevation);
            double sinElevation = Math.Sin(imageCenterOriElevation);
            return new double[,]
            {
                {
                    cosElevation,
                    sinElevation
                },
                {
                    -sinElevation,
                    cosElevation
                }
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double[,] CalcualteMatrixEP_S(double[,] matirxEX_M_, double[,] matrixEhPI, double[,] matrixEM_S, double sig_Cam)
        {
            double[,] upperLeft = MatrixFunctions.Multiply(new double[,]
            {
                {
                    matirxEX_M_[0, 0],
                    matirxEX_M_[0, 1]
                },
                {
                    matirxEX_M_[1, 0],
                    matirxEX_M_[1, 1]
                }
            }, matrixEhPI);
            double[,] upperRight = MatrixFunctions.Multiply(-sig_Cam, new double[,]
            {
                {
                    matirxEX_M_[0, 2]
                },
                {
                    matirxEX_M_[1, 2]
                }
            });
            double[,] lowerLeft = MatrixFunctions.Multiply(new double[,]
            {
                {
                    -matirxEX_M_[2, 0],
                    -matirxEX_M_[2, 1]
                }
            }, matrixEhPI);
            // Rotates the assembled block by EM_S.
            double[,] product = MatrixFunctions.Multiply(matrixEM_S, new double[,]
            {
                {
                    upperLeft[0, 0],
                    upperLeft[0, 1],
                    upperRight[0, 0]
                },
                {
                    upperLeft[1, 0],
                    upperLeft[1, 1],
                    upperRight[1, 0]
                },
                {
                    lowerLeft[0, 0],
                    lowerLeft[0, 1],
                    sig_Cam * matirxEX_M_[2, 2]
                }
            });
            // Negates the second and third columns of the product, which is the same as
            // right-multiplying it by diag(1, -1, -1).
            return new double[,]
            {
                {
                    product[0, 0],
                    -product[0, 1],
                    -product[0, 2]
                },
                {
                    product[1, 0],
                    -product[1, 1],
                    -product[1, 2]
                },
                {
                    product[2, 0],
                    -product[2, 1],
                    -product[2, 2]
                }
            };
        }
    }
}

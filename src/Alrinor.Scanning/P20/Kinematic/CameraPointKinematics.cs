#region Namespace Information
using System;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Mathematics;
#endregion

namespace Alrinor.Scanning.P20.Kinematic
{
    public class CameraPointKinematics
    {
        #region <LocalVaribales>
        private KinematicsCorrectionParameters m_correctionParams;
        private OpticalDistortion m_opticalDistortion;
        #endregion

        #region <Constructor>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CameraPointKinematics(KinematicsCorrectionParameters correctionParams, OpticalDistortion opticalDistortion)
        {
            m_correctionParams = correctionParams;
            m_opticalDistortion = opticalDistortion;
        }

        #endregion // Constructor

        #region <Methods>

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void PixelToPoint(double[,] pixelCoordinates, double[,] imageCenterOri, out double[,] pB0, out double[,] lB)
        {
            double[,] pixel = new[,] { { pixelCoordinates[0, 0] }, { pixelCoordinates[1, 0] } };
            double[] imageCenterPri = {imageCenterOri[0, 0], imageCenterOri[1, 0]};
            double eps = m_correctionParams.Eps;
            double miu = m_correctionParams.Mu;
            double Mox = m_correctionParams.Mox;
            double Soy = m_correctionParams.Soy;
            double[,] Z0 = m_correctionParams.Z_;
            double CPara = m_correctionParams.C_;
            double[,] CR = m_correctionParams.RX;

            pixel = MatrixFunctions.Subtract(pixel, CR);

            double coseps = Math.Cos(eps);
            double sineps = Math.Sin(eps);
            double cosay = Math.Cos(imageCenterPri[0]);
            double sinay = Math.Sin(imageCenterPri[0]);
            double cosmiu = Math.Cos(miu);
            double sinmiu = Math.Sin(miu);
            double cosby = Math.Cos(imageCenterPri[1]);
            double sinby = Math.Sin(imageCenterPri[1]);

            //I tested the type of the EP_M_Matrix, the direction of its third row and third column
            //are different from other two rows and other two columns, which has little relation with
            //the angular offset of the image center, especially when the angular offset is small.
            //I guess the reference eyepoint coordinate system is different from the camera base coordinate
            //system in X and Y, i.e., the Xc to Yr and Yc to Xr, and the direction of Zc is the same as Zr,
            //which may have an affect on what people expect to create the coordinate system of the reference eyepoint.
            //While it has no effect on the relationship between corresponding points in the two images whose
            //coordinate systems are Xc Yc Zc and Xr Yr Zr because we do not use the matrix to calculate the
            //image center, therefore, what we need here is just change the sign of the third row and third column.
            double[,] EP_M_Matrix = m_correctionParams.EX_M_Matrix;
            EP_M_Matrix[2, 0] *= -1;
            EP_M_Matrix[2, 1] *= -1;
            EP_M_Matrix[2, 2] *= -1;

            double[] Mod = new double[3];
            Mod[0] = EP_M_Matrix[0, 0] * Z0[0, 0] + EP_M_Matrix[0, 1] * Z0[1, 0] + EP_M_Matrix[0, 2] * Z0[2, 0];
            Mod[1] = EP_M_Matrix[1, 0] * Z0[0, 0] + EP_M_Matrix[1, 1] * Z0[1, 0] + EP_M_Matrix[1, 2] * Z0[2, 0];
            Mod[2] = EP_M_Matrix[2, 0] * Z0[0, 0] + EP_M_Matrix[2, 1] * Z0[1, 0] + EP_M_Matrix[2, 2] * Z0[2, 0];
            Mod[1] += CPara*sinmiu;
            Mod[2] += -CPara*cosmiu;

            pB0 = new double[3, 1] {{0}, {0}, {0}};
            lB = new double[3, 1] {{0}, {0}, {0}};

            double[,] T13 = new[,]
                                {
                                    {coseps*coseps+cosay*sineps*sineps, sinay*sineps, (1-cosay)*coseps*sineps},
                                    {-sinay*sineps, cosay, sinay*coseps}, {(1-cosay)*coseps*sineps, -sinay*coseps, sineps*sineps+cosay*coseps*coseps}
                                };

            double[,] M13 = new[,] {{0, sinmiu, cosmiu}, {-sinby, -cosmiu*cosby, sinmiu*cosby}, {cosby, -cosmiu*sinby, sinmiu*sinby}};


            // Here we need to calculate the displacement in tangent place
            double[,] EXSMatrix = m_correctionParams.EXSMatrix;
            double[,] xySub = new[,] { { EXSMatrix[0, 0], EXSMatrix[0, 1], EXSMatrix[0, 2] }, { EXSMatrix[1, 0], EXSMatrix[1, 1], EXSMatrix[1, 2] } };
            double[,] PA = pixel;
            double[,] MX_ST = MatrixFunctions.Multiply(MatrixFunctions.Transpose(m_correctionParams.EX_M_Matrix),
                                                       MatrixFunctions.Multiply(
                                                           MatrixFunctions.Transpose(M13),
                                                           MatrixFunctions.Multiply(MatrixFunctions.Transpose(xySub), PA)));

            double[] MX = new[] { MX_ST[0, 0], MX_ST[1, 0], MX_ST[2, 0] };
            MX[0] -= Z0[0, 0];
            MX[1] -= Z0[1, 0];
            MX[2] -= Z0[2, 0];

            // Here we get the displacement in the tangent plane
            double[,] Cq = new[,] { { -Z0[2, 0] / MX[2] * MX[0] }, { -Z0[2, 0] / MX[2] * MX[1] } };

            // Here we start to calculate the camera space coordinates of the ray
            double[,] undistordq = m_opticalDistortion.UnDistortPoint(Cq);

            double[,] cameraRay = new[,] { { -undistordq[0, 0] }, { -undistordq[1, 0] }, { Z0[2, 0] } };

            double[,] eyepointRay = MatrixFunctions.Multiply(EP_M_Matrix, cameraRay);

            double[,] tangentDisplacement = new[,] { { Mod[0] - (Mod[2] / eyepointRay[2, 0]) * eyepointRay[0, 0] }, { Mod[1] - (Mod[2] / eyepointRay[2, 0]) * eyepointRay[1, 0] } };


            // Here we get the angle deviation in the tangent place of the glint position,
            double[,] M13Sub = new[,]
                                   {
                                       { M13[0, 0], M13[0, 1] }, { M13[1, 0], M13[1, 1] }, { M13[2, 0], M13[2, 1] }
                                   };
            double[,] angleDeviation = MatrixFunctions.Multiply(M13Sub, tangentDisplacement);
            angleDeviation[0, 0] += Mox;
            angleDeviation[1, 0] += Soy;

            // Here we get the normalized PB vector
            double[,] PB3 = MatrixFunctions.Multiply(T13, angleDeviation);
            pB0[0, 0] = PB3[0, 0];
            pB0[1, 0] = PB3[1, 0];
            pB0[2, 0] = PB3[2, 0];

            double[,] lb3_ST = MatrixFunctions.Multiply(MatrixFunctions.Multiply(T13, M13), eyepointRay);

            lB[0, 0] = lb3_ST[0, 0];
            lB[1, 0] = lb3_ST[1, 0];
            lB[2, 0] = lb3_ST[2, 0];

            //normaliaztion, normalize the column vector
            double b = MatrixFunctions.Norm(lb3_ST);
            lB[0, 0] /= b;
            lB[1, 0] /= b;
            lB[2, 0] /= b;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] PointToPixel(double[,] BCoordinates, double[,] imageCenterOri)
        {
            double[] BCoos = new[] { BCoordinates[0, 0], BCoordinates[1, 0], BCoordinates[2, 0] };
            double[] imageCenter = new[] {imageCenterOri[0, 0], imageCenterOri[1, 0]};
            double eps = m_correctionParams.Eps;
            double miu = m_correctionParams.Mu;
            double Mox = m_correctionParams.Mox;
            double Soy = m_correctionParams.Soy;
            double[,] EP_M = m_correctionParams.EX_M_Matrix;
            double[,] XY = m_correctionParams.EXSMatrix;
            double[,] Z0 = m_correctionParams.Z_;
            double CPara = m_correctionParams.C_;
            double[,] CR = m_correctionParams.RX;

            //I tested the type of the EP_M_Matrix, the direction of its third row and third column
            //are different from other two rows and other two columns, which has little relation with
            //the angular offset of the image center, especially when the angular offset is small.
            //I guess the reference eyepoint coordinate system is different from the camera base coordinate
            //system in X and Y, i.e., the Xc to Yr and Yc to Xr, and the direction of Zc is the same as Zr,
            //which may have an affect on what people expect to create the coordinate system of the reference eyepoint.
            //While it has no effect on the relationship between corresponding points in the two images whose
            //coordinate systems are Xc Yc Zc and Xr Yr Zr because we do not use the matrix to calculate the
            //image center, therefore, what we need here is just change the sign of the third row and third column.
            double[,] EP_M_Inverse = MatrixFunctions.Transpose(m_correctionParams.EX_M_Matrix);
            EP_M_Inverse[0, 2] = -EP_M_Inverse[0, 2];
            EP_M_Inverse[1, 2] = -EP_M_Inverse[1, 2];
            EP_M_Inverse[2, 2] = -EP_M_Inverse[2, 2];

            double coseps = Math.Cos(eps);
            double sineps = Math.Sin(eps);
            double cosay = Math.Cos(imageCenter[0]);
            double sinay = Math.Sin(imageCenter[0]);
            double cosmiu = Math.Cos(miu);
            double sinmiu = Math.Sin(miu);
            double cosby = Math.Cos(imageCenter[1]);
            double sinby = Math.Sin(imageCenter[1]);

            double[] Mod = new[] { Z0[0, 0] + EP_M_Inverse[0, 1] * CPara * sinmiu + EP_M_Inverse[0, 2] * -CPara * cosmiu, Z0[1, 0] + EP_M_Inverse[1, 1] * CPara * sinmiu + EP_M_Inverse[1, 2] * -CPara * cosmiu, Z0[2, 0] + EP_M_Inverse[2, 1] * CPara * sinmiu + EP_M_Inverse[2, 2] * -CPara * cosmiu };

            double[,] pixel = new double[2, 1];

            double[,] T13 = new[,]
                                {
                                    {coseps*coseps+cosay*sineps*sineps, -sinay*sineps, (1-cosay)*coseps*sineps},
                                    {sinay*sineps, cosay, -sinay*coseps}, 
                                    {(1-cosay)*coseps*sineps, sinay*coseps, sineps*sineps+cosay*coseps*coseps}
                                };

            double[,] M13 = new[,]
                                {
                                    {0, -sinby, cosby}, 
                                    {sinmiu, -cosmiu*cosby, -cosmiu*sinby}, 
                                    {cosmiu, sinmiu*cosby, sinmiu*sinby}
                                };

            double[,] vecP0e = new[,] {{Mox - (T13[0, 0] * BCoos[0] + T13[0, 1] * BCoos[1] + T13[0, 2] * BCoos[2])}, {Soy - (T13[1, 0] * BCoos[0] + T13[1, 1] * BCoos[1] + T13[1, 2] * BCoos[2])}, {0 - (T13[2, 0] * BCoos[0] + T13[2, 1] * BCoos[1] + T13[2, 2] * BCoos[2])}};

            double[,] rotatedOffset = MatrixFunctions.Multiply(MatrixFunctions.Multiply(EP_M_Inverse, M13), vecP0e);

            double[] vec = new[] { Mod[0] + rotatedOffset[0, 0], Mod[1] + rotatedOffset[1, 0], Mod[2] + rotatedOffset[2, 0] };

            // Finish to compute the ray in the EP space
            double[,] Cq = new[,] {{-Z0[2, 0]/vec[2]*vec[0]}, {-Z0[2, 0]/vec[2]*vec[1]}};

            // Here to consider if there are some distortion delt concern
            double[,] Dst = m_opticalDistortion.DistortionDisplacement(Cq);
            Cq[0, 0] = Z0[0, 0] + Cq[0, 0] + Dst[0, 0];
            Cq[1, 0] = Z0[1, 0] + Cq[1, 0] + Dst[1, 0];

            // Convert to the displacement vector in eyepoint coordinate system                                               
            double[,] eyepointDisplacement = new[,] {{EP_M[0, 0] * Cq[0, 0] + EP_M[0, 1] * Cq[1, 0]}, {EP_M[1, 0] * Cq[0, 0] + EP_M[1, 1] * Cq[1, 0]}, {EP_M[2, 0] * Cq[0, 0] + EP_M[2, 1] * Cq[1, 0]}};

            // Convert to the normalized direction vector in eyepoint coordinate system                                               
            double[,] rayPoint = MatrixFunctions.Multiply(XY,
                                                     MatrixFunctions.Multiply(MatrixFunctions.Transpose(M13), eyepointDisplacement));

            // Convert to the central point of eye peice in eyepoint coordinate system                                    
            double[,] centerPoint = MatrixFunctions.Multiply(XY,
                                                         MatrixFunctions.Multiply(MatrixFunctions.Transpose(M13),
                                                                                  MatrixFunctions.Multiply(EP_M, Z0)));

            // find the intersection of measured vector from camera with A plane
            pixel[0, 0] = CR[0, 0] + (centerPoint[2, 0]*rayPoint[0, 0] - rayPoint[2, 0]*centerPoint[0, 0])/(centerPoint[2, 0] - rayPoint[2, 0]);
            pixel[1, 0] = CR[1, 0] + (centerPoint[2, 0]*rayPoint[1, 0] - rayPoint[2, 0]*centerPoint[1, 0])/(centerPoint[2, 0] - rayPoint[2, 0]);

            return pixel;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] CameraInverse(double[,] pB, double[,] pixelCoordinates, Face face)
        {
            double[,] CP = Alrinor.Scanning.Mathematics.AngleFunctions.Cartesian2Polar(pB, (face == Face.Face1) ? 1 : 2); 
            
            // ensure the r angle into range
            while (CP[0, 0] > Math.PI)
            {
                CP[0, 0] -= 2*Math.PI;
            }
            while (CP[0, 0] <= -Math.PI)
            {
                CP[0, 0] += 2 * Math.PI;
            }
            // To ensure the beta value in [0, 360) which is here -> [-180, 180]
            CP[1, 0] += Math.PI;

            while (CP[1, 0] > Math.PI)
            {
                CP[1, 0] -= 2 * Math.PI;
            }
            while (CP[1, 0] <= -Math.PI)
            {
                CP[1, 0] += 2 * Math.PI;
            }

            double[,] def = new[,] { { 1000.0 }, { 1000.0 } }; // Set this initial value to make sure < 0.1 arcsec
            
            int counter = 0;
            
            bool logic1 = (CP[1, 0] > -Math.PI / 2) && (CP[1, 0] < Math.PI / 2);
            while (AngleFunctions.Rad2ArcSec(MatrixFunctions.Norm(def)) > 0.1)
            {
                double[,] pB0;
                double[,] lB;
                PixelToPoint(pixelCoordinates, CP, out pB0, out lB);
                double d = ((pB[0, 0] - pB0[0, 0]) * lB[0, 0] + (pB[1, 0] - pB0[1, 0]) * lB[1, 0]
                    + (pB[2, 0] - pB0[2, 0]) * lB[2, 0]) / (MatrixFunctions.Norm(lB) * MatrixFunctions.Norm(lB));

                double[,] Q = new[,] { { pB0[0, 0] + lB[0, 0] * d }, { pB0[1, 0] + lB[1, 0] * d }, { pB0[2, 0] + lB[2, 0] * d} };
                
                def = cmn_calc_3d_error_proj_to_polar(pB, Q);

                CP[0, 0] -= def[0, 0];
                if (logic1)
                {
                    CP[1, 0] -= def[1, 0];
                }
                else
                {
                    CP[1, 0] += def[1, 0];
                }

                counter += 1;
                if (counter > 1000)
                {
                    break;
                } 
            }
            return CP;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double[,] PixelToPB(double[,] imageCenterOri, double imageRotation, double imageZoom, double x, double y)
        {
            y = 1 - y;
            double[,] point = new[,] { { x - 0.5 }, { y - 0.5 } };
            point[0, 0] /= imageZoom;
            point[1, 0] /= imageZoom;

            point[0, 0] = point[0, 0]*1920.0;
            point[1, 0] = point[1, 0]*1440.0;

            point[0, 0] = point[0, 0]*m_correctionParams.CameraPixelSize;
            point[1, 0] = point[1, 0]*m_correctionParams.CameraPixelSize;
            
            double[,] rotation = new[,] { { Math.Cos(imageRotation), -Math.Sin(imageRotation) }, { Math.Sin(imageRotation), Math.Cos(imageRotation) } };
            point = MatrixFunctions.Multiply(rotation, point);

            point[0, 0] += m_correctionParams.CameraPixelSize * 1920.0 / 2.0;
            point[1, 0] += m_correctionParams.CameraPixelSize * 1920.0 / 2.0;
            
            double[,] pB0, lB;
            PixelToPoint(point, imageCenterOri, out pB0, out lB);

            double[,] PB = MatrixFunctions.Add(pB0, MatrixFunctions.Multiply(100, lB));

            return PB;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double[,] PBToPixel(double[,] PB, double[,] imageCenterOri, double imageRotation, double imageZoom)
        {
            double[,] pixelFromCameraSpace = PointToPixel(PB, imageCenterOri);

            pixelFromCameraSpace[0, 0] -= m_correctionParams.CameraPixelSize * 1920.0 / 2.0;
            pixelFromCameraSpace[1, 0] -= m_correctionParams.CameraPixelSize * 1920.0 / 2.0;

            imageRotation = -imageRotation;
            double[,] rotation = new[,] { { Math.Cos(imageRotation), -Math.Sin(imageRotation) }, { Math.Sin(imageRotation), Math.Cos(imageRotation) } };
            pixelFromCameraSpace = MatrixFunctions.Multiply(rotation, pixelFromCameraSpace);

            pixelFromCameraSpace[0, 0] /= m_correctionParams.CameraPixelSize;
            pixelFromCameraSpace[1, 0] /= m_correctionParams.CameraPixelSize;

            pixelFromCameraSpace[0, 0] /= 1920.0;
            pixelFromCameraSpace[1, 0] /= 1440.0;

            pixelFromCameraSpace[0, 0] *= imageZoom;
            pixelFromCameraSpace[1, 0] *= imageZoom;

            pixelFromCameraSpace[0, 0] += 0.5;
            pixelFromCameraSpace[1, 0] += 0.5;

            pixelFromCameraSpace[1, 0] = 1 - pixelFromCameraSpace[1, 0];

            return pixelFromCameraSpace;
        }
        
        #endregion // Methods

        #region <Utilities>

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal double[,] cmn_calc_3d_error_proj_to_polar(double[,] P_nom, double[,] P_meas)
        {
            // perform math to calculate local euclidean error vector from Nominal Cart[0] and E Cart[1] Coordinates
            double[] diffVec = new[] {P_meas[0, 0] - P_nom[0, 0], P_meas[1, 0] - P_nom[1, 0], P_meas[2, 0] - P_nom[2, 0]};

            double[] P_norm = new[] {P_nom[0, 0]/MatrixFunctions.Norm(P_nom), P_nom[1, 0]/MatrixFunctions.Norm(P_nom), P_nom[2, 0]/MatrixFunctions.Norm(P_nom)};

            double[] unit1 = new[] {P_norm[1], -P_norm[0], 0.0};
            
            double l = VectorFunctions.Norm(unit1);
            
            unit1[0] = unit1[0]/l;
            unit1[1] = unit1[1]/l;
            unit1[2] = unit1[2]/l;

            double[] unit2 = new[]{P_norm[1]*unit1[2] - P_norm[2]*unit1[1], P_norm[2]*unit1[0] - P_norm[0]*unit1[2], P_norm[0]*unit1[1] - P_norm[1]*unit1[0]};
            
            double ll = VectorFunctions.Norm(unit2);
            
            unit2[0] = unit2[0]/ll;
            unit2[1] = unit2[1]/ll;
            unit2[2] = unit2[2]/ll;
                        
            ErrorComponents components;
            components.Horizontal = unit1[0]*diffVec[0] + unit1[1]*diffVec[1] + unit1[2]*diffVec[2];
            components.Vertical = unit2[0]*diffVec[0] + unit2[1]*diffVec[1] + unit2[2]*diffVec[2];
            components.Radial = P_norm[0]*diffVec[0] + P_norm[1]*diffVec[1] + P_norm[2]*diffVec[2];
            
            double distance = Alrinor.Scanning.Mathematics.MatrixFunctions.Norm(P_nom) + components.Radial;
            
            double[,] angles = new[,] { { Math.Atan2(components.Horizontal, distance) }, { Math.Atan2(components.Vertical, distance) } };
            return angles;
        }

        private struct ErrorComponents
        {
            public double Horizontal;
            public double Vertical;
            public double Radial;
        }
        #endregion // Utilities
    }
}

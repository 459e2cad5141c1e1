/*
 * Builds a fixed sample traverse, turned by a chosen angle, for display. GetRandomAngle draws an
 * angle from a seeded generator, and GetTraverseItems turns nine hard-coded plan points by that
 * angle through RotateVector. It then yields four StationItem records that link each station to
 * its backsights and foresight. The items are produced lazily, so the points are rebuilt each time
 * the sequence is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Alrinor.Scanning.View.Infrastructure;
using Point = System.Windows.Point;
namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Provides sample traverse data for display purposes.
    /// </summary>
    public class TraverseDataMockup
    {
        /// <summary>
        /// The seed is fixed and the field is static, so all instances share one generator and the
        /// angles repeat in the same order after each process start.
        /// </summary>
        private static Random random = new Random(815);

        /// <summary>
        /// Gets a random angle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public double GetRandomAngle()
        {
            // NextDouble lies in [0, 1), so the angle lies in [0, 2π) radians; for example, 0.25
            // gives π/2.
            return random.NextDouble() * 2 * Math.PI;
        }

        /// <summary>
        /// Treats the point as a 3x1 column vector with z = 0 and multiplies it by the Z-axis
        /// matrix. Only rows 0 and 1 of the product are kept, and z is forced back to 0.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        Vector  RotateVector(Point p, double angle)
        {
            double[,] vector;

            double[,] tmpV = { { p.X }, { p.Y }, { 0 } };
            vector = tmpV;

            double[,] ra = Mathematics.Geometry.RotationMatrixAroundZ(angle);


            var result = Mathematics.MatrixFunctions.Multiply(ra, vector);
            return Vector.FromXYZ(result[0, 0], result[1, 0],0);
        }

        /// <summary>
        /// The same angle is applied to every point, so the layout turns as a whole about the
        /// origin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StationItem> GetTraverseItems(double angle)
        {
            // In the first of the three flags, only Station points pass true.
            PlotablePoint CTR1 = new PlotablePoint("Control11", RotateVector(new Point(20, 60), angle), false, true, true);
            PlotablePoint CTR2 = new PlotablePoint("Control12", RotateVector(new Point(10, 50), angle), false, true, true);
            PlotablePoint ST1 = new PlotablePoint("Station1", RotateVector(new Point(30, 40), angle), true, true, true);
            PlotablePoint ST2 = new PlotablePoint("Station2", RotateVector(new Point(50, 60), angle), true, false, true);
            PlotablePoint ST3 = new PlotablePoint("Station3", RotateVector(new Point(70, 40), angle), true, false, true);
            PlotablePoint SS3 = new PlotablePoint("Sideshot31", RotateVector(new Point(70, 80), angle), false, false, true);
            PlotablePoint SS4 = new PlotablePoint("Sideshot32", RotateVector(new Point(60, 90), angle), false, false, true);
            PlotablePoint ST4 = new PlotablePoint("Station4", RotateVector(new Point(90, 60), angle), true, false, true);
            PlotablePoint CTR4 = new PlotablePoint("Control41", RotateVector(new Point(100, 90), angle), false, true, true);

            // The first station uses two control points as backsights. Each later station
            // backsights the previous one, which gives the chain Station1, Station2, Station3,
            // Station4, Control41.
            yield return new StationItem
            {
                Station = ST1,
                
                Backsights = new List<PlotablePoint>
                                 {
                                     CTR1, CTR2,
                                 },
                Foresight = ST2
            };
            

            yield return  new StationItem
            {
                Station = ST2,
               
                Backsights = new List<PlotablePoint>
                                 {
                                     ST1,
                                 },
                Foresight = ST3,
            };

            // Only this item sets Sideshots; the others leave it unassigned.
            yield return new StationItem
            {
                Station = ST3,
               
                Backsights = new List<PlotablePoint>
                                 {
                                     ST2, 
                                 },
                Foresight = ST4, 
                Sideshots = new List<PlotablePoint>
                                {
                                    SS3, SS4, 
                                }
            };

            // The last foresight is the control point Control41, which ends the chain on control.
            yield return new StationItem
            {
                Station = ST4,
                Backsights = new List<PlotablePoint>
                                 {
                                     ST3, 
                                 },
                Foresight = CTR4, 
            };


        }
    }
}

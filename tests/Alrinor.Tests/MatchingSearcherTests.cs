/*
 * Runs the same matching scenarios against the managed and the native searcher back end, chosen by
 * the bool parameter, and checks which measured target is paired with which control point. The
 * first scenario measures four of ten random control points in a shifted, rotated and noisy frame
 * and expects each to find its source. The second checks two targets whose height order is
 * reversed by noise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher;
using Xunit;

namespace Alrinor.Tests
{
    public class MatchingSearcherTests
    {
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void MeasuredTargetsFindTheirControlPoints(bool native)
        {
            // The fixed seed gives the same control layout and noise on every run, so both back
            // ends get identical input.
            var random = new Random(7);
            var control = new List<IVector3D>();
            for (int i = 0; i < 10; i++)
            {
                // The points spread over 80 by 80 units but only 6 in height, so the match rests
                // mostly on horizontal geometry.
                control.Add(new Vector3D(1000 + random.NextDouble() * 80, 2000 + random.NextDouble() * 80, 300 + random.NextDouble() * 6));
            }

            // the scanner sees control points 7, 2, 8, 5 in its own frame: moved, turned by 1.1 rad, with 5 mm noise
            int[] seen = { 7, 2, 8, 5 };
            double c = Math.Cos(1.1), s = Math.Sin(1.1);
            var measured = seen.Select(i =>
            {
                // Subtracting a fixed offset before the rotation moves the points into the
                // scanner's own frame; the noise term (NextDouble() - 0.5) * 0.01 lies in [-0.005,
                // 0.005).
                double x = control[i].X - 1040, y = control[i].Y - 2030, z = control[i].Z - 301.5;
                return (IVector3D)new Vector3D(c * x - s * y + (random.NextDouble() - 0.5) * 0.01, s * x + c * y + (random.NextDouble() - 0.5) * 0.01, z + (random.NextDouble() - 0.5) * 0.01);
            }).ToList();

            // the back end as TargetSearcher picks it
            IAutoSetupMatchingSearcher searcher = native ? new AutoSetupMatchingSearcherCpp() as IAutoSetupMatchingSearcher : new AutoSetupMatchingSearcherCSharp();
            var matches = searcher.FindMatches(control, measured, SearchTolerance.Standard);

            // Each measurement index appears exactly once, so no target is left unmatched or
            // matched twice. The next assertion pairs measurement k with seen[k].
            Assert.Equal(new[] { 0, 1, 2, 3 }, matches.Select(m => m.Measurement).OrderBy(m => m));
            Assert.Equal(new[] { 7, 2, 8, 5 }, matches.OrderBy(m => m.Measurement).Select(m => m.ControlPoint));
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void TargetsAtNearlyOneHeightFindTheirControlPointsThoughNoiseSwapsTheHigherOne(bool native)
        {
            // control point 1 stands 2 cm above point 0; measured, it reads 1 cm below
            var control = new List<IVector3D> { new Vector3D(1000, 2000, 300.00), new Vector3D(1005, 2000, 300.02) };
            var measured = new List<IVector3D> { new Vector3D(10, 20, 1.01), new Vector3D(15, 20, 1.00) };

            IAutoSetupMatchingSearcher searcher = native ? new AutoSetupMatchingSearcherCpp() as IAutoSetupMatchingSearcher : new AutoSetupMatchingSearcherCSharp();
            var matches = searcher.FindMatches(control, measured, SearchTolerance.Standard);

            Assert.Contains(matches, m => m.Measurement == 0 && m.ControlPoint == 0);
            Assert.Contains(matches, m => m.Measurement == 1 && m.ControlPoint == 1);
        }
    }
}

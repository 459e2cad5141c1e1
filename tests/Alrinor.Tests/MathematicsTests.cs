using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using Alrinor.Scanning.Mathematics;
using Xunit;

namespace Alrinor.Tests
{
    public class MathematicsTests
    {
        [Fact]
        public void PoseTextReadsBackExactlyAndInverseUndoesTheMatrix()
        {
            // the setup pose travels as Matrix text (Transaction_GetSetupPose/SetSetupPose), also on a German client
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var pose = new Matrix(new[,] { { 0.1, 1.0 / 3, -2.5e-17 }, { 1e300, -0.0, 12345.678901234567 } });
                Matrix read = Matrix.Parse(pose.ToString());
                Assert.Equal(pose.ToString(), read.ToString());
                Assert.Equal(1.0 / 3, read[1, 2]);
                Assert.Equal(1e300, read[2, 1]);
                Assert.Equal(12345.678901234567, read[2, 3]);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            // a zero first pivot needs a row swap; inverse times matrix is the identity
            var a = new[,] { { 0.0, 2.0, 1.0 }, { 1.0, 1.0, 0.0 }, { 3.0, 0.0, 1.0 } };
            double[,] product = MatrixFunctions.Multiply(LinearEquation.InvertmatrixByLUDecomposition(a), a);
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    Assert.Equal(i == j ? 1.0 : 0.0, product[i, j], 12);
                }
            }

            // [[2, 1], [1, 1]]⁻¹ = [[1, -1], [-1, 2]]
            double[,] inverse = LinearEquation.InvertmatrixByLUDecomposition(new[,] { { 2.0, 1.0 }, { 1.0, 1.0 } });
            Assert.Equal(new[] { 1.0, -1.0, -1.0, 2.0 }, new[] { inverse[0, 0], inverse[0, 1], inverse[1, 0], inverse[1, 1] }.Select(x => Math.Round(x, 12)));
        }

        [Fact]
        public void ScanLineTimeAndSpatialIndicesMapBothWays()
        {
            // 7 lines, 2 back: taken F0 B0 F1 B1 F2 F3 F4; by azimuth F0..F4 are 0..4, B0 B1 are 5 and 6
            var expected = new[] { 0, 5, 1, 6, 2, 3, 4 };
            for (int time = 0; time < 7; time++)
            {
                bool isForward;
                int spatial = LinePosTransform.LineTimeIndexToSpatialIndex(time, 7, 2, out isForward);
                Assert.Equal(expected[time], spatial);
                Assert.Equal(spatial < 5, isForward);

                bool isBack;
                Assert.Equal(time, LinePosTransform.LineSpatialIndexToTimeIndex(spatial, 7, 2, out isBack));
                Assert.Equal(!isForward, isBack);

                // front lines of a window centred beyond the zenith lie in face II, their back lines in face I
                bool backLine;
                int face;
                LinePosTransform.LineTimeIndexToSpatialIndex(time, 7, 2, true, out backLine, out face);
                Assert.Equal(isForward ? 2 : 1, face);
            }

            // a full turn scanned single: half the lines look backwards
            Assert.Equal(5, LinePosTransform.CalculateNumBackScanLines(2 * Math.PI, 10));
        }
    }
}

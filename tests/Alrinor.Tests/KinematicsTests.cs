/*
 * Tests the P20 point kinematics through its thread-safe wrapper. It covers laser directions
 * forward and back with tilt, and the image position list for the whole sphere and for a window.
 * It also covers the mapping between pixel fractions and laser directions, with and without
 * tangential distortion. NewKinModule gives each test its own module with non-trivial parameters,
 * 31 °C and a small tilt. AngleBetween measures how far two directions lie apart, and most
 * assertions rest on it.
 */
using System;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.P20.Kinematic;
using Xunit;

namespace Alrinor.Tests
{
    public class KinematicsTests
    {
        /// <summary>
        /// A tilt of 3e-4 length and -2e-4 cross at azimuth 0.7, about 3.606e-4 rad in all. It is
        /// the starting state of every module from NewKinModule.
        /// </summary>
        private static readonly Tilt Tilted = new Tilt(Tilt.Statuses.Valid, 0, 3e-4, -2e-4, 0.7);

        // The module as 016 P20System.CreateAlgorithms builds it, with calibrated-looking parameters.
        private static IPointKinModule NewKinModule()
        {
            IPointKinModule kin = new P20KinModuleThreadSafe(new OptimizedP20KinModule());
            // Parameters are read, changed and written back whole. The angles sit a few tenths of
            // a milliradian off π, π/4 and π/2, and fields not set keep their defaults.
            KinParams p = kin.CorrectionParameters;
            p.lam1AtBaseTemperature = Math.PI + 8e-4;
            p.lam2AtBaseTemperature = -5e-4;
            p.muAtBaseTemperature = Math.PI / 4 + 3e-4;
            p.epsAtBaseTemperature = Math.PI / 2 - 2e-4;
            p.soyAtBaseTemperature = 1.2e-3;
            p.moxAtBaseTemperature = 2e-3;
            p.ls2AtBaseTemperature = 5e-4;
            p.rngSclAtBaseTemperature = 1.00002;
            p.lam1DeltaP = 1e-6;
            p.Xi2 = 0.03;
            p.z_1 = 1e-4;
            p.a1 = 1e-3;
            kin.CorrectionParameters = p;
            kin.ChangeTemperature(Temperature.FromCelsius(31));
            kin.ChangeTilt(Tilted);
            return kin;
        }

        private static double AngleBetween(SensorDirection a, SensorDirection b)
        {
            SensorVector u = SensorVector.FromAzElDist(a.Az, a.El, 1), v = SensorVector.FromAzElDist(b.Az, b.El, 1);
            // The angle comes from the dot product of two unit vectors. Clamping at 1 keeps Acos
            // from returning NaN when rounding pushes the product for nearly equal directions just
            // above 1.
            return Math.Acos(Math.Min(1, u.X * v.X + u.Y * v.Y + u.Z * v.Z));
        }

        [Fact]
        public void LaserPointGoesForwardAndBackWithTiltCorrection()
        {
            // an ideal, level instrument measures along its ori direction
            IPointKinModule ideal = new P20KinModuleThreadSafe(new OptimizedP20KinModule());
            // With default parameters and a perfectly levelled tilt, the forward step returns the
            // ori direction unchanged.
            ideal.ChangeTilt(Tilt.PerfectlyLevelled);
            SensorDirection plain = ideal.LaserAndTiltForward(new OriDirection(Angle.FromRadian(0.8), Angle.FromRadian(0.3))).Item1;
            Assert.Equal(0.8, plain.Az, 12);
            Assert.Equal(0.3, plain.El, 12);

            IPointKinModule kin = NewKinModule();
            // Two raw elevations well past π/2 are used. The face that LaserAndTiltForward reports
            // is passed to both backward calls to rebuild the raw readings.
            foreach (double elRaw in new[] { 2.5, 4.4 })
            {
                OriVector ori = kin.OriForward(Angle.FromRadian(2.2), Angle.FromRadian(elRaw), Distance.FromMeters(42));
                Tuple<SensorVector, Face> point = kin.LaserAndTiltForward(ori);
                Tuple<double, double, double> raw = kin.OriBackward(kin.LaserAndTiltBackward(point.Item1, point.Item2), point.Item2);
                // Raw angles and distance must come back to 9 places.
                Assert.Equal(2.2, raw.Item1, 9);
                Assert.Equal(elRaw, raw.Item2, 9);
                Assert.Equal(42, raw.Item3, 9);
            }

            // a tilt of the standing axis turns a ray near the zenith by the tilt's size
            var zenith = new OriDirection(Angle.FromRadian(1.0), Angle.FromRadian(Math.PI / 2 - 0.01));
            SensorDirection tilted = kin.LaserAndTiltForward(zenith).Item1;
            // read with the telescope turned half round, the same tilt has both components reversed
            kin.ChangeTilt(new Tilt(Tilt.Statuses.Valid, 0, -3e-4, 2e-4, 0.7 + Math.PI));
            // An angle of 0 here shows that the tilt acts by its physical direction, not by its
            // raw components.
            Assert.Equal(0, AngleBetween(tilted, kin.LaserAndTiltForward(zenith).Item1), 9);
            kin.ChangeTilt(Tilt.PerfectlyLevelled);
            // Without the tilt the ray moves by √(3e-4² + 2e-4²) = √1.3e-7 ≈ 3.606e-4 rad, within
            // 1e-7.
            Assert.Equal(Math.Sqrt(3e-4 * 3e-4 + 2e-4 * 2e-4), AngleBetween(tilted, kin.LaserAndTiltForward(zenith).Item1), 1e-7);
        }

        [Fact]
        public void ImagePositionsOfAWindowComeFromTheFullListCoveringTheSphere()
        {
            IPointKinModule kin = NewKinModule();
            // A window centred at azimuth π, 2π wide and 2π high asks for every image position.
            ImagePosition[] all = kin.GetImagePositions(new SensorWindow(Math.PI, 0, 2 * Math.PI, 2 * Math.PI));
            // InternalIndex must be unique in the list, and positions sharing an AzimuthPositionId
            // must share one azimuth.
            Assert.Equal(all.Length, all.Select(p => p.InternalIndex).Distinct().Count());
            Assert.All(all.GroupBy(p => p.AzimuthPositionId), column => Assert.Single(column.Select(p => p.Direction.Az).Distinct()));

            // 14.5 mm lens, 1920 pixels of 2.2 um: every direction above the 70 degree nadir gap lies within half an image diagonal
            double halfDiagonal = Math.Atan(Math.Sqrt(2) * 960 * 2.2e-6 / 0.0145);
            // The grid runs in 0.05 rad steps from elevation -0.95 to just below the zenith, all
            // round in azimuth. Each point must lie within halfDiagonal ≈ atan(1357.6 × 2.2e-6 /
            // 0.0145) ≈ 0.203 rad of some image position's direction.
            for (double el = -0.95; el < Math.PI / 2; el += 0.05)
            {
                for (double az = 0; az < 2 * Math.PI; az += 0.05)
                {
                    Assert.True(all.Min(p => AngleBetween(p.Direction, new SensorDirection(az, el))) < halfDiagonal, az + " " + el);
                }
            }

            // The window is centred at (1.0, 0.2), 1.2 wide and 0.1 high. The points tested below
            // are its corners and the middles of its top and bottom edges, at azimuth 1.0 ± 0.6
            // and elevation 0.2 ± 0.05.
            var window = new SensorWindow(1.0, 0.2, 1.2, 0.1);
            ImagePosition[] part = kin.GetImagePositions(window);
            foreach (double az in new[] { 0.4, 1.0, 1.6 })
            {
                foreach (double el in new[] { 0.15, 0.25 })
                {
                    Assert.True(part.Min(p => AngleBetween(p.Direction, new SensorDirection(az, el))) < halfDiagonal, az + " " + el);
                }
            }
            // No returned position may lie farther from the centre than 0.65 plus one half
            // diagonal, where 0.65 is a little more than the half width of 0.6.
            Assert.All(part, p => Assert.True(AngleBetween(p.Direction, window.Center) < 0.65 + halfDiagonal));
            foreach (ImagePosition p in part)
            {
                // Each window position must be the same entry as in the full list: same ids, same
                // face and the same direction to 6 places.
                ImagePosition same = all.Single(q => q.InternalIndex == p.InternalIndex);
                Assert.Equal(new[] { same.AzimuthPositionId, same.ElevationPositionId }, new[] { p.AzimuthPositionId, p.ElevationPositionId });
                // InternalIndex packs the azimuth id above 8 bits of elevation id, so azimuth id 3
                // and elevation id 5 give 3 × 256 + 5 = 773.
                Assert.Equal(p.InternalIndex, p.AzimuthPositionId << 8 | p.ElevationPositionId);
                Assert.Equal(0, AngleBetween(same.Direction, p.Direction), 6);
                Assert.Equal(same.Face, p.Face);
            }
        }

        [Fact]
        public void PixelGoesToDirectionAndBack()
        {
            IPointKinModule kin = NewKinModule();
            var center = new SensorDirection(1.0, 0.3);
            const double zoom = 1.5, rotation = 0.3;
            // Pixel fractions x and y run across the image, with 0.5 at its centre. Each pair is
            // mapped to a direction and back on both faces, to 7 places.
            foreach (Face face in new[] { Face.Face1, Face.Face2 })
            {
                foreach (double x in new[] { 0.1, 0.5, 0.83 })
                {
                    foreach (double y in new[] { 0.2, 0.9 })
                    {
                        SensorDirection direction = kin.PixelToLaserDirection(center, face, rotation, zoom, x, y);
                        kin.LaserDirectionToPixel(direction, center, face, rotation, zoom, out double x2, out double y2);
                        Assert.Equal(x, x2, 7);
                        Assert.Equal(y, y2, 7);
                    }
                }
            }

            // pinhole scale: the image's right edge lies atan(960 px * 2.2 um / 14.5 mm / zoom) off its centre (distortion < 1 %)
            double halfWidth = AngleBetween(kin.PixelToLaserDirection(center, Face.Face1, rotation, zoom, 0.5, 0.5),
                kin.PixelToLaserDirection(center, Face.Face1, rotation, zoom, 1.0, 0.5));
            // With zoom 1.5, atan(960 × 2.2e-6 / 0.0145 / 1.5) = atan(0.0971) ≈ 0.0968 rad, and
            // the measured half width must be within 1 % of it.
            Assert.InRange(halfWidth / Math.Atan(960 * 2.2e-6 / 0.0145 / zoom), 0.99, 1.01);
        }

        [Fact]
        public void PixelGoesToDirectionAndBackWithTangentialDistortion()
        {
            IPointKinModule kin = NewKinModule();
            // the tangential term a.u / (1 + b.u) with both b components set, as a calibration gives them
            KinParams p = kin.CorrectionParameters;
            // Small non-zero a2, b1 and b2 are written back whole, so the round trip below runs
            // through the distorted mapping.
            p.a2 = -2e-3;
            p.b1 = 3e-3;
            p.b2 = 2e-3;
            kin.CorrectionParameters = p;
            var center = new SensorDirection(1.0, 0.3);
            // Two x values on either side of the centre are tested, both at y = 0.9 with zoom 1.0.
            foreach (double x in new[] { 0.1, 0.83 })
            {
                SensorDirection direction = kin.PixelToLaserDirection(center, Face.Face1, 0.3, 1.0, x, 0.9);
                kin.LaserDirectionToPixel(direction, center, Face.Face1, 0.3, 1.0, out double x2, out double y2);
                Assert.Equal(x, x2, 7);
                Assert.Equal(0.9, y2, 7);
            }
        }
    }
}

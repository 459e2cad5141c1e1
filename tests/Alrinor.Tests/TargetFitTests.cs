/*
 * Writes a synthetic polar scan of a sphere placed 10 m away at azimuth 0.5 and elevation 0.1. It
 * then checks that the target fit finds the sphere's centre again within 0.002 on each axis.
 * Points where a ray meets the sphere are bright, and rays that miss land dim at 12 m.
 */
using System;
using System.IO;
using Alrinor.Scanning;
using Alrinor.Scanning.Algorithm.TargetFitModule;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Xunit;

namespace Alrinor.Tests
{
    public class TargetFitTests
    {
        [Fact]
        public void SphereScanIsFittedBackToItsCentre()
        {
            var centre = SensorVector.FromAzElDist(0.5, 0.1, 10.0);
            double radius = TargetType.Sphere.Diameter / 2;
            double c2 = centre.X * centre.X + centre.Y * centre.Y + centre.Z * centre.Z;

            // a scan around the sphere from the origin, 20 bytes a point (x, y, z, intensity, flag): bright hits on its near side, dim background behind
            var scan = new MemoryStream();
            var writer = new BinaryWriter(scan);
            // The grid runs 0.012 rad either side of the centre in steps of 0.0004, about 61 by 61
            // rays.
            for (double az = 0.488; az <= 0.512; az += 0.0004)
            {
                for (double el = 0.088; el <= 0.112; el += 0.0004)
                {
                    var d = SensorVector.FromAzElDist(az, el, 1.0);
                    // For a unit ray d, the hit distance t solves t² − 2bt + c2 − r² = 0; disc is
                    // that equation's discriminant, and it is negative when the ray misses.
                    double b = d.X * centre.X + d.Y * centre.Y + d.Z * centre.Z, disc = b * b - c2 + radius * radius;
                    // b − √disc is the nearer root, so each point lies on the sphere's near
                    // surface.
                    double t = disc >= 0 ? b - Math.Sqrt(disc) : 12.0;
                    writer.Write((float)(t * d.X));
                    writer.Write((float)(t * d.Y));
                    writer.Write((float)(t * d.Z));
                    writer.Write(disc >= 0 ? 0.8f : 0.2f);
                    writer.Write(0);
                }
            }

            double error, confidence;
            var fit = new TargetFitModule(new DebugManager()).FindTargetCenter(
                scan.ToArray(), BinaryType.IntensityDistancePolar, TargetType.Sphere, TargetScanType.ClosedTarget, null, out error, out confidence);

            Assert.NotNull(fit);
            Assert.Equal(centre.X, fit.Center.X, 0.002);
            Assert.Equal(centre.Y, fit.Center.Y, 0.002);
            Assert.Equal(centre.Z, fit.Center.Z, 0.002);
        }
    }
}

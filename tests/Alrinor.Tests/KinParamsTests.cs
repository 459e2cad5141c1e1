/*
 * Exercises the binary kinematic parameter file, the atmospheric and geometric scale corrections,
 * and the XML collection of external camera parameters. The first test writes a KinParams with all
 * double and state properties set to distinct values plus a full displacement table. It reads that
 * back, then writes again without a table. The second test compares ScaleFactorCalculator with
 * refractivity formulas worked out in the test. The third saves three camera entries and loads
 * them back from a file in a fresh temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using Alrinor.Scanning;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;
using Xunit;

namespace Alrinor.Tests
{
    public class KinParamsTests
    {
        private static string NewFolder()
        {
            // A GUID in N format (32 hex digits, no dashes) makes each folder unique, so the
            // missing-file case really starts without a file.
            var dir = Path.Combine(Path.GetTempPath(), "kp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void KinParamsFileKeepsEveryValueAndGivesDefaultsWhenAbsent()
        {
            var dir = NewFolder();
            var file = Path.Combine(dir, "kinParams.bin");
            try
            {
                // The file does not exist yet, so reading must give exactly the default
                // parameters.
                Assert.Equal(KinParams.GenerateDefaultKinParams(), KinParams.ReadParamsFromFile(file));

                // Properties are set through one object reference that the cast below reads from,
                // so all reflection writes land on the same instance.
                object boxed = KinParams.GenerateDefaultKinParams();
                var i = 0;
                foreach (var property in typeof(KinParams).GetProperties())
                {
                    i++;
                    // The i-th property gets 0.5 + i / 7000, for example 0.50014285714... for i =
                    // 1, so any precision loss in the file would show. State properties cycle
                    // through 2, 3, 1 as i % 3 runs 1, 2, 0, and properties of other types keep
                    // their defaults.
                    if (property.PropertyType == typeof(double))
                        property.SetValue(boxed, 0.5 + i * 1e-3 / 7);
                    else if (property.PropertyType == typeof(KinParamsState))
                        property.SetValue(boxed, (KinParamsState)(1 + i % 3));
                }
                var written = (KinParams)boxed;
                written.ImageDisplacementVectors = new uint[KinParams.CCDResolutionRow * KinParams.CCDResolutionColumn * 2];
                // The table has two entries per CCD pixel. n × 2654435761 wraps modulo 2^32 in the
                // default unchecked context, spreading entries over the whole uint range: n = 2
                // gives 5308871522 - 4294967296 = 1013904226.
                for (var n = 0; n < written.ImageDisplacementVectors.Length; n++)
                    written.ImageDisplacementVectors[n] = (uint)n * 2654435761u;
                written.ImageDisplacementVectorsValid = KinParamsState.ValidCal;
                KinParams.WriteParamsToFile(written, file);

                var read = KinParams.ReadParamsFromFile(file);
                // The table is compared element by element and the same array is then put into
                // read. That way the whole-value comparison below does not depend on how arrays
                // compare.
                Assert.True(written.ImageDisplacementVectors.SequenceEqual(read.ImageDisplacementVectors));
                read.ImageDisplacementVectors = written.ImageDisplacementVectors;
                Assert.Equal(written, read);

                // saved without a valid displacement table, the file keeps the one it holds
                read.ImageDisplacementVectors = null;
                // A single value is changed so the next read shows that the second write happened.
                read.lam1UserAtBaseTemperature = -2e-5;
                KinParams.WriteParamsToFile(read, file);
                var again = KinParams.ReadParamsFromFile(file);
                Assert.Equal(-2e-5, again.lam1UserAtBaseTemperature);
                Assert.True(written.ImageDisplacementVectors.SequenceEqual(again.ImageDisplacementVectors));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ScaleFactorFollowsAirDensityAndHeight()
        {
            const double wavelength = 0.658;
            // At 12 °C, 1013.25 hPa and 60 % humidity the correction is 0 to 9 places.
            Assert.Equal(0, ScaleFactorCalculator.CalculateAtmosphericCorrectionInPpm(12, 1013.25, 60, wavelength), 9);

            // group refractivity of standard air (IAG 1999) in ppm; the dry part goes with p / T, the wet part is 11.27 e / T
            double groupRefractivity = 287.6155 + 4.8866 / Math.Pow(wavelength, 2) + 0.068 / Math.Pow(wavelength, 4);
            // With λ = 0.658 μm the group refractivity is about 287.62 + 11.29 + 0.36 ≈ 299.26
            // ppm. So dry(12, 1013.25) ≈ 299.26 × 273.15 / 285.15 ≈ 286.7 and dry(12, 913.25) ≈
            // 258.4, a difference of about 28.3 ppm.
            Func<double, double, double> dry = (celsius, hPa) => groupRefractivity * 273.15 / (273.15 + celsius) * hPa / 1013.25;
            // 100 hPa less: thinner air, light is faster, distances come out short: correction up by about 28 ppm
            Assert.Equal(dry(12, 1013.25) - dry(12, 913.25), ScaleFactorCalculator.CalculateAtmosphericCorrectionInPpm(12, 913.25, 60, wavelength), 0.02);
            // 20 degrees warmer at 60 %: saturation vapour pressure 14.02 hPa at 12 C, 47.55 hPa at 32 C (tables)
            double wet = 11.27 * (0.6 * 47.55 / 305.15 - 0.6 * 14.02 / 285.15);
            // dry(32, 1013.25) ≈ 267.9, so the dry part gives about 18.8 ppm. The wet part is
            // 11.27 × (0.0935 - 0.0295) ≈ 0.72 ppm, about 19.5 ppm in all. 305.15 and 285.15 are
            // 32 °C and 12 °C in kelvin.
            Assert.Equal(dry(12, 1013.25) - dry(32, 1013.25) + wet, ScaleFactorCalculator.CalculateAtmosphericCorrectionInPpm(32, 1013.25, 60, wavelength), 0.02);

            // 1000 m up, distances reduced to sea level shrink by H / R of the earth (6378 km)
            Assert.Equal(-1000 / 6378e3 * 1e6, ScaleFactorCalculator.CalculateGeometricCorrectionInPpm(1000), 0.05);
        }

        [Fact]
        public void ExtCamParamsGoThroughTheirXmlFile()
        {
            var cameras = new ExtCamParamsCollection();
            // Values like π/7, e and -3e-7 have long binary expansions, so the "R" formatting in
            // describe exposes any rounding in the XML.
            cameras.Add(new ExtCamParams { UserName = "factory", SerialNumber = "SN7", VCamParams = new VCamera(new[] { Math.PI / 7, -0.2, 1500.25, 1e-5 }) });
            cameras.Add(new ExtCamParams { UserName = "user", SerialNumber = "SN7", VCamParams = new VCamera(new[] { 0.1, Math.E, -3e-7, 2000 }), IsCamOriCalib = true });
            // This is the only entry for serial SN8, and it is not named factory.
            cameras.Add(new ExtCamParams { UserName = "orphan", SerialNumber = "SN8", VCamParams = new VCamera(new double[4]), IsCamOriCalib = true });

            // written and read as 014 ScanControlService and 016 P20System do
            var file = Path.Combine(NewFolder(), "extCamParams.xml");
            var memory = new MemoryStream();
            // The collection is saved to memory, the bytes are written to the file, and it is
            // loaded from a separate file stream.
            cameras.Save(memory);
            File.WriteAllBytes(file, memory.ToArray());
            ExtCamParamsCollection loaded;
            using (var stream = File.OpenRead(file))
            {
                loaded = ExtCamParamsCollection.Load(stream);
            }

            // a camera orientation without its camera's factory entry is dropped
            Func<ExtCamParams, string> describe = c => string.Join("|", c.UserName, c.SerialNumber, c.IsCamOriCalib,
                string.Join(";", c.VCamParams.Params.Select(v => v.ToString("R"))));
            // Entries are compared in order as strings of name, serial, calibration flag and
            // round-trip formatted parameters, against the first two saved.
            Assert.Equal(cameras.Take(2).Select(describe), loaded.Select(describe));
        }
    }
}

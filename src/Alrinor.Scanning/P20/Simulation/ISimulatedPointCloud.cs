using System;

namespace Alrinor.Scanning.P20.Simulation
{
    /// <summary>
    /// Provides information about the result of measuring a point.
    /// </summary>
    public struct MeasurePointStatus
    {
        /// <summary>Azimuth angle was measured.</summary>
        public bool AzValid;
        /// <summary>Elevation angle was measured.</summary>
        public bool ElValid;
        /// <summary>Range was measured.</summary>
        public bool RgValid;
        /// <summary>Intensity was measured.</summary>
        public bool IntensityValid;
        /// <summary>ADC overflow reported in the snapshot.</summary>
        public bool AdcOverflow;
        /// <summary>In some modes, SNR can be computed on the scanner for onboard filtering. If this condition
        /// is filtered, the point should be flagged (this doesn't mean the point is entirely invalid--just
        /// that prefiltering rejected it for artifacts).</summary>
        public bool ArtifactSnr;
        /// <summary>In some modes, mixed pixel detection can be performed on the scanner, and may filter ranges.</summary>
        public bool MixedPixel;
        /// <summary>The domain associated with this SNR value (the "bucket" which was filtered).</summary>
        public int SnrDomain;
    }

    /// <summary>
    /// Provides an interface for an abstract point cloud, simulated via surfaces measured by a virtual beam.
    /// </summary>
    public interface ISimulatedPointCloud : IDisposable
    {
        /// <summary>
        /// Provides a friendly name, typically taken from the scene manifest.
        /// Use this to find the data source you need by name, for pipeline switching purposes.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Returns a value indicating whether a given point is "measurable".
        /// </summary>
        /// <param name="facelessAz">Azimuth angle, relative to the virtual origin and without consideration of the face.</param>
        /// <param name="facelessEl">Elevation angle, relative to the virtual origin and without consideration of the face.</param>
        /// <param name="face">The surface for the virtual origin. Range, intensity, and "measurable" criteria on the
        ///  surface the beam eventually reaches may depend on this.</param>
        /// <param name="measuredRange">Reports the range for the given location. Valid only if "measurable" is true.</param>
        /// <param name="measuredIntensity">Reports the intensity for the given location. Valid only if "measurable" is true.</param>
        /// <param name="status">Reports useful information about measurement validity.</param>
        /// <param name="measuredTiltLengthAtAz0">Reports the tilt along the length of the tilt sensor at az=0. Value of
        /// null indicates tilt readings are not available. Valid only if "measurable" is true.</param>
        /// <param name="measuredTiltCrossAtAz0">Reports the tilt across the length of the tilt sensor at az=0. Value of
        /// null indicates tilt readings are not available. Valid only if "measurable" is true.</param>
        /// <param name="measuredTemperature">Reports the temperature sensor value. Value of null indicates temperature readings are not
        /// available. Valid only if "measurable" is true.</param>
        /// <returns>Returns true if range, intensity, tilt, and temperature (according to
        /// "status", "measuredTiltLengthAtAz0" and "measuredTiltCrossAtAz0") are valid; false otherwise.</returns>
        bool Measure(double facelessAz, double facelessEl, int face, out float measuredRange, out float measuredIntensity, out MeasurePointStatus status,
            out double? measuredTiltLengthAtAz0, out double? measuredTiltCrossAtAz0, out double? measuredTemperature);
    }
}

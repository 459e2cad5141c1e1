using System;
namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Interface for the PointData.
    /// </summary>
    public interface IScanLine
    {
        /// <summary>
        /// Gets the line index.
        /// </summary>
        int LineIndex { get; }

        /// <summary>
        /// Gets the number of points.
        /// </summary>
        int NumPoints { get; }

        bool TiltValid { get; }

        /// <summary>
        /// Gets the index for every data point.
        /// </summary>
        int[] PointIndex { get; }

        /// <summary>
        /// Gets the x-coordinates for every data point.
        /// </summary>
        float[] X { get; }

        /// <summary>
        /// Gets the y-coordinates for every data point.
        /// </summary>
        float[] Y { get; }

        /// <summary>
        /// Gets the z-coordinates for every data point.
        /// </summary>
        float[] Z { get; }

        /// <summary>
        /// Gets the azimuth angles for every data point.
        /// </summary>
        float[] Az { get; }

        /// <summary>
        /// Gets the elevation angles for every data point.
        /// </summary>
        float[] El { get; }

        /// <summary>
        /// Gets the ranges for every data point.
        /// </summary>
        float[] Range { get; }

        /// <summary>
        /// Gets the intensities for every data point.
        /// </summary>
        float[] Intensity { get; }

        /// <summary>
        /// Gets the mixed pixel flags for every data point.
        /// </summary>
        bool[] MixedPixel { get; }

        /// <summary>
        /// Gets the saturated pixel flags for every data point.
        /// </summary>
        bool[] SaturatedPixel { get; }

        /// <summary>
        /// Gets whether there are colour values for every data point.
        /// </summary>
        bool HasColors { get; }

        /// <summary>
        /// Gets the red components of the colour.
        /// </summary>
        byte[] Red { get; }

        /// <summary>
        /// Gets the green components of the colour.
        /// </summary>
        byte[] Green { get; }

        /// <summary>
        /// Gets the blue components of the colour.
        /// </summary>
        byte[] Blue { get; }

        DateTime StartTime { get; }
        DateTime[] Time  { get; }
    }
}

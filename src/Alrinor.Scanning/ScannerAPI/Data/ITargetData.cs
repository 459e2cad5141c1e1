using System.Collections.Generic;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Describes the Target Face Enum.
    /// </summary>
    public enum Face
    {
        Face1 = 1,
        Face2 = 2
    }

    /// <summary>
    /// Describes the FitType enum.
    /// </summary>
    public enum FitType
    {
        Sphere,
        BlackWhite,
        BlackWhite3,
        BlackWhite4
    }

    /// <summary>
    /// Interface for target data.
    /// </summary>
    public interface ITargetData
    {
        /// <summary>
        /// Gets the point list with points of the area taken into account.
        /// First key is target area index (0 ... NoOfPointsX * NoOfPointsY - 1), value is x,y,z coordinates in float[3].
        /// </summary>
        SortedList<int, float[]> PointList { get; }

        /// <summary>
        /// Gets the target face
        /// </summary>
        Face Face { get; }
    }
}

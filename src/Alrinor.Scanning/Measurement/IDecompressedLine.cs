namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// One scan line decoded from the device's binary stream: the points of the line in sensor angles.
    /// </summary>
    public interface IDecompressedLine
    {
        int LineIndex { get; }

        int NumElevations { get; }

        int NumPointInLine { get; }

        Face LineFace { get; }

        float[] Az { get; }

        float[] El { get; }

        float[] Range { get; }

        /// <summary>
        /// Negative where the point is not valid.
        /// </summary>
        float[] Intensity { get; }
    }
}

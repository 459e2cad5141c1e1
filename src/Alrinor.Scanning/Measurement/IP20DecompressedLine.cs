namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// What a decoded line of the P20 sensor stream holds beside its points.
    /// </summary>
    public interface IP20DecompressedLine
    {
        bool TiltValid { get; }

        bool[] MixedPixelFilterResult { get; }

        bool[] ADCOverflow { get; }

        /// <summary>Microseconds since 1970-01-01 UTC.</summary>
        ulong FirstPointTimeStamp { get; }

        ulong LastPointTimeStamp { get; }
    }
}

namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// The head of a field scan preview lookup table (see <see cref="PiCiLookupTableDecoder"/>).
    /// </summary>
    public class PiCiLookupTableHeader
    {
        public int Version { get; set; }

        /// <summary>Serial number of the scanner the table was made for.</summary>
        public string SerialNumber { get; set; }

        /// <summary>Edge length in pixels of the cube faces the table maps onto.</summary>
        public int Resolution { get; set; }

        /// <summary>Line time indices of a full turn, two per azimuth position.</summary>
        public int NumTimeIndices { get; set; }
    }
}

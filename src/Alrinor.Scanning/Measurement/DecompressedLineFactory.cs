using System;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Makes the decoder for scan lines stored in a binary type; the line it returns is also its
    /// <see cref="ILineDecompressor"/>.
    /// </summary>
    public static class DecompressedLineFactory
    {
        /// <summary>
        /// <paramref name="responseKey"/> is the caller's answer to the store's challenge; the lines of the
        /// sensor stream format are decoded without it.
        /// </summary>
        public static IDecompressedLine Create(BinaryType binaryType, int numElevations, int numReturns, string responseKey = null)
        {
            switch (binaryType)
            {
                case BinaryType.P20V1:
                case BinaryType.P20V2:
                case BinaryType.BLK360:
                case BinaryType.HDS6200:
                case BinaryType.FullDistIntDevCode:
                    return new P20DecompressedLine(numElevations, numReturns);
                default:
                    throw new NotSupportedException(string.Format("No scan line decoder for binary type {0}", binaryType));
            }
        }
    }
}

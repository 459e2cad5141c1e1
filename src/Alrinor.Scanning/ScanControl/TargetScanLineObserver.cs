/*
 * Gathers the points of selected scan lines into one byte buffer that is allocated once. The
 * constructor picks an azimuth skip, so that about as many lines as elevation points are kept, and
 * sizes the buffer for that line count. Each kept line is decompressed, converted from polar to
 * Cartesian, and appended as a fixed-size record per point at writeIndex. The header, footer,
 * error and completion callbacks do nothing.
 */
using System;
using Alrinor.Scanning.Hardware;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.Measurement;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScanControl
{
    internal class TargetScanLineObserver : IScanLineObserver
    {
        /// <summary>
        /// Each record holds five 4-byte values: x, y and z as floats, intensity, and an invalid
        /// flag.
        /// </summary>
        private const int NumBytesPerReturn = 20;

        private readonly int numEl;
        private readonly int numAzSkip;
        private readonly int numReturns;
        private int writeIndex;
        private byte[] scanData;

        public byte[] ScanData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return scanData; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { scanData = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetScanLineObserver(int numAz, int numEl, int numReturns)
        {
            writeIndex = 0;
            this.numEl = numEl;
            // estimate the expected number of scan lines based on input parameters
            this.numAzSkip = (int)Math.Max(Math.Floor((decimal)numAz / (decimal)numEl), 1);
            // With numAz 1000 and skip 3 this gives ceil(333.3) = 334, the count of indices 0, 3,
            // …, 999 that OnNextLine keeps.
            int numLines = (int)Math.Ceiling((float)numAz / (float)numAzSkip);

            // allocate memory for the scan data based on the number of lines and nunReturns
            this.numReturns = numReturns;
            // For that example the buffer is 334 × 300 × numReturns × 20 bytes.
            ScanData = new byte[numLines * numEl * numReturns * NumBytesPerReturn];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnCompleted()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnNextLine(IScanLineContainer line)
        {
            // Only lines whose spatial index is a multiple of the skip are kept, matching the line
            // count the constructor sized the buffer for.
            if (line.LineSpatialIndex % numAzSkip != 0) { return; }

            var decompressorLine =
                    DecompressedLineFactory.Create(Alrinor.Scanning.Data.BinaryType.FullDistIntDevCode, numEl, numReturns);

            var decompressor = decompressorLine as ILineDecompressor;
            // The raw stream must be read before DecodeLine can fill the azimuth, elevation, range
            // and intensity arrays used below.
            decompressor.ReadLine(line.ProcessedDataStream);
            decompressor.DecodeLine(true);

            // The cast throws InvalidCastException if the factory returns a different line type
            // for this binary type.
            var scanLine = (P20DecompressedLine)decompressorLine;

            using (var writeStream = new MemoryStream(scanLine.NumPointInLine * NumBytesPerReturn))
            {
                for (int i = 0; i < scanLine.NumPointInLine; ++i)
                {
                    // convert Polar coordinates to Cartesian coordinates and write to scanData
                    var cartesian = AngleFunctions.Polar2Cartesian(new double[] { scanLine.Az[i], scanLine.El[i], scanLine.Range[i] });
                    var x = (float)cartesian[0];
                    var y = (float)cartesian[1];
                    var z = (float)cartesian[2];
                    writeStream.Write(BitConverter.GetBytes(x), 0, sizeof(float));
                    writeStream.Write(BitConverter.GetBytes(y), 0, sizeof(float));
                    writeStream.Write(BitConverter.GetBytes(z), 0, sizeof(float));
                    writeStream.Write(BitConverter.GetBytes(scanLine.Intensity[i]), 0, sizeof(float));
                    var invalidLinePoint = 0;
                    // A negative intensity marks the point invalid; the flag is written as all 4
                    // bytes of an int.
                    if (scanLine.Intensity[i] < 0)
                    {
                        invalidLinePoint = 1;
                    }
                    writeStream.Write(BitConverter.GetBytes(invalidLinePoint), 0, sizeof(float));
                }
                writeStream.Seek(0, SeekOrigin.Begin);
                // The line's bytes are copied into ScanData at writeIndex, and the index advances
                // past them, so lines lie back to back in arrival order.
                writeStream.Read(ScanData, writeIndex, (int)writeStream.Length);
                writeIndex += (int)writeStream.Length;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnHeader(byte[] data)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnFooter(byte[] data)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnError(Exception error)
        {
        }
    }
}

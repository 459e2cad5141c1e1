/*
 * Turns one raw scan line of the sensor stream into per-elevation arrays. ReadLine must run first:
 * it fills the byte buffer that DecodeLine checks, parses and walks. DecodeLine copies the
 * header's line index, face, tilt flag and time stamps. It then reads, for each elevation, a
 * direction record and the first of its return records, and steps over the other returns. Each
 * DecodeLine call allocates fresh arrays, so arrays a caller took from an earlier call stay
 * unchanged.
 */
using System;
using System.IO;
using Alrinor.Scanning.P20;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// One scan line in the sensor stream format (<see cref="SensorStreamFormat"/>), decoded: per elevation the
    /// direction and the first return's range and intensity (-1 where the return holds no measurement).
    /// </summary>
    public class P20DecompressedLine : IDecompressedLine, IP20DecompressedLine, ILineDecompressor
    {
        /// <summary>
        /// Return records stored per elevation; it sets the raw line size and the stride between
        /// points, but only the first return is decoded.
        /// </summary>
        private readonly int numReturns;
        /// <summary>
        /// Raw bytes of the last ReadLine; null until then, which makes DecodeLine throw.
        /// </summary>
        private byte[] data;

        public P20DecompressedLine(int numElevations, int numReturns)
        {
            this.NumElevations = numElevations;
            this.numReturns = numReturns;
        }

        public int LineIndex { get; private set; }

        public int NumElevations { get; private set; }

        public int NumPointInLine { get; private set; }

        public Face LineFace { get; private set; }

        public float[] Az { get; private set; }

        public float[] El { get; private set; }

        public float[] Range { get; private set; }

        public float[] Intensity { get; private set; }

        public bool[] Ambiguity { get; private set; }

        public bool[] MixedPixelFilterResult { get; private set; }

        public bool[] ADCOverflow { get; private set; }

        public bool TiltValid { get; private set; }

        public ulong FirstPointTimeStamp { get; private set; }

        public ulong LastPointTimeStamp { get; private set; }

        /// <summary>
        /// Reads the line's bytes; a stream that ends early leaves a short line that <see cref="DecodeLine"/> refuses.
        /// </summary>
        public void ReadLine(Stream stream)
        {
            // The size comes from the counts given to the constructor, not from the stream, so a
            // stream carrying other counts is read with the wrong length.
            var buffer = new byte[SensorStreamFormat.CalculateRawLineSize(this.NumElevations, this.numReturns)];
            int read = 0;
            int n;
            // Stream.Read may return fewer bytes than asked, so this loops until the buffer is
            // full or Read returns 0 at the end of the stream.
            while (read < buffer.Length && (n = stream.Read(buffer, read, buffer.Length - read)) > 0)
            {
                read += n;
            }
            // Trimming to the bytes actually read lets the buffer's length show how much of the
            // line arrived.
            if (read < buffer.Length)
            {
                Array.Resize(ref buffer, read);
            }
            this.data = buffer;
        }

        public unsafe void DecodeLine(bool decodeDirections)
        {
            // Both the sync check and the count comparison below are needed before walking the
            // bytes, since the point stride depends on the element counts.
            if (this.data == null || !SensorStreamFormat.CheckLineSync(this.data, 0, this.NumElevations, this.numReturns))
            {
                throw new InvalidDataException("Scan line out of sync");
            }
            SensorStreamFormat.P20ScanLineHeader header = SensorStreamFormat.ReadHeader(this.data, 0);
            if (header.NumElevations != this.NumElevations || header.NumReturns != this.numReturns)
            {
                throw new InvalidDataException(string.Format(
                    "Scan line holds {0} elevations with {1} returns, expected {2} with {3}",
                    header.NumElevations, header.NumReturns, this.NumElevations, this.numReturns));
            }

            int numEl = this.NumElevations;
            this.LineIndex = header.LineTimeIndex;
            // The back-line flag marks the second face; without it the line is Face1.
            this.LineFace = (header.Flags & SensorStreamFormat.FlagBackLine) != 0 ? Face.Face2 : Face.Face1;
            this.TiltValid = (header.Flags & SensorStreamFormat.FlagTiltValid) != 0;
            this.FirstPointTimeStamp = header.FirstPointTimeStamp;
            this.LastPointTimeStamp = header.LastPointTimeStamp;
            // Selects how direction records are read: as cosine/sine pairs or as plain angles.
            bool trigonometric = (header.Flags & SensorStreamFormat.FlagTrigonometricData) != 0;

            // One point per elevation, holding only the first return of that elevation.
            this.NumPointInLine = numEl;
            // Without decodeDirections Az and El stay null, so callers must check them before use.
            this.Az = decodeDirections ? new float[numEl] : null;
            this.El = decodeDirections ? new float[numEl] : null;
            this.Range = new float[numEl];
            this.Intensity = new float[numEl];
            this.Ambiguity = new bool[numEl];
            this.MixedPixelFilterResult = new bool[numEl];
            this.ADCOverflow = new bool[numEl];

            // Pins the buffer so that the struct pointers below stay valid; the garbage collector
            // cannot move it while it is fixed.
            fixed (byte* line = this.data)
            {
                // Points start right after the fixed-size line header.
                byte* point = line + SensorStreamFormat.CalculateRawLineHeaderSize();
                for (int i = 0; i < numEl; ++i)
                {
                    var direction = (SensorStreamFormat.P20ScanPointDirection*)point;
                    if (decodeDirections)
                    {
                        if (trigonometric)
                        {
                            this.Az[i] = (float)SensorStreamFormat.TrigonometricToRadian(direction->CosAzOri, direction->SinAzOri);
                            this.El[i] = (float)SensorStreamFormat.TrigonometricToRadian(direction->CosElOri, direction->SinElOri);
                        }
                        else
                        {
                            this.Az[i] = (float)SensorStreamFormat.AngleToRadian(direction->Azimuth);
                            this.El[i] = (float)SensorStreamFormat.AngleToRadian(direction->Elevation);
                        }
                    }

                    // The first return record follows the direction record directly; later returns
                    // of the same point are not read.
                    var ret = *(SensorStreamFormat.P20ScanPointReturn*)(point + sizeof(SensorStreamFormat.P20ScanPointDirection));
                    this.Range[i] = SensorStreamFormat.DecodeRange(ret);
                    this.Intensity[i] = SensorStreamFormat.DecodeIntensity(ret);
                    this.Ambiguity[i] = (ret.Status & SensorStreamFormat.StatusAmbiguity) != 0;
                    this.MixedPixelFilterResult[i] = (ret.Status & SensorStreamFormat.StatusMixedPixel) != 0;
                    this.ADCOverflow[i] = (ret.Status & SensorStreamFormat.StatusAdcOverflow) != 0;

                    // Stride of one direction record plus numReturns return records; with
                    // numReturns 2, for example, the pointer skips past two return records per
                    // point.
                    point += sizeof(SensorStreamFormat.P20ScanPointDirection) + this.numReturns * sizeof(SensorStreamFormat.P20ScanPointReturn);
                }
            }
        }
    }
}

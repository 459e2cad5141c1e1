/*
 * Holds one scan line's buffers and decodes them in steps that the caller drives. The constructor
 * sizes the raw buffer, the aligned buffer and a read-only stream over the raw bytes from
 * NumElevations and NumReturns. The caller fills the raw bytes, may check line sync, then decodes
 * the header, footer and body separately and sets the spatial data. The body decoder reads ranges
 * and intensities itself and hands each point's direction to the derived class. Flags from the
 * last header choose the binary type of the lazily built preview.
 */
using System;
using System.IO;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// One scan line of the sensor stream: the raw bytes in <see cref="UnalignedBuffer"/> (header, body,
    /// footer as <see cref="SensorStreamFormat"/> lays them out), the header and footer fields once decoded,
    /// and the decoded body in <see cref="AlignedBuffer"/>. The footer is read right after the header plus a
    /// body of the container's own size, so a container made for 0 elevations holds a header and a footer only.
    /// </summary>
    public abstract class P20ScanLineContainerBase : IScanLineContainer, IDisposable
    {
        protected bool disposed;
        private IDecompressedLine previewScanLine;

        protected P20ScanLineContainerBase(int numElevations, int numReturns)
        {
            this.NumElevations = numElevations;
            this.NumReturns = numReturns;
            // AllocateBuffers is virtual and called from this constructor, so an override runs
            // before the derived constructor's body.
            this.AllocateBuffers();
        }

        ~P20ScanLineContainerBase()
        {
            // This runs only if Dispose was never called, because Dispose suppresses finalization.
            this.Dispose();
        }

        /// <summary>Elevations and returns the container's buffers are sized for.</summary>
        public int NumElevations { get; private set; }

        public int NumReturns { get; private set; }

        public UnAlignedScanLineBuffer UnalignedBuffer { get; protected set; }

        public AlignedScanLineBuffer AlignedBuffer { get; protected set; }

        /// <summary>The line's bytes in the scan's binary format, as they go to the store.</summary>
        public Stream ProcessedDataStream { get; protected set; }

        public int NumElevationsFromHeader { get; private set; }

        public int NumOfReturnsFromHeader { get; private set; }

        public bool TrigonometricData { get; private set; }

        public Temperature Temperature { get; private set; }

        public double InclLenOriAtAz0 { get; private set; }

        public double InclCroOriAtAz0 { get; private set; }

        public bool TiltValid { get; protected set; }

        public int LineTimeIndex { get; private set; }

        public bool BackLine { get; private set; }

        public bool FirstLineInTime { get; private set; }

        public bool LastLineInTime { get; private set; }

        public long TimeStampBegin { get; private set; }

        public long TimeStampEnd { get; private set; }

        public int LineSpatialIndex { get; private set; }

        public bool FirstScanLine { get; private set; }

        public bool LastScanLine { get; private set; }

        public bool Face2Line { get; private set; }

        /// <summary>
        /// The line decoded from <see cref="ProcessedDataStream"/>, made once per decoded header.
        /// </summary>
        public IDecompressedLine PreviewScanLine
        {
            get
            {
                // The preview is built on the first read after a header decode and cached. If
                // ProcessedDataStream is null, the getter returns null.
                if (this.previewScanLine == null && this.ProcessedDataStream != null)
                {
                    // TrigonometricData from the last decoded header picks P20V2 or P20V1. The
                    // sizes are the container's own, not the header's counts.
                    var line = DecompressedLineFactory.Create(
                        this.TrigonometricData ? Data.BinaryType.P20V2 : Data.BinaryType.P20V1, this.NumElevations, this.NumReturns);
                    // The position is saved and restored so that building the preview does not
                    // move another reader's place in ProcessedDataStream.
                    long position = this.ProcessedDataStream.Position;
                    this.ProcessedDataStream.Position = 0;
                    ((ILineDecompressor)line).ReadLine(this.ProcessedDataStream);
                    this.ProcessedDataStream.Position = position;
                    ((ILineDecompressor)line).DecodeLine(true);
                    this.previewScanLine = line;
                }
                return this.previewScanLine;
            }
        }

        protected virtual void AllocateBuffers()
        {
            // A single size sets both the array and the stream length, so the stream exposes
            // exactly one raw line.
            int size = SensorStreamFormat.CalculateRawLineSize(this.NumElevations, this.NumReturns);
            this.UnalignedBuffer = new UnAlignedScanLineBuffer(size);
            this.AlignedBuffer = new AlignedScanLineBuffer(this.NumElevations, this.NumReturns);
            // The stream wraps the same array without copying, so bytes written into
            // UnalignedBuffer.Buffer show through it. It is not writable, and publiclyVisible
            // allows GetBuffer.
            this.ProcessedDataStream = new MemoryStream(this.UnalignedBuffer.Buffer, 0, size, false, true);
        }

        public bool CheckSensorStreamSynchron()
        {
            // Sync is checked from offset 0 with the container's sizes, not the header's counts.
            return SensorStreamFormat.CheckLineSync(this.UnalignedBuffer.Buffer, 0, this.NumElevations, this.NumReturns);
        }

        public void DecodeSensorStreamHeader()
        {
            SensorStreamFormat.P20ScanLineHeader header = SensorStreamFormat.ReadHeader(this.UnalignedBuffer.Buffer, 0);
            this.LineTimeIndex = header.LineTimeIndex;
            this.NumElevationsFromHeader = header.NumElevations;
            this.NumOfReturnsFromHeader = header.NumReturns;
            this.BackLine = (header.Flags & SensorStreamFormat.FlagBackLine) != 0;
            this.FirstLineInTime = (header.Flags & SensorStreamFormat.FlagFirstLineInTime) != 0;
            this.TrigonometricData = (header.Flags & SensorStreamFormat.FlagTrigonometricData) != 0;
            this.TiltValid = (header.Flags & SensorStreamFormat.FlagTiltValid) != 0;
            this.Temperature = Temperature.FromCelsius(header.Temperature);
            this.InclLenOriAtAz0 = header.InclLenOriAtAz0;
            this.InclCroOriAtAz0 = header.InclCroOriAtAz0;
            this.TimeStampBegin = (long)header.FirstPointTimeStamp;
            this.TimeStampEnd = (long)header.LastPointTimeStamp;
            // Clearing the cache makes the next PreviewScanLine read rebuild the preview from the
            // new bytes and flags.
            this.previewScanLine = null;
        }

        public unsafe void DecodeSensorStreamFooter()
        {
            // The offset comes from the container's sizes, so a header that declares other counts
            // does not move where the footer is read.
            int offset = SensorStreamFormat.CalculateRawLineHeaderSize()
                + SensorStreamFormat.CalculateRawLineBodySize(this.NumElevations, this.NumReturns);
            // Pinning keeps the array in place while the footer struct is read directly over its
            // bytes.
            fixed (byte* p = this.UnalignedBuffer.Buffer)
            {
                var footer = (SensorStreamFormat.P20ScanLineFooter*)(p + offset);
                this.LastLineInTime = (footer->Flags & SensorStreamFormat.FlagLastLineInTime) != 0;
            }
        }

        /// <summary>
        /// Decodes the body into <see cref="AlignedBuffer"/>: ranges and intensities here, the directions
        /// as the derived container reads them.
        /// </summary>
        public unsafe void DecodeSensorStreamBody()
        {
            int numEl = this.NumElevations;
            int numReturns = this.NumReturns;
            // Values are stored return-major at r * numEl + i. For 100 elevations, the second
            // return (r = 1) of point 3 is at 103.
            var range = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Range);
            var intensity = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Intensity);
            fixed (byte* line = this.UnalignedBuffer.Buffer)
            {
                // The body starts right after the header. Each point is one direction struct
                // followed by numReturns return structs, and point advances by that total per
                // elevation.
                byte* point = line + SensorStreamFormat.CalculateRawLineHeaderSize();
                for (int i = 0; i < numEl; ++i)
                {
                    // DecodeDirection is called once per elevation, in order, before that point's
                    // returns are read.
                    this.DecodeDirection(i, (SensorStreamFormat.P20ScanPointDirection*)point);
                    var ret = (SensorStreamFormat.P20ScanPointReturn*)(point + sizeof(SensorStreamFormat.P20ScanPointDirection));
                    for (int r = 0; r < numReturns; ++r)
                    {
                        range[r * numEl + i] = SensorStreamFormat.DecodeRange(ret[r]);
                        intensity[r * numEl + i] = SensorStreamFormat.DecodeIntensity(ret[r]);
                    }
                    point += sizeof(SensorStreamFormat.P20ScanPointDirection) + numReturns * sizeof(SensorStreamFormat.P20ScanPointReturn);
                }
            }
        }

        /// <summary>
        /// Implementations write into AlignedBuffer at elevationIndex. The pointer addresses the
        /// point's direction inside the pinned raw buffer and is valid only during this call.
        /// </summary>
        protected abstract unsafe void DecodeDirection(int elevationIndex, SensorStreamFormat.P20ScanPointDirection* direction);

        public void SetLineSpatialData(int lineSpatialIndex, bool firstScanLine, bool lastScanLine, bool face2Line)
        {
            this.LineSpatialIndex = lineSpatialIndex;
            this.FirstScanLine = firstScanLine;
            this.LastScanLine = lastScanLine;
            this.Face2Line = face2Line;
        }

        public virtual void Dispose()
        {
            // A second call returns at once. SuppressFinalize comes first, so an explicit Dispose
            // stops the finalizer from running it again. The buffers and the stream are then
            // disposed in turn.
            if (this.disposed)
            {
                return;
            }
            GC.SuppressFinalize(this);
            if (this.UnalignedBuffer != null)
            {
                this.UnalignedBuffer.Dispose();
            }
            if (this.AlignedBuffer != null)
            {
                this.AlignedBuffer.Dispose();
            }
            if (this.ProcessedDataStream != null)
            {
                this.ProcessedDataStream.Dispose();
            }
            this.disposed = true;
        }
    }
}

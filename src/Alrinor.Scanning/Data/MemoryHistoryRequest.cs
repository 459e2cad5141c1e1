using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Asks for the memory history diagram of one boot of the scanner, drawn for the given screen.
    /// </summary>
    [DataContract]
    public class MemoryHistoryRequest
    {
        public MemoryHistoryRequest(int pageShift, int width, int height, double zoomFactor, double pixelShift, ulong lastTimestamp)
        {
            this.PageShift = pageShift;
            this.Width = width;
            this.Height = height;
            this.ZoomFactor = zoomFactor;
            this.PixelShift = pixelShift;
            this.LastTimestamp = lastTimestamp;
        }

        /// <summary>
        /// Gets the number of boots to go back from the current one.
        /// </summary>
        [DataMember]
        public int PageShift { get; private set; }

        /// <summary>
        /// Gets the width of the diagram in pixels.
        /// </summary>
        [DataMember]
        public int Width { get; private set; }

        /// <summary>
        /// Gets the height of the diagram in pixels.
        /// </summary>
        [DataMember]
        public int Height { get; private set; }

        /// <summary>
        /// Gets the scale of the time axis; 1 shows the whole boot, smaller values zoom in.
        /// </summary>
        [DataMember]
        public double ZoomFactor { get; private set; }

        /// <summary>
        /// Gets the shift of the diagram along the time axis in pixels.
        /// </summary>
        [DataMember]
        public double PixelShift { get; private set; }

        /// <summary>
        /// Gets the time stamp of the last request.
        /// </summary>
        [DataMember]
        public ulong LastTimestamp { get; private set; }
    }
}

using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Preview bitmap of the scan in progress, drawn by the preview observer while the lines come in.
    /// </summary>
    [DataContract]
    public class LivePreview
    {
        public LivePreview()
        {
        }

        public LivePreview(HxWindow baseline, double scale, int width, int height, byte[] data, bool coarseScan)
        {
            Baseline = baseline;
            ScaleX = scale;
            ScaleY = scale;
            Width = width;
            Height = height;
            Data = data;
            CoarseScan = coarseScan;
        }

        /// <summary>
        /// Window of the scan the preview covers.
        /// </summary>
        [DataMember]
        public HxWindow Baseline { get; set; }

        [DataMember]
        public bool CoarseScan { get; set; }

        [DataMember]
        public byte[] Data { get; set; }

        [DataMember]
        public int Width { get; set; }

        [DataMember]
        public int Height { get; set; }

        [DataMember]
        public double ScaleX { get; set; }

        [DataMember]
        public double ScaleY { get; set; }

        /// <summary>
        /// Progress of the scan from 0 to 1.
        /// </summary>
        [DataMember]
        public double Percent0To1 { get; set; }

        [DataMember]
        public TimeSpan TimeLeft { get; set; }
    }
}

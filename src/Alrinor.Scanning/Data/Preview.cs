using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A preview image made by the scan store: the encoded image, its size in pixels and the
    /// window it shows.
    /// </summary>
    [DataContract]
    public class Preview
    {
        public Preview(byte[] data, int width, int height, HxWindow window, double zoom)
        {
            this.Data = data;
            this.Width = width;
            this.Height = height;
            this.Window = window;
            this.Zoom = zoom;
        }

        [DataMember]
        public byte[] Data { get; private set; }

        [DataMember]
        public int Width { get; private set; }

        [DataMember]
        public int Height { get; private set; }

        [DataMember]
        public HxWindow Window { get; private set; }

        [DataMember]
        public double Zoom { get; private set; }
    }
}

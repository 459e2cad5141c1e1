namespace Alrinor.Scanning.Measurement.Data
{
    /// <summary>
    /// The six square faces of a cube around the scanner, each a <see cref="PixelMatrix"/> of
    /// <see cref="Resolution"/> × <see cref="Resolution"/> pixels.
    /// </summary>
    public class CubeMap
    {
        public const int NumFaces = 6;

        private readonly PixelMatrix[] faces = new PixelMatrix[NumFaces];

        public CubeMap(uint resolution, PixelFormat format)
        {
            this.Resolution = resolution;
            this.Format = format;
            for (int i = 0; i < NumFaces; ++i)
            {
                this.faces[i] = new PixelMatrix(resolution, resolution, format);
            }
        }

        public uint Resolution { get; private set; }

        public PixelFormat Format { get; private set; }

        public PixelMatrix Face(int face)
        {
            return this.faces[face];
        }
    }
}

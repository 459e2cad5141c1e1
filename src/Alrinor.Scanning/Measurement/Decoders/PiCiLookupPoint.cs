namespace Alrinor.Scanning.Measurement.Decoders
{
    /// <summary>
    /// Where one point of a scan line lands in the cube map: the point's elevation index in its line, the
    /// cube face and the pixel on it.
    /// </summary>
    public struct PiCiLookupPoint
    {
        public int PointIndex;
        public byte Face;
        public ushort Column;
        public ushort Row;
    }
}

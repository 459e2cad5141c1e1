/*
 * Decodes scan lines whose point directions arrive as angles. For each elevation, the base class
 * calls DecodeDirection, which converts azimuth and elevation with AngleToRadian straight into the
 * aligned buffer's angle vectors, so no trigonometric pass is needed.
 */
namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// A scan line whose directions are unsigned angles.
    /// </summary>
    public class P20RawScanLineContainer : P20ScanLineContainerBase
    {
        public P20RawScanLineContainer(int numElevations, int numReturns)
            : base(numElevations, numReturns)
        {
        }

        protected override unsafe void DecodeDirection(int elevationIndex, SensorStreamFormat.P20ScanPointDirection* direction)
        {
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Azimuth))[elevationIndex] =
                (float)SensorStreamFormat.AngleToRadian(direction->Azimuth);
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Elevation))[elevationIndex] =
                (float)SensorStreamFormat.AngleToRadian(direction->Elevation);
        }
    }
}

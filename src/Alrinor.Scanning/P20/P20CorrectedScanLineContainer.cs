/*
 * Decodes a scan line whose point directions arrive as scaled cosines and sines. During body
 * decoding, the base class calls DecodeDirection once per elevation, and it stores four float
 * vectors in the aligned buffer. DecodeTrigonometry is a separate pass that reads those vectors
 * and writes azimuth and elevation angles in [0, 2π). It only gives meaningful angles after the
 * body has been decoded.
 */
namespace Alrinor.Scanning.P20
{
    /// <summary>
    /// A scan line whose directions are cosines and sines: the body keeps them, and
    /// <see cref="DecodeTrigonometry"/> turns them into azimuth and elevation.
    /// </summary>
    public class P20CorrectedScanLineContainer : P20ScanLineContainerBase
    {
        public P20CorrectedScanLineContainer(int numElevations, int numReturns)
            : base(numElevations, numReturns)
        {
        }

        /// <summary>
        /// Each scaled component is divided by TrigonometricOne and narrowed to float. Only the
        /// four cos/sin vectors are written here; the Azimuth and Elevation vectors are left
        /// untouched until DecodeTrigonometry fills them.
        /// </summary>
        protected override unsafe void DecodeDirection(int elevationIndex, SensorStreamFormat.P20ScanPointDirection* direction)
        {
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.CosAzimuth))[elevationIndex] =
                (float)(direction->CosAzOri / SensorStreamFormat.TrigonometricOne);
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.SinAzimuth))[elevationIndex] =
                (float)(direction->SinAzOri / SensorStreamFormat.TrigonometricOne);
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.CosElevation))[elevationIndex] =
                (float)(direction->CosElOri / SensorStreamFormat.TrigonometricOne);
            ((float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.SinElevation))[elevationIndex] =
                (float)(direction->SinElOri / SensorStreamFormat.TrigonometricOne);
        }

        public unsafe void DecodeTrigonometry()
        {
            var cosAz = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.CosAzimuth);
            var sinAz = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.SinAzimuth);
            var cosEl = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.CosElevation);
            var sinEl = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.SinElevation);
            var az = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Azimuth);
            var el = (float*)this.AlignedBuffer.GetVector(AlignedScanLineBuffer.BufferContentType.Elevation);
            for (int i = 0; i < this.NumElevations; ++i)
            {
                // Atan2 takes the sine first and the cosine second and returns a value in [-π, π].
                // For example, sin 0 with cos -1 gives π, and sin -1 with cos 0 gives -π/2, which
                // ToUnsigned moves to 3π/2. The pair need not lie exactly on the unit circle for
                // Atan2 to give its angle.
                az[i] = (float)ToUnsigned(System.Math.Atan2(sinAz[i], cosAz[i]));
                el[i] = (float)ToUnsigned(System.Math.Atan2(sinEl[i], cosEl[i]));
            }
        }

        private static double ToUnsigned(double angle)
        {
            // Adds one full turn only to negative angles: -π/2 becomes 3π/2, while 0 and π are
            // returned unchanged.
            return angle < 0 ? angle + 2.0 * System.Math.PI : angle;
        }
    }
}

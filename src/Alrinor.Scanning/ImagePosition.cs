/*
 * Describes one image position by its sensor direction, face, azimuth and elevation ids and an
 * internal index. All are fixed at construction and formatted into a short name and a debug
 * string.
 */
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    public class ImagePosition
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ImagePosition(SensorDirection direction, int azimuthPositionId, int elevationPositionId, int internalIndex, Face face = Face.Face1)
        {
            Direction = direction;
            AzimuthPositionId = azimuthPositionId;
            ElevationPositionId = elevationPositionId;
            InternalIndex = internalIndex;
            Face = face;
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Each id is padded to two digits, so azimuth 3 and elevation 12 give Img-0312. An
                // id above 99 prints all its digits, and the name then no longer splits into two
                // equal parts.
                return string.Format("Img-{0:00}{1:00}", AzimuthPositionId, ElevationPositionId);
            }
        }

        public SensorDirection Direction { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public Face Face { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int AzimuthPositionId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int ElevationPositionId { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int InternalIndex { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return string.Format("AzIdx:{0:00} ElIdx:{1:00} Direction:{2} Face:{3}",
                AzimuthPositionId, ElevationPositionId, Direction, Face.Face1 == Face ? "I" : "II");
        }
    }
}

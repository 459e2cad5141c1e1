using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A point currently touched on the touch screen, in screen pixels.
    /// </summary>
    [DataContract]
    public class TouchPoint
    {
        public TouchPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        [DataMember]
        public int X { get; private set; }

        [DataMember]
        public int Y { get; private set; }
    }
}

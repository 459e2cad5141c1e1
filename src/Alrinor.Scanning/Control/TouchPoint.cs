using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A point currently touched on the touch screen, in screen pixels.
    /// </summary>
    [DataContract]
    public class TouchPoint
    {
        [DataMember]
        public int X { get; private set; }

        [DataMember]
        public int Y { get; private set; }
    }
}

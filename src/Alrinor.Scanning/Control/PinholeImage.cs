using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A picture of the internal camera with its pinhole model (exterior and interior orientation).
    /// </summary>
    [DataContract]
    public class PinholeImage
    {
        public PinholeImage(byte[] image, ExteriorOrientation exteriorOrientation, InteriorOrientation interiorOrientation)
        {
            Image = image;
            ExteriorOrientation = exteriorOrientation;
            InteriorOrientation = interiorOrientation;
        }

        [DataMember]
        public byte[] Image { get; private set; }

        [DataMember]
        public ExteriorOrientation ExteriorOrientation { get; private set; }

        [DataMember]
        public InteriorOrientation InteriorOrientation { get; private set; }
    }
}

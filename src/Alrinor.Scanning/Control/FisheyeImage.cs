using System.Runtime.Serialization;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// A picture of the external fisheye camera with the orientation it was taken in.
    /// </summary>
    [DataContract]
    public class FisheyeImage
    {
        public FisheyeImage(byte[] image, ExtCamFisheyeImageOrientation orientation)
        {
            Image = image;
            Orientation = orientation;
        }

        [DataMember]
        public byte[] Image { get; private set; }

        [DataMember]
        public ExtCamFisheyeImageOrientation Orientation { get; private set; }
    }
}

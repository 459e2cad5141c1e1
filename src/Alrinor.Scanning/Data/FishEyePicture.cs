using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// One image of the external (fisheye) camera with its camera model and alidade rotation.
    /// </summary>
    [DataContract]
    public class FishEyePicture : Picture
    {
        public FishEyePicture(Guid resultId, int index, BlobSliceData blob)
            : base(resultId, index, blob)
        {
        }

        [DataMember]
        public ExtCamFisheyeImageOrientation Model { get; set; }
    }
}

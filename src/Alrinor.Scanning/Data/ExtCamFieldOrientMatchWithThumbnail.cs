using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A target found in an external camera image together with the image section around it (encoded image).
    /// </summary>
    [DataContract]
    public class ExtCamFieldOrientMatchWithThumbnail : ExtCameraOrientFitMatch
    {
        public ExtCamFieldOrientMatchWithThumbnail(ExtCameraOrientFitMatch match, byte[] thumbnail)
            : base(match)
        {
            this.Thumbnail = thumbnail;
        }

        /// <summary>
        /// Takes the thumbnail of <paramref name="match"/> and the fit values of <paramref name="update"/>.
        /// </summary>
        public ExtCamFieldOrientMatchWithThumbnail(ExtCamFieldOrientMatchWithThumbnail match, ExtCameraOrientFitMatch update)
            : this(update, match.Thumbnail)
        {
        }

        [DataMember]
        public byte[] Thumbnail { get; private set; }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of an image scan with the external camera.
    /// </summary>
    [DataContract]
    public class ImageScanExtCamResult : ScanResult, IImagingResult
    {
        /// <summary>
        /// The start of the name of the images taken for the orientation of the external camera.
        /// </summary>
        public const string CamOriNamePrefix = "ImageCamOri";

        /// <summary>
        /// The pictures taken by their image index, filled while the images arrive.
        /// </summary>
        [DataMember]
        public Dictionary<int, FishEyePicture> _Pictures = new Dictionary<int, FishEyePicture>();

        public ImageScanExtCamResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// Gets the pictures taken in the order of their image index.
        /// </summary>
        public FishEyePicture[] Pictures
        {
            get { return this._Pictures.OrderBy(p => p.Key).Select(p => p.Value).ToArray(); }
        }

        /// <summary>
        /// Gets the number of pictures taken.
        /// </summary>
        public int NoOfFiles
        {
            get { return this._Pictures.Count; }
        }

        /// <summary>
        /// Gets whether the images were taken for the orientation of the external camera.
        /// </summary>
        public bool HasCamOriNamePrefix
        {
            get { return this.Name != null && this.Name.StartsWith(CamOriNamePrefix, StringComparison.Ordinal); }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The result of an image scan with the internal camera.
    /// </summary>
    [DataContract]
    public class ImageScanResult : ScanResult, IImagingResult
    {
        /// <summary>
        /// The pictures taken by their image index, filled while the images arrive.
        /// </summary>
        [DataMember]
        public Dictionary<int, Picture> _Pictures = new Dictionary<int, Picture>();

        public ImageScanResult(Guid id, Guid executionId, Guid projectId, Guid setupId, Guid activityId, DateTime begin, string name = null)
            : base(id, executionId, projectId, setupId, activityId, begin, name)
        {
        }

        /// <summary>
        /// Gets the pictures taken in the order of their image index.
        /// </summary>
        public Picture[] Pictures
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
    }
}

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The blob slices the store wrote for a result from its binary data, one per session and binary type.
    /// </summary>
    [DataContract]
    public class ResultBlobs
    {
        public ResultBlobs(Guid resultId)
        {
            this.ResultId = resultId;
            this.Slices = new List<ScanSlice>();
        }

        [DataMember]
        public Guid ResultId { get; private set; }

        [DataMember]
        public List<ScanSlice> Slices { get; private set; }
    }
}

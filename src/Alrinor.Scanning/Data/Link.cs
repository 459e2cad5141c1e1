/*
 * Records a directed link between two setups. The setup ids and the type are fixed at
 * construction, and Created is stamped at that moment. BundleId and ModificationIndex stay
 * settable for later grouping and change tracking.
 */
using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A link from one setup to another, optionally grouped into a bundle.
    /// </summary>
    [DataContract]
    public class Link
    {
        public Link(Guid fromSetupId, Guid toSetupId, LinkType type)
        {
            this.FromSetupId = fromSetupId;
            this.ToSetupId = toSetupId;
            this.Type = type;
            // DateTime.Now gives local time, so Created carries the creating machine's time zone.
            this.Created = DateTime.Now;
        }

        [DataMember]
        public Guid FromSetupId { get; private set; }

        [DataMember]
        public Guid ToSetupId { get; private set; }

        [DataMember]
        public LinkType Type { get; private set; }

        [DataMember]
        public DateTime Created { get; private set; }

        [DataMember]
        public Guid BundleId { get; set; }

        [DataMember]
        public long ModificationIndex { get; set; }
    }
}

using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Summary of a stored project, filled by the scan store.
    /// </summary>
    [DataContract]
    public class ProjectInfo : IProjectInfo
    {
        public ProjectInfo(Guid id, string name, ScannerType scannerType)
        {
            this.Id = id;
            this.Name = name;
            this.ScannerType = scannerType;
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public ScannerType ScannerType { get; private set; }

        /// <summary>
        /// Gets or sets the size of the project in bytes.
        /// </summary>
        [DataMember]
        public long Size { get; set; }

        [DataMember]
        public int NumberOfControlPoints { get; set; }

        [DataMember]
        public StorageLocation Location { get; set; }

        [DataMember]
        public Version DataSetVersion { get; set; }

        [DataMember]
        public uint ModificationIndex { get; set; }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

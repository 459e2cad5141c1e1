namespace Alrinor.Scanning.Data
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The answer of the storage service when a store is started or stopped.
    /// </summary>
    [DataContract]
    public enum StorageServiceError
    {
        [EnumMember]
        Success,

        [EnumMember]
        InvalidPort,

        [EnumMember]
        PortAlreadyInUse,

        [EnumMember]
        StoragePathAlreadyInUse,

        [EnumMember]
        InvalidDataFolder,

        [EnumMember]
        SocketNotListening
    }
}

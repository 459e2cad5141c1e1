using System.IO;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A service reachable over <see cref="BinaryRpcServiceHost"/>: runs one command whose frame header
    /// (sync word, service index, command) the host has read; reads the rest of the frame and writes any reply.
    /// </summary>
    public interface IBinaryRpcService
    {
        /// <returns>false for a command the service does not know.</returns>
        bool Execute(short command, BinaryReader reader, BinaryWriter writer);
    }
}

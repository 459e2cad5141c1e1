/*
 * Pairs a byte array with a separately stored integer length.
 */
namespace Alrinor.Scanning.BackendAdapter
{
    public struct BlobData
    {
        public int Length;
        public byte[] Data;
    }
}

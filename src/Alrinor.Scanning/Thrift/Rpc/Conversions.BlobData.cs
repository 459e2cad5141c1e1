/*
 * Wraps backend blob data in the RPC BlobData by assigning Data and Length as they are; nothing
 * here checks that the two agree.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BlobData Convert(Alrinor.Scanning.BackendAdapter.BlobData blobData)
        {
            return new BlobData()
            {
                Data = blobData.Data,
                Length = blobData.Length
            };
        }
    }
}

/*
 * Copies a backend storage report into the RPC StorageStatus: whether the storage is attached and
 * its used and free bytes, passed on unchanged and unchecked.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StorageStatus Convert(Alrinor.Scanning.BackendAdapter.StorageStatus storageStatus)
        {
            return new StorageStatus()
            {   
                Attached = storageStatus.Attached,
                UsedBytes = storageStatus.UsedBytes,
                FreeBytes = storageStatus.FreeBytes
            };
        }
    }
}

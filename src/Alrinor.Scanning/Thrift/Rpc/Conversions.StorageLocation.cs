/*
 * Maps storage locations both ways between the scanner's data model and the Thrift RPC enum:
 * internal memory becomes Scanner and external USB becomes UsbStick. The two converters are exact
 * inverses of each other.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static StorageLocation Convert(Alrinor.Scanning.Data.StorageLocation location)
        {
            switch (location)
            {
                case Alrinor.Scanning.Data.StorageLocation.InternalMemory:
                    return StorageLocation.Scanner;
                case Alrinor.Scanning.Data.StorageLocation.ExternalUsb:
                    return StorageLocation.UsbStick;
                // A member added to the data-model enum must be added here and in the reverse
                // converter, or conversion fails at this throw with the value attached.
                default:
                    throw new ArgumentOutOfRangeException("location", location, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Data.StorageLocation Convert(StorageLocation location)
        {
            switch (location)
            {
                case StorageLocation.Scanner:
                    return Alrinor.Scanning.Data.StorageLocation.InternalMemory;
                case StorageLocation.UsbStick:
                    return Alrinor.Scanning.Data.StorageLocation.ExternalUsb;
                default:
                    throw new ArgumentOutOfRangeException("location", location, null);
            }
        }
    }
}

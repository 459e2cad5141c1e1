/*
 * Builds the RPC Progress through its constructor, passing Current then Final; the order must
 * match the constructor's parameters.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Progress Convert(Alrinor.Scanning.BackendAdapter.Progress progress)
        {
            return new Progress(progress.Current, progress.Final);
        }
    }
}

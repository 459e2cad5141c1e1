/*
 * Renders a Guid as text with ToString, the 36-character hyphenated form used for RPC ids.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static System.String Convert(System.Guid guid)
        {
            return guid.ToString();
        }
    }
}

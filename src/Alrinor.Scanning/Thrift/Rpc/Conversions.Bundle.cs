/*
 * Turns a stored bundle into its RPC form, writing the id as text and the creation time through
 * the Convert overload that matches its type.
 */
using System;
using genclr = Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bundle Convert(Alrinor.Scanning.Data.Bundle bundle)
        {
            // ModificationIndex is narrowed to int by an explicit cast to fit the RPC field.
            var newBundle = new Bundle()
            {
                Id = bundle.Id.ToString(),
                Name = bundle.Name,
                CreationTime = Conversions.Convert(bundle.Created),
                ModificationIndex = (int)bundle.ModificationIndex
            };

            return newBundle;
        }
    }
}

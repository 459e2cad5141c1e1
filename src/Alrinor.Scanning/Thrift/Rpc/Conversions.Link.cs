/*
 * Builds the RPC Link from a stored link between two setups: the setup ids and bundle id become
 * text, and the creation time goes through the matching Convert overload.
 */
using System;
using genclr = Alrinor.Scanning.Data;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Link Convert(Alrinor.Scanning.Data.Link link)
        {
            // Type is cast to Int16 and ModificationIndex to int; these explicit casts narrow the
            // values to the RPC field types.
            var newLink = new Link()
            {
                FromId = link.FromSetupId.ToString(),
                ToId = link.ToSetupId.ToString(),
                CreationTime = Conversions.Convert(link.Created),
                Type = (System.Int16)link.Type,
                BundleId = link.BundleId.ToString(),
                ModificationIndex = (int)link.ModificationIndex
            };
            return newLink;
        }
    }
}

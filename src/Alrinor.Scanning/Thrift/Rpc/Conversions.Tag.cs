/*
 * Builds the RPC Tag from a stored tag, copying the plain fields and setting presence flags for
 * the optional position, blob and thumbnail.
 */
using Alrinor.Scanning.Data;
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Tag Convert(Alrinor.Scanning.Data.Tag tag)
        {
            var newTag = new Tag()
            {
                Uuid = tag.Id.ToString(),
                Name = tag.Name,
                Description = tag.Description,
                CreationTime = Conversions.Convert(tag.Created),
                ModificationIndex = (int)tag.ModificationIndex,
            };

            // HasPosition keeps its default unless a position exists; the position then goes
            // through the matching Convert overload.
            if (tag.Position != null)
            {
                newTag.Position = Conversions.Convert(tag.Position);
                newTag.HasPosition = true;
            }
            if (tag.Blob != null)
            {
                // Only the blob's MIME type and file name are set on the RPC tag; the blob itself
                // is not placed on it.
                newTag.MimeType = tag.MimeType;
                newTag.Filename = tag.Filename;
                newTag.HasBlob = true;
            }

            // An empty Guid marks a tag that has no thumbnail.
            newTag.HasThumbnail = (tag.ThumbnailId != System.Guid.Empty);

            return newTag;
        }
    }
}

using System;
using System.IO;

namespace Alrinor.Scanning.BackendAdapter
{
    public struct LwpoSlice
    {
        //! @brief GUID of the blob slice.

        public Guid BlobSliceId;

        //! @brief Denotes the type of LWPO model.

        public Data.LwpoType LwpoTypeId;

        //! @brief Stream containing the slice data.

        public Stream BlobSliceStream;
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A result that holds images.
    /// </summary>
    public interface IImagingResult
    {
        DateTime End { get; }

        /// <summary>
        /// Gets the number of pictures taken.
        /// </summary>
        int NoOfFiles { get; }
    }
}

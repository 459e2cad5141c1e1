using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The outcome of a setup calculation.
    /// </summary>
    public enum CalculateSetupResultState
    {
        /// <summary>Not calculated yet.</summary>
        Initial,

        /// <summary>The setup was calculated.</summary>
        Successful,

        /// <summary>The calculation failed.</summary>
        ErrorDuringCalculation
    }
}

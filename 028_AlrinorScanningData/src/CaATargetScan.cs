using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A target scan of the check and adjust procedure, always in both faces.
    /// </summary>
    [DataContract]
    public class CaATargetScan : TargetScan
    {
        public CaATargetScan(Target target, Vector guessCenter)
            : this(Guid.NewGuid(), target, guessCenter)
        {
        }

        public CaATargetScan(Guid id, Target target, Vector guessCenter)
            : base(id, target, Face.Both, guessCenter, RangeScanMode.Normal, null)
        {
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Calibrates the tilt sensor in the check and adjust procedure.
    /// </summary>
    [DataContract]
    public class CaATiltCalibration : Activity
    {
        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

/*
 * A warm-up step of the instrument carrying no settings; Accept routes it to the visitor's
 * overload for this type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Warms up the instrument.
    /// </summary>
    [DataContract]
    public class WarmUpActivity : Activity
    {
        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

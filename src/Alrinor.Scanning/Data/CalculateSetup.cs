using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Calculates the setup (station and orientation) from backsight target scans.
    /// </summary>
    [DataContract]
    public class CalculateSetup : Activity
    {
        public CalculateSetup(SetupMethod method, IEnumerable<BacksightDefinition> backsightDefinitions, double userDefinedOrientation = 0)
        {
            this.Method = method;
            this.BacksightDefinitions = backsightDefinitions.ToArray();
            this.UserDefinedOrientation = userDefinedOrientation;
        }

        [DataMember]
        public SetupMethod Method { get; private set; }

        [DataMember]
        public BacksightDefinition[] BacksightDefinitions { get; private set; }

        [DataMember]
        public double UserDefinedOrientation { get; private set; }

        /// <summary>
        /// Gets or sets the results of the backsight target scans made before, looked up by their activity.
        /// </summary>
        [DataMember]
        public TargetScanResult[] PreTargetScan { get; set; }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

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
            : base(id, target, Face.Both, guessCenter, null, null)
        {
        }

        /// <summary>
        /// Gets or sets the number of the scan attempt of the target.
        /// </summary>
        [DataMember]
        public int Attempt { get; set; }

        [DataMember]
        public StationTwoAffiliation StationTwo { get; set; }

        /// <summary>
        /// Gets or sets whether the target was scanned successfully, so that it needs no redo.
        /// </summary>
        [DataMember]
        public bool SuccessfulScan { get; set; }

        /// <summary>
        /// Gets the vector the target scan was defined with.
        /// </summary>
        public Vector TargetScanVector
        {
            get { return this.GuessCenter; }
        }

        /// <summary>
        /// Gets the high precision scan of the target: a check and adjust target scan is one itself.
        /// </summary>
        public TargetScan HighPrecisionTarget
        {
            get { return this; }
        }

        /// <summary>
        /// Gets a copy of this target scan with a copy of its target, as an activity of its own (a new id), so that the
        /// scan control keeps the results of both apart.
        /// </summary>
        public CaATargetScan Clone()
        {
            var target = new Target(this.Target.Id, this.Target.TypeName, this.Target.FitType, this.Target.Diameter, this.Target.Height, this.Target.Offset);
            return new CaATargetScan(target, this.GuessCenter)
            {
                Name = this.Name,
                Face = this.Face,
                Attempt = this.Attempt,
                StationTwo = this.StationTwo,
                SuccessfulScan = this.SuccessfulScan,
            };
        }
    }
}

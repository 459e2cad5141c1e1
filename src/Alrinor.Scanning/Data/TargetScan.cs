/*
 * Describes an activity that scans one target around a guessed center, with the given face,
 * optional range scan mode and optional environmental correction. Each public constructor passes
 * its arguments to the protected one, supplying a new id or a null range scan mode when the caller
 * gives none. Accept passes the object to a visitor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Scans a target around a guessed center and fits it.
    /// </summary>
    [DataContract]
    public class TargetScan : Activity
    {
        /// <summary>
        /// Gets a new id and leaves the range scan mode null, so the scan control chooses it.
        /// </summary>
        public TargetScan(Target target, Face face, Vector guessCenter, EnvironmentalCorrection environmentalCorrection = null)
            : this(target, face, guessCenter, (RangeScanMode?)null, environmentalCorrection)
        {
        }

        /// <summary>
        /// Takes a fresh random Guid as the activity id.
        /// </summary>
        public TargetScan(Target target, Face face, Vector guessCenter, RangeScanMode? rangeScanMode, EnvironmentalCorrection environmentalCorrection = null)
            : this(Guid.NewGuid(), target, face, guessCenter, rangeScanMode, environmentalCorrection)
        {
        }

        /// <summary>
        /// Keeps the id the caller passes and leaves the range scan mode null.
        /// </summary>
        public TargetScan(Target target, Face face, Vector guessCenter, Guid id, EnvironmentalCorrection environmentalCorrection = null)
            : this(id, target, face, guessCenter, null, environmentalCorrection)
        {
        }

        protected TargetScan(Guid id, Target target, Face face, Vector guessCenter, RangeScanMode? rangeScanMode, EnvironmentalCorrection environmentalCorrection)
            : base(id)
        {
            this.Target = target;
            this.Face = face;
            this.GuessCenter = guessCenter;
            this.RangeScanMode = rangeScanMode;
            this.EnvironmentalCorrection = environmentalCorrection;
            // The name is copied from the target id when the object is built, or stays null
            // without a target, so a later change of Target.Id does not alter it.
            this.Name = target?.Id;
        }

        [DataMember]
        public Target Target { get; set; }

        [DataMember]
        public Face Face { get; set; }

        [DataMember]
        public Vector GuessCenter { get; set; }

        /// <summary>
        /// Gets the range scan mode of the scan; null leaves it to the scan control.
        /// </summary>
        [DataMember]
        public RangeScanMode? RangeScanMode { get; private set; }

        [DataMember]
        public EnvironmentalCorrection EnvironmentalCorrection { get; private set; }

        /// <summary>
        /// Double dispatch: the visitor's overload for TargetScan runs, so each activity type is
        /// handled without type checks.
        /// </summary>
        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

/*
 * Activity asking for a known external camera orientation to be refined from given target matches.
 * It keeps the matches and the starting VCamera as passed, and Accept hands it to the visitor's
 * overload for this type, which does the work.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Refines a known field orientation of the external camera from given matches.
    /// </summary>
    [DataContract]
    public class ExtCamFieldOrientReCalculation : Activity
    {
        public ExtCamFieldOrientReCalculation(ExtCameraOrientFitMatch[] matches, VCamera orientation)
        {
            this.Matches = matches;
            this.Orientation = orientation;
        }

        [DataMember]
        public ExtCameraOrientFitMatch[] Matches { get; private set; }

        [DataMember]
        public VCamera Orientation { get; private set; }

        public override void Accept(IActivityVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}

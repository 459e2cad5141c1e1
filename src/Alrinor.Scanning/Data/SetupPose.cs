/*
 * Pairs a setup's id with its registered pose matrix for the data contract; the constructor sets
 * both, and the private setters keep them fixed for other code.
 */
using System;
using System.Runtime.Serialization;
using Alrinor.Scanning.Mathematics;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The registered pose (transformation matrix) of a setup.
    /// </summary>
    [DataContract]
    public class SetupPose
    {
        public SetupPose(Guid setupId, Matrix pose)
        {
            this.SetupId = setupId;
            this.Pose = pose;
        }

        [DataMember]
        public Guid SetupId { get; private set; }

        [DataMember]
        public Matrix Pose { get; private set; }
    }
}

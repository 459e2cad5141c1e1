/*
 * Carries the scanner's kinematic calibration as a data contract. Most parameters come as a
 * triplet of doubles (AtBaseTemperature, UserAtBaseTemperature and DeltaP), and each run of
 * triplets is followed by a KinematicParametersState member. BaseTemperature closes the list. The
 * members hold no logic and no checks, so any value passes through unchanged, NaN included.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Kinematic calibration parameters of the scanner as handed out by the scan control; a copy of
    /// the instrument's <see cref="KinParams"/>.
    /// </summary>
    [DataContract]
    public class KinematicParameters
    {
        /// <summary>
        /// No member gives an explicit Name or Order, so the DataContractSerializer uses each
        /// property name as the element name and writes the members alphabetically. Moving a member
        /// changes nothing on the wire; renaming one breaks exchange with peers that still use the
        /// old name.
        /// </summary>
        [DataMember]
        public double Lam1AtBaseTemperature { get; set; }

        [DataMember]
        public double Lam1UserAtBaseTemperature { get; set; }

        [DataMember]
        public double Lam1DeltaP { get; set; }

        [DataMember]
        public double Lam2AtBaseTemperature { get; set; }

        [DataMember]
        public double Lam2UserAtBaseTemperature { get; set; }

        [DataMember]
        public double Lam2DeltaP { get; set; }

        [DataMember]
        public double MuAtBaseTemperature { get; set; }

        [DataMember]
        public double MuUserAtBaseTemperature { get; set; }

        [DataMember]
        public double MuDeltaP { get; set; }

        [DataMember]
        public double EpsAtBaseTemperature { get; set; }

        [DataMember]
        public double EpsUserAtBaseTemperature { get; set; }

        [DataMember]
        public double EpsDeltaP { get; set; }

        [DataMember]
        public double DelElAtBaseTemperature { get; set; }

        [DataMember]
        public double DelElUserAtBaseTemperature { get; set; }

        [DataMember]
        public double DelElDeltaP { get; set; }

        [DataMember]
        public KinematicParametersState KinAngValid { get; set; }

        [DataMember]
        public double SoyAtBaseTemperature { get; set; }

        [DataMember]
        public double SoyUserAtBaseTemperature { get; set; }

        [DataMember]
        public double SoyDeltaP { get; set; }

        [DataMember]
        public double MoxAtBaseTemperature { get; set; }

        [DataMember]
        public double MoxUserAtBaseTemperature { get; set; }

        [DataMember]
        public double MoxDeltaP { get; set; }

        [DataMember]
        public double Ls2AtBaseTemperature { get; set; }

        [DataMember]
        public double Ls2UserAtBaseTemperature { get; set; }

        [DataMember]
        public double Ls2DeltaP { get; set; }

        [DataMember]
        public double Ls3AtBaseTemperature { get; set; }

        [DataMember]
        public double Ls3UserAtBaseTemperature { get; set; }

        [DataMember]
        public double Ls3DeltaP { get; set; }

        /// <summary>
        /// KinOffValid follows Soy, Mox, Ls2 and Ls3 in the same way that KinAngValid follows Lam1
        /// through DelEl.
        /// </summary>
        [DataMember]
        public KinematicParametersState KinOffValid { get; set; }

        [DataMember]
        public double RngOffAtBaseTemperature { get; set; }

        [DataMember]
        public double RngOffUserAtBaseTemperature { get; set; }

        [DataMember]
        public double RngOffDeltaP { get; set; }

        [DataMember]
        public double RngSclAtBaseTemperature { get; set; }

        [DataMember]
        public double RngSclUserAtBaseTemperature { get; set; }

        [DataMember]
        public double RngSclDeltaP { get; set; }

        [DataMember]
        public KinematicParametersState RangeValid { get; set; }

        [DataMember]
        public double LenIdxAtBaseTemperature { get; set; }

        [DataMember]
        public double LenIdxUserAtBaseTemperature { get; set; }

        [DataMember]
        public double LenIdxDeltaP { get; set; }

        [DataMember]
        public double CroIdxAtBaseTemperature { get; set; }

        [DataMember]
        public double CroIdxUserAtBaseTemperature { get; set; }

        [DataMember]
        public double CroIdxDeltaP { get; set; }

        /// <summary>
        /// IncValid is the last state member. BaseTemperature after it is the only member outside
        /// the triplet-and-state pattern.
        /// </summary>
        [DataMember]
        public KinematicParametersState IncValid { get; set; }

        /// <summary>
        /// No member is marked IsRequired, so a message that lacks one still deserializes without
        /// error and leaves that member at its default: 0 for the doubles and NoCal for the states.
        /// </summary>
        [DataMember]
        public Temperature BaseTemperature { get; set; }
    }
}

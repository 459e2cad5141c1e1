using System;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The intensity map chosen by the user for the display of one scan result: measured intensities
    /// from <see cref="InputLow"/> to <see cref="InputHigh"/> are shown from <see cref="OutputLow"/> to
    /// <see cref="OutputHigh"/> (all relative, 0..1).
    /// </summary>
    [DataContract]
    public class UserIntensityMap
    {
        public UserIntensityMap(Guid resultId, float inputLow, float inputHigh, float outputLow, float outputHigh)
        {
            this.ResultId = resultId;
            this.InputLow = inputLow;
            this.InputHigh = inputHigh;
            this.OutputLow = outputLow;
            this.OutputHigh = outputHigh;
        }

        public UserIntensityMap(Guid resultId, NamedIntensityMap intensityMap)
            : this(resultId, intensityMap.InputLow, intensityMap.InputHigh, intensityMap.OutputLow, intensityMap.OutputHigh)
        {
        }

        [DataMember]
        public Guid ResultId { get; private set; }

        [DataMember]
        public float InputLow { get; private set; }

        [DataMember]
        public float InputHigh { get; private set; }

        [DataMember]
        public float OutputLow { get; private set; }

        [DataMember]
        public float OutputHigh { get; private set; }

        /// <summary>
        /// Gets the measured intensity that the map shows as <paramref name="intensity"/>; intensities
        /// outside the output range are taken at its nearer end.
        /// </summary>
        public float AdjustInverseIntensity(float intensity)
        {
            if (this.OutputHigh == this.OutputLow)
            {
                return this.InputLow;
            }

            float output = Math.Min(Math.Max(intensity, Math.Min(this.OutputLow, this.OutputHigh)), Math.Max(this.OutputLow, this.OutputHigh));
            return this.InputLow + (output - this.OutputLow) * (this.InputHigh - this.InputLow) / (this.OutputHigh - this.OutputLow);
        }
    }
}

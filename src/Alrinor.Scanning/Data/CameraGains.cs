/*
 * Stores the red, green and blue gains of a camera as an immutable, serializable triple.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Colour channel gains of a camera.
    /// </summary>
    [DataContract]
    public class CameraGains
    {
        /// <summary>
        /// Values are stored as given, without range checks.
        /// </summary>
        public CameraGains(double redGain, double greenGain, double blueGain)
        {
            this.RedGain = redGain;
            this.GreenGain = greenGain;
            this.BlueGain = blueGain;
        }

        [DataMember]
        public double RedGain { get; private set; }

        [DataMember]
        public double GreenGain { get; private set; }

        [DataMember]
        public double BlueGain { get; private set; }
    }
}

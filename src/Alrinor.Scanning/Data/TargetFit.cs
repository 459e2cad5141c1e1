/*
 * Carries the outcome of one target model fit: the fitted center and normal as sensor-frame
 * vectors, a distance and an orientation angle. The constructor sets them once and nothing changes
 * them afterwards.
 */
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The outcome of fitting a target model into scanned points.
    /// </summary>
    [DataContract]
    public class TargetFit
    {
        public TargetFit(SensorVector center, SensorVector normal, Distance distance, Angle orientation)
        {
            this.Center = center;
            this.Normal = normal;
            this.Distance = distance;
            this.Orientation = orientation;
        }

        [DataMember]
        public SensorVector Center { get; private set; }

        [DataMember]
        public SensorVector Normal { get; private set; }

        [DataMember]
        public Distance Distance { get; private set; }

        [DataMember]
        public Angle Orientation { get; private set; }
    }
}

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The outcome of fitting a target model into scanned points.
    /// </summary>
    public class TargetFit
    {
        public TargetFit(SensorVector center, SensorVector normal, Distance distance, Angle orientation)
        {
            this.Center = center;
            this.Normal = normal;
            this.Distance = distance;
            this.Orientation = orientation;
        }

        public SensorVector Center { get; private set; }

        public SensorVector Normal { get; private set; }

        public Distance Distance { get; private set; }

        public Angle Orientation { get; private set; }
    }
}

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// Colour channel gains of a camera.
    /// </summary>
    public class CameraGains
    {
        public CameraGains(double redGain, double greenGain, double blueGain)
        {
            this.RedGain = redGain;
            this.GreenGain = greenGain;
            this.BlueGain = blueGain;
        }

        public double RedGain { get; private set; }

        public double GreenGain { get; private set; }

        public double BlueGain { get; private set; }
    }
}

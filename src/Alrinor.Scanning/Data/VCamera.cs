using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// The model parameters of the external (fisheye) camera as found by its calibration.
    /// </summary>
    [DataContract]
    public class VCamera
    {
        public VCamera(double[] parameters)
        {
            this.Params = parameters;
        }

        [DataMember]
        public double[] Params { get; private set; }
    }
}

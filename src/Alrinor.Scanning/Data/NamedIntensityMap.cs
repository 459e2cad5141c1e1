using System.IO;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A named mapping of measured intensities onto display grey values: intensities from
    /// <see cref="InputLow"/> to <see cref="InputHigh"/> are shown from <see cref="OutputLow"/> to
    /// <see cref="OutputHigh"/> (all relative, 0..1).
    /// </summary>
    [DataContract]
    public class NamedIntensityMap
    {
        public NamedIntensityMap(string name, float inputLow, float inputHigh, float outputLow, float outputHigh, bool isSystemDefined)
        {
            this.Name = name;
            this.InputLow = inputLow;
            this.InputHigh = inputHigh;
            this.OutputLow = outputLow;
            this.OutputHigh = outputHigh;
            this.IsSystemDefined = isSystemDefined;
        }

        [DataMember]
        public string Name { get; private set; }

        [DataMember]
        public float InputLow { get; private set; }

        [DataMember]
        public float InputHigh { get; private set; }

        [DataMember]
        public float OutputLow { get; private set; }

        [DataMember]
        public float OutputHigh { get; private set; }

        /// <summary>
        /// Gets whether the map comes with the system (and cannot be removed).
        /// </summary>
        [DataMember]
        public bool IsSystemDefined { get; private set; }

        /// <summary>
        /// Reads a map from an intensity map file (the map's data contract XML).
        /// </summary>
        public static NamedIntensityMap ReadFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
            {
                return (NamedIntensityMap)new DataContractSerializer(typeof(NamedIntensityMap)).ReadObject(stream);
            }
        }
    }
}

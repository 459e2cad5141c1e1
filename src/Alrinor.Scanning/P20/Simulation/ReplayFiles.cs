using System;
using System.Xml.Serialization;

namespace Alrinor.Scanning.P20.Simulation
{
   
    /// <summary>
    /// Serializable structure that contains a summary of the replay files configuration
    /// </summary>
    [Serializable]
    [XmlRootAttribute("replayFiles")]
    public class ReplayFiles
    {
        /// <summary>
        /// Configure the behavior when we popout the point cloud from the list after each scan
        /// </summary>
        [XmlElementAttribute("popAfterEachReplayFile")]
        public bool PopAfterEachReplayFile { get; set; }

        /// <summary>
        /// Configure the behavior when we poppup the point cloud from the list before each scan
        /// </summary>
        [XmlElementAttribute("popBeforeEachReplayFile")]
        public bool PopBeforeEachReplayFile { get; set; }

        /// <summary>
        /// Configure the simulator to blend 
        /// during a scan mode
        /// </summary>
        [XmlElementAttribute("blendReplayFiles")]
        public bool BlendReplayFiles { get; set; }

        /// <summary>
        ///  Configure the simulator to run the replay in real time
        /// </summary>
        [XmlElementAttribute("realTime")]
        public bool RealTime { get; set; }

        /// <summary>
        /// Collection of filename to read
        /// </summary>
        [XmlArrayItemAttribute("fileName")]
        [XmlArrayAttribute("fileNames")]
        public string[] FileNames { get; set; }
    }
}

namespace Alrinor.Scanning.Control
{
    /// <summary>
    /// Selection for instrument version query
    /// </summary>
    public enum VersionType
    {
        /// <summary>
        /// The BBRunware Version
        /// </summary>
        P20BbRunwareVersion = 0,
        
        /// <summary>
        /// The Software Version for Processor 2 SB2
        /// </summary>
        P20Sb2SoftwareVersion,
       
        /// <summary>
        /// The Software Version for WFD device 
        /// </summary>
        P20WfdSoftwareVersion,
 
        /// <summary>
        /// The Software Version of the Overall Build like BETA1 or PREREL2
        /// </summary>
        P20OverallBuildSoftwareVersion,
     
        /// <summary>
        /// The Hardware Revision like Alpha, BetaRev1, ProdRev1 ...
        /// </summary>
        P20HardwareRevision,
       
        /// <summary>
        /// The Operating System Version like WindowsCE 3.0
        /// </summary>
        P20OperatingSystemVersion,
    }
}

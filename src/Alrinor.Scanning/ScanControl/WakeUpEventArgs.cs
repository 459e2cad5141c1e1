using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Hardware;

namespace Alrinor.Scanning.ScanControl
{
    /// <summary>
    /// Additional event arguments with information about setup
    /// to be transmitted to the client application
    /// </summary>
    public class WakeUpEventArgs : EventArgs
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="scanStoreConnection">Scan data for export</param>
        /// <param name="projectName">Name of the project</param>
        /// <param name="stationId">Station Id</param>
        public WakeUpEventArgs(ScanStoreConnection scanStoreConnection, string projectName, string stationId)
        {
            StationId = stationId;
            ProjectName = projectName;
            ScanStoreConnection = scanStoreConnection;
        }

        /// <summary>
        /// Scan data for export
        /// </summary>
        public ScanStoreConnection ScanStoreConnection { get; private set; }
 
        /// <summary>
        /// Name of the Project
        /// </summary>
        public string ProjectName { get; private set; }
 
        /// <summary>
        /// Station Id
        /// </summary>
        public string StationId { get; private set; }
    }
}

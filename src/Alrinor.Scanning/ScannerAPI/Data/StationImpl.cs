using System;
using System.Linq;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Represent a scanning station.
    /// </summary>
    internal class StationImpl : IStation
    {
        #region Properties

        /// <summary>
        /// Gets/sets the name of the setup.
        /// </summary>
        public string Name { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Get the Unique ID of the scan world station.
        /// </summary>
        public Guid Id { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the creation date of the station.
        /// </summary>
        public DateTime CreationDate { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the station Northing.
        /// </summary>
        public double Northing { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the station Easting.
        /// </summary>
        public double Easting { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the station Height.
        /// </summary>
        public double Height { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the number of scan worlds this station have.
        /// </summary>
        public int NumberOfScanWorlds { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }

        /// <summary>
        /// Gets/sets the unique ID of the project which contains the station.
        /// </summary>
        public Guid ProjectId { [MethodImplAttribute(MethodImplOptions.NoInlining)] get; [MethodImplAttribute(MethodImplOptions.NoInlining)] set; }
        #endregion
        #region Constructors

        /// <summary>
        /// Internal constructor of a station.
        /// </summary>
        /// <param name="station">Station object from the server</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public StationImpl(Alrinor.Scanning.Data.Station station)
        {
            Name = station.StationPoint.Name;
            Id = station.StationPoint.Id;
            CreationDate = station.StationPoint.TimeStamp;

            Northing = station.StationPoint.Northing;
            Easting = station.StationPoint.Easting;
            Height = station.StationPoint.Height;

            NumberOfScanWorlds = station.ScanWorlds.Count();

            ProjectId = station.StationPoint.ProjectId;
        }
        #endregion
    }
}

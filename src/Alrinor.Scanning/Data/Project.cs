using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A project: its description and the setups made in it.
    /// </summary>
    [DataContract]
    public class Project
    {
        public Project()
        {
            this.Id = Guid.NewGuid();
            this.Date = DateTime.Now;
            this.StationIdTemplate = string.Empty;
            this.Setups = new List<Setup>();
            this.Traverses = new List<Traverse>();
        }

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public StorageLocation Location { get; set; }

        [DataMember]
        public ScannerType ScannerType { get; set; }

        [DataMember]
        public uint ModificationIndex { get; set; }

        [DataMember]
        public Guid ThumbnailId { get; set; }

        /// <summary>
        /// Gets or sets the prefix of new station names; empty when the configured prefix applies.
        /// </summary>
        [DataMember]
        public string StationIdTemplate { get; set; }

        [DataMember]
        public List<Setup> Setups { get; private set; }

        [DataMember]
        public List<Traverse> Traverses { get; private set; }

        /// <summary>
        /// Gets the setups grouped by their station point.
        /// </summary>
        public IEnumerable<Station> Stations
        {
            get
            {
                return this.Setups.Where(e => e.StationPoint != null)
                    .GroupBy(e => e.StationPoint.Id)
                    .Select(g => new Station(g.First().StationPoint, g.ToArray()));
            }
        }

        public Setup AddSetup(SetupMethod method, Point stationPoint, string instrumentSerialNr, string instrumentType, string instrumentFirmware,
            GpsPosition lastGpsPosition, double heightOverPoint, double orientation, double omega, double phi)
        {
            var setup = new Setup(stationPoint.Name, method, stationPoint, instrumentSerialNr, instrumentType, instrumentFirmware,
                heightOverPoint, orientation, omega, phi, lastGpsPosition);
            return this.Add(setup);
        }

        public Setup AddStdSetup(Point stationPoint, string instrumentSerialNr, string instrumentType, string instrumentFirmware,
            GpsPosition lastGpsPosition, double heightOverPoint, double orientation, double omega, double phi)
        {
            return this.AddSetup(SetupMethod.Standard, stationPoint, instrumentSerialNr, instrumentType, instrumentFirmware,
                lastGpsPosition, heightOverPoint, orientation, omega, phi);
        }

        /// <summary>
        /// Adds a standard setup on a new station point named from <paramref name="stationNamePrefix"/>.
        /// </summary>
        public Setup AddStdSetup(string instrumentSerialNr, string instrumentType, string instrumentFirmware, GpsPosition lastGpsPosition,
            string stationNamePrefix, double heightOverPoint, double orientation, double omega, double phi)
        {
            var stationPoint = new Point(this.GetNextStationName(stationNamePrefix), this.Id, CoordinateType.Unknown, 0, 0, 0);
            return this.AddStdSetup(stationPoint, instrumentSerialNr, instrumentType, instrumentFirmware, lastGpsPosition, heightOverPoint, orientation, omega, phi);
        }

        /// <summary>
        /// Adds a standard setup on a new station point named <paramref name="setupName"/>, or the next free station name when it is empty.
        /// </summary>
        public Setup AddNamedStdSetup(string setupName, string instrumentSerialNr, string instrumentType, string instrumentFirmware,
            GpsPosition lastGpsPosition, double heightOverPoint, double orientation, double omega, double phi)
        {
            var name = string.IsNullOrEmpty(setupName) ? this.GetNextStationName() : setupName;
            var stationPoint = new Point(name, this.Id, CoordinateType.Unknown, 0, 0, 0);
            return this.AddStdSetup(stationPoint, instrumentSerialNr, instrumentType, instrumentFirmware, lastGpsPosition, heightOverPoint, orientation, omega, phi);
        }

        /// <summary>
        /// Adds a setup on a known station whose orientation was entered directly.
        /// </summary>
        public Setup AddQuickOrientationSetup(string instrumentSerialNr, string instrumentType, string instrumentFirmware, Point stationPoint,
            EnvironmentalCorrection environmentalCorrection, double heightOverPoint, double orientation, double userDefinedOrientation)
        {
            var setup = new Setup(Guid.NewGuid(), DateTime.Now, this.Id, instrumentSerialNr, instrumentType, instrumentFirmware, stationPoint.Name,
                SetupMethod.QuickOrientation, stationPoint, orientation, 0, 0, heightOverPoint, userDefinedOrientation, 0, 0, 0, 0, null, 0, Guid.Empty);
            return this.Add(setup);
        }

        public void RemoveSetup(Setup setup)
        {
            this.Setups.RemoveAll(e => e.Id == setup.Id);
        }

        /// <summary>
        /// Gets the next free station name from the station template: the template followed by the
        /// number after the highest number used with it.
        /// </summary>
        public string GetNextStationName()
        {
            return this.GetNextStationName(this.StationIdTemplate);
        }

        /// <summary>
        /// Gets a traverse name not used in the project: the prefix followed by the number after the
        /// highest number used with it.
        /// </summary>
        public string CreateUniqueTraverseName(string prefix)
        {
            return NextNumberedName(prefix, this.Traverses.Select(e => e.Name));
        }

        /// <summary>
        /// The prefix followed by the number after the highest number that a name of <paramref name="names"/>
        /// has after the prefix.
        /// </summary>
        internal static string NextNumberedName(string prefix, IEnumerable<string> names)
        {
            prefix = prefix ?? string.Empty;
            int highest = 0;
            foreach (string name in names.Where(e => e != null))
            {
                int number;
                if (name.StartsWith(prefix, StringComparison.Ordinal) &&
                    int.TryParse(name.Substring(prefix.Length), NumberStyles.None, CultureInfo.InvariantCulture, out number))
                {
                    highest = Math.Max(highest, number);
                }
            }

            return prefix + (highest + 1).ToString(CultureInfo.InvariantCulture);
        }

        private string GetNextStationName(string prefix)
        {
            return NextNumberedName(prefix, this.Setups.Where(e => e.StationPoint != null).Select(e => e.StationPoint.Name));
        }

        private Setup Add(Setup setup)
        {
            setup.StationPoint.IsStationPoint = true;
            this.Setups.Add(setup);
            return setup;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (this.Setups == null)
            {
                this.Setups = new List<Setup>();
            }

            if (this.Traverses == null)
            {
                this.Traverses = new List<Traverse>();
            }

            if (this.StationIdTemplate == null)
            {
                this.StationIdTemplate = string.Empty;
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// A traverse of a project: the setups made on its stations in order, the station being measured
    /// and the results of the closing calculation. A station is entered by <see cref="Move"/> after the
    /// foresight of the station before was measured; until its setup is added the traverse is moved.
    /// </summary>
    [DataContract]
    public class Traverse : INotifyPropertyChanged
    {
        [DataMember]
        private TraverseState state;

        [DataMember]
        private int currentStationIdx;

        [DataMember]
        private List<TraverseSetup> traverseSetups = new List<TraverseSetup>();

        public Traverse(Guid projectId, string name, string description, string creator)
        {
            this.Id = Guid.NewGuid();
            this.ProjectId = projectId;
            this.Name = name;
            this.Description = description;
            this.Creator = creator;
            this.Date = DateTime.Now;
            this.state = TraverseState.Open;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [DataMember]
        public Guid Id { get; private set; }

        [DataMember]
        public Guid ProjectId { get; private set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Creator { get; set; }

        [DataMember]
        public DateTime Date { get; private set; }

        /// <summary>
        /// Gets or sets the state; the traverse calculation sets it when it adjusts or unadjusts.
        /// </summary>
        public TraverseState State
        {
            get
            {
                return this.state;
            }

            set
            {
                if (this.state != value)
                {
                    this.state = value;
                    this.OnPropertyChanged("State");
                }
            }
        }

        /// <summary>
        /// Gets the setups of the traverse in the order they were added.
        /// </summary>
        public IEnumerable<TraverseSetup> TraverseSetups
        {
            get { return this.traverseSetups; }
        }

        /// <summary>
        /// Gets the index of the station being measured.
        /// </summary>
        public int CurrentStationIdx
        {
            get { return this.currentStationIdx; }
        }

        /// <summary>
        /// Gets the number of stations that have a setup.
        /// </summary>
        public int NoOfStations
        {
            get { return this.traverseSetups.Count == 0 ? 0 : this.traverseSetups.Max(e => e.StationIdx) + 1; }
        }

        public bool IsEmpty
        {
            get { return this.traverseSetups.Count == 0; }
        }

        /// <summary>
        /// Gets a value indicating whether the current station has no setup yet (as after a move, or
        /// on the first station of an empty traverse).
        /// </summary>
        public bool IsMoved
        {
            get { return this.GetCurrentSetup() == null; }
        }

        /// <summary>
        /// Gets or sets the closing error (measured minus known position of the closing point).
        /// </summary>
        [DataMember]
        public Vector ClosingError { get; set; }

        /// <summary>
        /// Gets or sets the length of the traverse in meters.
        /// </summary>
        [DataMember]
        public double Distance { get; set; }

        /// <summary>
        /// Gets or sets the length of the adjusted traverse in meters.
        /// </summary>
        [DataMember]
        public double AdjustedDistance { get; set; }

        /// <summary>
        /// Gets or sets the angular closing error in radians.
        /// </summary>
        [DataMember]
        public double DeltaAz { get; set; }

        /// <summary>
        /// Gets the last setup of the current station; null while the traverse is moved.
        /// </summary>
        public TraverseSetup GetCurrentSetup()
        {
            return this.traverseSetups.LastOrDefault(e => e.StationIdx == this.currentStationIdx);
        }

        /// <summary>
        /// Gets the last setup of the station before the current one; null on the first station.
        /// </summary>
        public TraverseSetup GetPreviousSetup()
        {
            return this.traverseSetups.LastOrDefault(e => e.StationIdx == this.currentStationIdx - 1);
        }

        public TraverseSetup GetFirstSetup()
        {
            return this.traverseSetups.FirstOrDefault(e => e.StationIdx == 0);
        }

        /// <summary>
        /// Tells whether the current station stands on a known point, that is, whether the foresight
        /// of the station before was measured to a point already known in a project.
        /// </summary>
        public bool IsCurrentStationControlPoint()
        {
            TraverseSetup previous = this.GetPreviousSetup();
            return previous != null && previous.ForesightSentMeasurements;
        }

        /// <summary>
        /// Adds a setup on the current station.
        /// </summary>
        /// <param name="setupId">The setup.</param>
        /// <param name="foresightResultId">The target scan of the foresight; Guid.Empty without foresight.</param>
        /// <param name="stationCoordinate">The coordinate of the station point as measured.</param>
        /// <param name="foresightSentMeasurements">Whether the foresight was measured to a known point.</param>
        public void AddTraverseSetup(Guid setupId, Guid foresightResultId, Coordinate stationCoordinate, bool foresightSentMeasurements)
        {
            var traverseSetup = new TraverseSetup(setupId, this.currentStationIdx)
            {
                ForesightResultId = foresightResultId,
                StationCoordinate = stationCoordinate,
                ForesightSentMeasurements = foresightSentMeasurements
            };
            this.traverseSetups.Add(traverseSetup);
            this.OnPropertyChanged("TraverseSetups");
        }

        public void AddTraverseSetupWithoutForesight(Guid setupId, Coordinate stationCoordinate)
        {
            this.AddTraverseSetup(setupId, Guid.Empty, stationCoordinate, false);
        }

        /// <summary>
        /// Sets the foresight of the current setup.
        /// </summary>
        public void AddForesightToCurrentSetup(Guid foresightResultId, bool foresightSentMeasurements)
        {
            TraverseSetup current = this.GetCurrentSetup();
            if (current == null)
            {
                throw new InvalidOperationException("The current station of the traverse has no setup");
            }

            current.ForesightResultId = foresightResultId;
            current.ForesightSentMeasurements = foresightSentMeasurements;
            this.OnPropertyChanged("TraverseSetups");
        }

        /// <summary>
        /// Tells whether the traverse can go on to the next station: the current station has its
        /// foresight and is not the closing point.
        /// </summary>
        public bool CanMove()
        {
            TraverseSetup current = this.GetCurrentSetup();
            return this.state == TraverseState.Open && current != null && current.ForesightResultId != Guid.Empty
                && !this.IsCurrentStationControlPoint();
        }

        /// <summary>
        /// Goes on to the next station.
        /// </summary>
        public void Move()
        {
            this.currentStationIdx++;
            this.OnPropertyChanged("CurrentStationIdx");
        }

        /// <summary>
        /// Goes back to the station before.
        /// </summary>
        public void MoveBack()
        {
            if (this.currentStationIdx > 0)
            {
                this.currentStationIdx--;
                this.OnPropertyChanged("CurrentStationIdx");
            }
        }

        /// <summary>
        /// Tells whether the traverse ends on the current station: it stands on a known point.
        /// </summary>
        public bool MustClose()
        {
            return this.state == TraverseState.Open && this.GetCurrentSetup() != null && this.IsCurrentStationControlPoint();
        }

        /// <summary>
        /// Tells whether the traverse can be closed: the current station stands on a known point or its
        /// foresight was measured to one.
        /// </summary>
        public bool CanClose()
        {
            TraverseSetup current = this.GetCurrentSetup();
            return this.state == TraverseState.Open && current != null
                && (this.IsCurrentStationControlPoint() || (current.ForesightResultId != Guid.Empty && current.ForesightSentMeasurements));
        }

        public void Close()
        {
            this.State = TraverseState.Closed;
        }

        /// <summary>
        /// Tells whether the traverse can be given up: the current station has a setup but no foresight
        /// and the traverse cannot be closed on it.
        /// </summary>
        public bool CanAbort()
        {
            TraverseSetup current = this.GetCurrentSetup();
            return this.state == TraverseState.Open && current != null && current.ForesightResultId == Guid.Empty
                && !this.IsCurrentStationControlPoint();
        }

        public void Abort()
        {
            this.State = TraverseState.Aborted;
        }

        /// <summary>
        /// Tells whether the measurement of a closed or aborted traverse can be taken up again.
        /// </summary>
        public bool CanOpen()
        {
            return this.state == TraverseState.Closed || this.state == TraverseState.Aborted;
        }

        public void Open()
        {
            this.State = TraverseState.Open;
        }

        public override string ToString()
        {
            return this.Name;
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (this.traverseSetups == null)
            {
                this.traverseSetups = new List<TraverseSetup>();
            }
        }
    }
}

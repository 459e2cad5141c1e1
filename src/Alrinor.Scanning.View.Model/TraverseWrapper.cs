/*
 * Read-only view of a Traverse for display. Every property forwards to the wrapped object on each
 * read, so values track the traverse's current state and nothing is cached or copied.
 */
using System;
using System.Windows;
using System.Windows.Media.Media3D; 
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;
using Alrinor.Scanning.Measurement.Data;

namespace Alrinor.Scanning.View.Model
{
    using Traverse = Alrinor.Scanning.Data.Traverse;
    public class TraverseWrapper
    {
        #region Constructor
        public TraverseWrapper(Traverse traverse) 
        {
            // The reference is stored without a null check; with a null traverse every property
            // getter throws NullReferenceException.
            m_traverseValue = traverse;
        } 
        #endregion

        #region Public properties
        public string TraverseId
        {
            get { return m_traverseValue.Name; }
        } 
        public int NoOfStn
        {
            get {return m_traverseValue.NoOfStations; }
        }

        public TraverseState Status
        {
            get { return m_traverseValue.State; }
        }

        public Traverse Value
        {
            get { return m_traverseValue; }
        }

        public Guid Id
        {
            get { return m_traverseValue.Id; }
        }

        public Vector ClosingError
        {
            get { return m_traverseValue.ClosingError; }
        }

        public double Distance
        {
            get { return m_traverseValue.Distance; }
        }

        public bool CanClose
        {
            // Calls CanClose on every read, so each query re-runs the traverse's check rather than
            // using a stored answer.
            get { return m_traverseValue.CanClose(); }
        }

        public Guid ProjectId
        {
            get { return m_traverseValue.ProjectId; }
        }
        #endregion


        #region Private member
        private readonly Traverse m_traverseValue; 
        #endregion

    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Alrinor.Scanning.Hardware;

// ReSharper disable once CheckNamespace

namespace Alrinor.Scanning.ScanControl
{
    /// <summary>
    /// Multiplex a observer with different observers.
    /// One line is only prepared once, even if there are multile observers.
    /// </summary>
    public class MultiplexScanLineObserver : IScanLineObserver
    {
        private readonly IEnumerable<IScanLineObserver> m_observers;

        /// <summary>
        /// Initializes a new instance of the class MultiplexScanLineObserver.
        /// </summary>
        public MultiplexScanLineObserver(IEnumerable<IScanLineObserver> observers)
        {
            m_observers = observers as IList<IScanLineObserver> ?? observers.ToArray();
        }

        /// <summary>
        /// Initializes a new instance of the class MultiplexScanLineObserver.
        /// </summary>
        public MultiplexScanLineObserver(params IScanLineObserver[] observers)
            : this((IEnumerable<IScanLineObserver>)observers)
        { }

        private void ForeachObserver(Action<IScanLineObserver> action)
        {
            if (m_observers == null) return;
            if (action == null) return;
            foreach (var observer in m_observers)
            {
                action(observer);
            }
        }

        #region IMultiplexObserver Members

        ///<inheritdoc/>
        public void OnHeader(byte[] data)
        {
            ForeachObserver(d => d.OnHeader(data));
        }

        ///<inheritdoc/>
        public void OnFooter(byte[] data)
        {
            ForeachObserver(d => d.OnFooter(data));
        }

        ///<inheritdoc/>
        public void OnNextLine(IScanLineContainer lineContainer)
        {
            ForeachObserver(d =>
            {
                lineContainer.ProcessedDataStream.Position = 0; // set read pointer to start, else benchmark may fail
                d.OnNextLine(lineContainer);
            });
        }

        ///<inheritdoc/>
        public void OnCompleted()
        {
            ForeachObserver(d => d.OnCompleted());
        }

        ///<inheritdoc/>
        public void OnError(Exception error)
        {
            ForeachObserver(d => d.OnError(error));
        }

        #endregion
    }
}

/*
 * Copies every event of the scan and measurement controls into a queue for each client session and
 * lets clients long-poll those queues. OnEvent runs on the controls' threads, adds one shared
 * EventMessage to each live queue and wakes any waiters. WaitForEvents blocks on the same monitor
 * until its queue has events or its time runs out, then empties the queue. One lock guards all
 * sessions, because a single instance serves concurrent calls. Dispose detaches the handlers the
 * constructor attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Forwards the scan control's and the measurement control's events to the sessions of remote clients: each session queues the events raised since
    /// its client last fetched them. <see cref="EventServiceHost"/> serves it.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class EventService : IEventService, IDisposable
    {
        /// <summary>Events kept for a session that does not fetch them; the oldest go first.</summary>
        private const int QueueCapacity = 200;

        /// <summary>A session whose client has not fetched for this long is dropped.</summary>
        private static readonly TimeSpan SessionTimeout = TimeSpan.FromMinutes(1);

        /// <summary>
        /// One monitor covers the session table, every queue and the wake-ups. Monitor.Wait
        /// releases it while waiting, so OnEvent and CloseSession can enter and pulse.
        /// </summary>
        private readonly object syncRoot = new object();
        private readonly Dictionary<Guid, Session> sessions = new Dictionary<Guid, Session>();
        private readonly IScanControlEvents scanControlEvents;
        private readonly IMeasurementControlEvents measurementControlEvents;

        public EventService(IScanControlEvents scanControlEvents, IMeasurementControlEvents measurementControlEvents)
        {
            this.scanControlEvents = scanControlEvents;
            this.measurementControlEvents = measurementControlEvents;
            measurementControlEvents.InitMeasurementEvent += OnEvent;
            measurementControlEvents.SetMeasurementParametersEvent += OnEvent;
            scanControlEvents.ProgressChangedEvent += OnEvent;
            scanControlEvents.NotificationEvent += OnEvent;
            scanControlEvents.ActivePowerSourceChanged += OnEvent;
            scanControlEvents.ScanParametersChangedEvent += OnEvent;
            scanControlEvents.ScanControlStateChanged += OnEvent;
            scanControlEvents.PowerInfoChanged += OnEvent;
            scanControlEvents.DiskInfoChanged += OnEvent;
            scanControlEvents.WakeUpInfoChanged += OnEvent;
            scanControlEvents.UpsideDownChanged += OnEvent;
        }

        public Guid OpenSession()
        {
            var id = Guid.NewGuid();
            lock (syncRoot)
            {
                // LastFetch starts now, so a new session gets a full SessionTimeout before its
                // first fetch.
                sessions.Add(id, new Session { LastFetch = DateTime.UtcNow });
            }
            return id;
        }

        public void CloseSession(Guid sessionId)
        {
            lock (syncRoot)
            {
                sessions.Remove(sessionId);
                // Wakes any WaitForEvents call on this session, so it finds the id gone and throws
                // at once instead of sleeping out its timeout.
                Monitor.PulseAll(syncRoot);
            }
        }

        public EventMessage[] WaitForEvents(Guid sessionId, int timeoutMilliseconds)
        {
            // The deadline is fixed before taking the lock, so time spent waiting for the lock
            // counts against it. A timeout of 0 or less returns at once, possibly with an empty
            // array.
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMilliseconds);
            lock (syncRoot)
            {
                while (true)
                {
                    Session session;
                    // Checked on each pass, because the session can be closed or expired while
                    // this call waits.
                    if (!sessions.TryGetValue(sessionId, out session))
                    {
                        throw new FaultException("Unknown event session");
                    }
                    // Refreshed on every pass, so a client blocked in this call is not counted as
                    // idle.
                    session.LastFetch = DateTime.UtcNow;
                    var left = end - DateTime.UtcNow;
                    if (session.Queue.Count > 0 || left <= TimeSpan.Zero)
                    {
                        var events = session.Queue.ToArray();
                        session.Queue.Clear();
                        return events;
                    }
                    // Any pulse wakes every waiter, even for another session's events, so the loop
                    // rechecks its own queue and the time left.
                    Monitor.Wait(syncRoot, left);
                }
            }
        }

        private void OnEvent(object sender, EventArgs e)
        {
            var message = new EventMessage(e);
            lock (syncRoot)
            {
                var now = DateTime.UtcNow;
                // Idle sessions are pruned only here, so while no events are raised an abandoned
                // session stays. ToList copies the keys first because the dictionary cannot change
                // during enumeration.
                foreach (var expired in sessions.Where(s => now - s.Value.LastFetch > SessionTimeout).Select(s => s.Key).ToList())
                {
                    sessions.Remove(expired);
                }
                foreach (var session in sessions.Values)
                {
                    // With 200 already queued, one event is dropped before the new one is added,
                    // so a queue never exceeds QueueCapacity.
                    while (session.Queue.Count >= QueueCapacity)
                    {
                        session.Queue.Dequeue();
                    }
                    session.Queue.Enqueue(message);
                }
                Monitor.PulseAll(syncRoot);
            }
        }

        public void Dispose()
        {
            // Mirrors the constructor's subscriptions one for one. It neither closes sessions nor
            // wakes waiters.
            measurementControlEvents.InitMeasurementEvent -= OnEvent;
            measurementControlEvents.SetMeasurementParametersEvent -= OnEvent;
            scanControlEvents.ProgressChangedEvent -= OnEvent;
            scanControlEvents.NotificationEvent -= OnEvent;
            scanControlEvents.ActivePowerSourceChanged -= OnEvent;
            scanControlEvents.ScanParametersChangedEvent -= OnEvent;
            scanControlEvents.ScanControlStateChanged -= OnEvent;
            scanControlEvents.PowerInfoChanged -= OnEvent;
            scanControlEvents.DiskInfoChanged -= OnEvent;
            scanControlEvents.WakeUpInfoChanged -= OnEvent;
            scanControlEvents.UpsideDownChanged -= OnEvent;
        }

        private class Session
        {
            public readonly Queue<EventMessage> Queue = new Queue<EventMessage>();
            public DateTime LastFetch;
        }
    }
}

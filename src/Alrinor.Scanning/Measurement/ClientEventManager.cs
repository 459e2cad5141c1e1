/*
 * Keeps one event session with the scanner's event service and passes its events to local
 * handlers. OpenSession opens the session and starts a background thread that keeps asking the
 * service for events. CloseSession stops that thread before closing the session and the channel.
 * Each Subscribe method stores a handler under a new id with the args type it takes. The thread
 * hands each event only to subscriptions whose type equals the args' exact runtime type. The
 * subscription table is shared by callers and the thread, guarded by syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// The client side of the <see cref="EventService"/>: holds a session on the scanner, fetches its events on a
    /// background thread and hands each to the handlers subscribed to its type. A subscription is a handle (never 0)
    /// for <see cref="Unsubscribe"/>.
    /// </summary>
    public class ClientEventManager
    {
        /// <summary>
        /// The wait passed to each WaitForEvents call; the loop rechecks closing only after a call
        /// returns.
        /// </summary>
        private const int FetchTimeoutMilliseconds = 500;

        private static readonly TraceSource Tracer = new TraceSource("EVENTSERVICE");

        private readonly object syncRoot = new object();
        private readonly IEventService eventService;
        private readonly Dictionary<long, Subscription> subscriptions = new Dictionary<long, Subscription>();
        private long lastSubscriptionId;
        private Guid sessionId;
        private Thread fetchThread;
        /// <summary>
        /// Set by CloseSession and read by the fetch thread; volatile so the thread sees the change
        /// without taking a lock.
        /// </summary>
        private volatile bool closing;

        public ClientEventManager(IEventService eventService)
        {
            this.eventService = eventService;
        }

        /// <summary>Whether a session is open and its events arrive.</summary>
        public bool SessionAvailable { get; private set; }

        /// <summary>Opens a session; when the scanner cannot be reached, <see cref="SessionAvailable"/> stays false.</summary>
        public void OpenSession()
        {
            // A second call while open would otherwise start a second fetch thread on a new
            // session.
            if (SessionAvailable)
            {
                return;
            }
            try
            {
                sessionId = eventService.OpenSession();
            }
            catch (CommunicationException ex)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Event session not opened: {0}", ex.Message);
                return;
            }
            catch (TimeoutException ex)
            {
                Tracer.TraceEvent(TraceEventType.Warning, 0, "Event session not opened: {0}", ex.Message);
                return;
            }
            // Reset here because a previous CloseSession left it true, which would end the new
            // thread at once.
            closing = false;
            SessionAvailable = true;
            fetchThread = new Thread(FetchEvents) { IsBackground = true, Name = "ClientEventManager" };
            fetchThread.Start();
        }

        public void CloseSession()
        {
            if (!SessionAvailable)
            {
                return;
            }
            // The flag must be set before Join, or the fetch loop would not end and Join would
            // wait forever. Joining before CloseSession keeps WaitForEvents from running on a
            // closed session.
            closing = true;
            fetchThread.Join();
            SessionAvailable = false;
            // If closing fails the channel is aborted, so the manager ends without a session
            // either way.
            try
            {
                eventService.CloseSession(sessionId);
                ((ICommunicationObject)eventService).Close();
            }
            catch (CommunicationException)
            {
                ((ICommunicationObject)eventService).Abort();
            }
            catch (TimeoutException)
            {
                ((ICommunicationObject)eventService).Abort();
            }
        }

        public long SubscribeProgressChanged(EventHandler<ProgressEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeNotification(EventHandler<Notification> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeScanControlStateChanged(EventHandler<ScanControlStateChangedArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribePowerInfoChanged(EventHandler<PowerInfoChangedArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeDiskInfoChanged(EventHandler<DiskInfoChangedEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeWakeUpInfoChanged(EventHandler<WakeUpInfoChangedEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeUpsideDownChanged(EventHandler<UpsideDownEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeInitMeasurement(EventHandler<InitMeasurementEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public long SubscribeSetMeasurementParameters(EventHandler<SetMeasurementParametersEventArgs> handler)
        {
            return Subscribe(handler);
        }

        public void Unsubscribe(long subscriptionId)
        {
            lock (syncRoot)
            {
                subscriptions.Remove(subscriptionId);
            }
        }

        private long Subscribe<T>(EventHandler<T> handler) where T : EventArgs
        {
            lock (syncRoot)
            {
                // Ids are counted up under the lock, so concurrent subscribers never get the same
                // id and a removed id is not reused.
                var id = ++lastSubscriptionId;
                // The cast to T holds because the fetch thread only passes args whose runtime type
                // equals ArgsType; a handler for a base args type receives nothing.
                subscriptions.Add(id, new Subscription { ArgsType = typeof(T), Deliver = args => handler(this, (T)args) });
                return id;
            }
        }

        private void FetchEvents()
        {
            while (!closing)
            {
                EventMessage[] events;
                try
                {
                    events = eventService.WaitForEvents(sessionId, FetchTimeoutMilliseconds);
                }
                catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
                {
                    Tracer.TraceEvent(TraceEventType.Warning, 0, "Event session lost: {0}", ex.Message);
                    // A lost session ends the thread and SessionAvailable reads false, so
                    // CloseSession then does nothing and OpenSession can open a new session.
                    SessionAvailable = false;
                    return;
                }

                foreach (var message in events)
                {
                    List<Subscription> receivers;
                    lock (syncRoot)
                    {
                        // Receivers are copied under the lock and called outside it. A handler may
                        // then Subscribe or Unsubscribe without changing the collection being
                        // enumerated, and the lock is not held while it runs.
                        receivers = subscriptions.Values.Where(s => s.ArgsType == message.Args.GetType()).ToList();
                    }
                    foreach (var receiver in receivers)
                    {
                        try
                        {
                            receiver.Deliver(message.Args);
                        }
                        catch (Exception ex)
                        {
                            // A throwing handler is only traced; the remaining receivers and later
                            // events are still delivered.
                            Tracer.TraceException(ex);
                        }
                    }
                }
            }
        }

        private class Subscription
        {
            public Type ArgsType;
            public Action<object> Deliver;
        }
    }
}

/*
 * Keeps the per-client state of one RPC session: repositories of live objects, an event queue, the
 * handles of the last registered controls, and an inactivity timer. The constructor creates every
 * repository and starts a 30-second timer, and each RPC is expected to restart it through
 * ResetTimeout. If the timer runs out, the Elapsed handler clears streams and transactions and
 * passes the session to the callback stored by SetTimeoutCallback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Timers;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Measurement;

namespace Thrift.Rpc
{
    /// <summary>
    /// Each server can have multiple connections and the associated application objects.
    /// </summary>
    public class ServerSideSession
    {
        private readonly TraceSource Tracer;

        /// <summary>
        /// Handle returned by SystemControls.Register for the latest system control, or 0 if the
        /// latest one passed in was null; the store and measurement handles below follow the same
        /// rule.
        /// </summary>
        private long systemControlHandle;
        private long storeControlHandle;
        private long measurementControlHandle;

        private Timer sessionTimer;

        /// <summary>
        /// Invoked with this session when the timer fires; it stays null until SetTimeoutCallback
        /// stores one.
        /// </summary>
        private SessionRepository.SessionTimeoutDelegate sessionTimeoutDelegate;

        public System.DateTime StartTime { get; private set; }

        public void SetTimeoutCallback(SessionRepository.SessionTimeoutDelegate callback)
        {
            sessionTimeoutDelegate = callback;
        }

        public ServerSideSession(TraceSource tracer)
        {
            Tracer = tracer;
            StartTime = System.DateTime.Now;

            Subscriptions = new ObjectRepository<ISubscription>();
            StringEnumerators = new ObjectRepository<IEnumerator<string>>();
            EventQueue = new EventQueue<Event>(200);
            EventQueue.SetWaitTimeout(TimeSpan.FromSeconds(.5));
            StreamService = new ObjectRepository<TimeoutStream>();
            Transactions = new ObjectRepository<ITransaction>();
            SystemControls = new ObjectRepository<ISystemControl>();
            StoreControls = new ObjectRepository<IStoreControl>();
            MeasurementControls = new ObjectRepository<IMeasurementControl>();

            // Starts the countdown as soon as the session exists, so a session that never receives
            // an RPC still expires after 30 seconds.
            SetTimeout(30);
        }

        public override string ToString()
        {
            // Shows the time of day the session began and how long it has existed, so a session
            // created 90 seconds ago shows a duration of 00:01:30.
            return string.Format("Start {0} Duration {1}", StartTime.TimeOfDay, System.DateTime.Now - StartTime);
        }

        public void DIRegisterSystemControl(ISystemControl systemControl)
        {
            // A null control sets the handle to 0 without calling the repository, and no earlier
            // registration is removed from it.
            systemControlHandle = systemControl == null ? 0 : SystemControls.Register(systemControl);

            Tracer.TraceInformation("System Control set{0}", systemControl != null ? "." : " to null.");
        }

        public long DIRetrieveSystemControlHandle()
        {
            return systemControlHandle;
        }

        public void DIRegisterStoreControl(IStoreControl storeControl)
        {
            storeControlHandle = storeControl == null ? 0 : StoreControls.Register(storeControl);

            Tracer.TraceInformation("Store Control set{0}", storeControl != null ? "." : " to null.");
        }

        public long DIRetrieveStoreControlHandle()
        {
            return storeControlHandle;
        }

        public void DIRegisterMeasurementControl(IMeasurementControl measurementControl)
        {
            measurementControlHandle = measurementControl == null ? 0 : MeasurementControls.Register(measurementControl);

            Tracer.TraceInformation("Measurement Control set{0}", measurementControl != null ? "." : " to null.");
        }

        public long DIRetrieveMeasurementControlHandle()
        {
            return measurementControlHandle;
        }

        /**
         * Set timer to specified value (for first bring up of the session).
         */
        public void SetTimeout(int timeoutInSeconds)
        {
            if (sessionTimer == null)
            {
                // The interval is in milliseconds, so 30 seconds becomes 30000, and with AutoReset
                // off the timer fires once per Start instead of repeating.
                sessionTimer = new Timer(1000 * timeoutInSeconds);
                sessionTimer.Elapsed += sessionTimeout_Elapsed;
                sessionTimer.AutoReset = false;
            }
            else
            {
                // Stopping, changing Interval and starting again makes the new length count from
                // now rather than from the previous start.
                sessionTimer.Stop();
                sessionTimer.Interval = 1000 * timeoutInSeconds;
            }

            sessionTimer.Start();
        }

        /**
         * The session has timed out.
         */
        private void sessionTimeout_Elapsed(Object source, ElapsedEventArgs e)
        {
            Tracer.TraceInformation("Session Timeout.");

            // Clean up
            StreamService.Clear();
            // Only streams and transactions are cleared here, while subscriptions, enumerators and
            // controls stay in their repositories.
            Transactions.Clear();

            // Call the session repository to remove this service
            sessionTimeoutDelegate(this);

        }

        /**
         * Call on every RPC to reset the timer to the default value.
         */
        public void ResetTimeout()
        {
            if (sessionTimer != null)
            {
                // Stop followed by Start restarts the countdown with the interval last given to
                // SetTimeout, which need not be the constructor's 30 seconds.
                sessionTimer.Stop();
                sessionTimer.Start();
            }
        }

        /**
         * Stop the session's timer when closing.
         */
        public void UnsetTimeout()
        {
            // Disposing the timer stops it, so the Elapsed handler no longer runs.
            if (sessionTimer != null)
                sessionTimer.Dispose();
        }

        public EventQueue<Event> EventQueue { get; private set; }
        
        public ObjectRepository<ISubscription> Subscriptions { get; private set; }

        public ObjectRepository<IEnumerator<string>> StringEnumerators { get; private set; }

        public ObjectRepository<TimeoutStream> StreamService { get; private set; }

        public ObjectRepository<ITransaction> Transactions { get; private set; }

        public ObjectRepository<ISystemControl> SystemControls { get; private set; }

        public ObjectRepository<IStoreControl> StoreControls { get; private set; }

        public ObjectRepository<IMeasurementControl> MeasurementControls { get; private set; }

    }
}

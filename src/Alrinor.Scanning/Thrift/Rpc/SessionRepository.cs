using System.Diagnostics;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Measurement;

namespace Thrift.Rpc
{
    /// <summary>
    /// The open sessions of the remote API by handle. Each new session gets the server's system, store and
    /// measurement controls registered, and leaves the repository when it is released or times out.
    /// </summary>
    public class SessionRepository
    {
        public delegate void SessionTimeoutDelegate(ServerSideSession session);

        private readonly TraceSource tracer;
        private readonly ISystemControl systemControl;
        private readonly IStoreControl storeControl;
        private readonly IMeasurementControl measurementControl;
        private readonly ObjectRepository<ServerSideSession> sessions = new ObjectRepository<ServerSideSession>();

        public SessionRepository(TraceSource tracer, ISystemControl systemControl, IStoreControl storeControl, IMeasurementControl measurementControl)
        {
            this.tracer = tracer;
            this.systemControl = systemControl;
            this.storeControl = storeControl;
            this.measurementControl = measurementControl;
        }

        public long CreateSession()
        {
            var session = new ServerSideSession(tracer);
            session.DIRegisterSystemControl(systemControl);
            session.DIRegisterStoreControl(storeControl);
            session.DIRegisterMeasurementControl(measurementControl);
            long handle = sessions.Register(session);
            session.SetTimeoutCallback(timedOut => DeleteSession(handle));
            return handle;
        }

        /// <summary>
        /// The session of <paramref name="sessionHandle"/>, or null for a released or unknown handle.
        /// </summary>
        public ServerSideSession GetServerSideSession(long sessionHandle)
        {
            return sessions.Find(sessionHandle);
        }

        public void DeleteSession(long sessionHandle)
        {
            if (sessions.Unregister(sessionHandle))
                tracer.TraceInformation("Session 0x{0:X} deleted.", sessionHandle);
        }
    }
}

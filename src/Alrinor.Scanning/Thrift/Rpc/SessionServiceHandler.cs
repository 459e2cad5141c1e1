/*
 * Handles the session lifecycle: Session_New creates a session in the shared repository and
 * returns its handle, later calls use that handle to fetch the store, measurement and system
 * control handles or to set a timeout, and Session_Release clears the timeout and deletes the
 * session. The API version is taken from this assembly's version.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public class SessionServiceHandler :
      ServiceHandlerBase,
      SessionService.Iface,
      SessionService.ISync
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SessionServiceHandler(SessionRepository sessionRepository, TraceSource tracer)
          : base(sessionRepository, tracer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Version ConvertThriftVersion(System.Version version)
        {
            return new Version(version.Major, version.Minor, version.Build, version.Revision);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static System.Version GetThriftVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Session_New()
        {
            this.LogEntry();
            long handle = this.SessionRepository.CreateSession();
            // The handle is traced in hexadecimal next to the session object the repository
            // returns for it.
            this.Tracer.TraceInformation("Session_New: Create 0x{0:X} {1}", (object)handle, (object)this.SessionRepository.GetServerSideSession(handle));
            return handle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Version Session_GetApiVersion(long sessionHandle)
        {
            this.LogEntry();
            // The session handle is never looked up, so every caller gets the same answer, even
            // with an unknown handle.
            return SessionServiceHandler.ConvertThriftVersion(SessionServiceHandler.GetThriftVersion());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Session_GetThriftLayerVersion(long sessionHandle)
        {
            this.LogEntry();
            // Always 0 whatever handle is passed, and the session is not looked up.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Session_RetrieveStoreControl(long sessionHandle)
        {
            this.LogEntry();
            // Each Retrieve call resolves the session first and then asks that session for the
            // handle of one of its controls.
            return this.GetSession(sessionHandle).DIRetrieveStoreControlHandle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Session_RetrieveMeasurementControl(long sessionHandle)
        {
            this.LogEntry();
            return this.GetSession(sessionHandle).DIRetrieveMeasurementControlHandle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Session_RetrieveSystemControl(long sessionHandle)
        {
            this.LogEntry();
            return this.GetSession(sessionHandle).DIRetrieveSystemControlHandle();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Session_SetTimeout(long sessionHandle, int timeoutInSeconds)
        {
            this.LogEntry();
            this.GetSession(sessionHandle).SetTimeout(timeoutInSeconds);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Session_Release(long sessionHandle)
        {
            this.LogEntry();
            this.Tracer.TraceInformation("Session_Release: Delete 0x{0:X} {1}", (object)sessionHandle, (object)this.SessionRepository.GetServerSideSession(sessionHandle));
            // The session's timeout is cleared before the session is removed from the repository.
            this.GetSession(sessionHandle).UnsetTimeout();
            this.SessionRepository.DeleteSession(sessionHandle);
        }
    }
}

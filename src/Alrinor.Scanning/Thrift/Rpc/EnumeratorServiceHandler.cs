/*
 * Serves remote calls that walk and free string enumerators kept per session. Each call first
 * resolves the session with GetSession, then looks the instance handle up in that session's
 * StringEnumerators registry. Current and MoveNext share GetStringEnumerator, which turns an
 * unknown handle into an InvalidHandleException carrying that handle. A client must call MoveNext
 * and get true before Current returns a meaningful value, and should call Release once done so the
 * registry drops the enumerator.
 */
namespace Thrift.Rpc {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using Alrinor.Scanning.BackendAdapter;
    using ms706;

    /// <summary>
    /// Implementation of the ms706.EnumeratorService.Iface interface
    /// </summary>
    public class EnumeratorServiceHandler : ServiceHandlerBase, EnumeratorService.Iface, EnumeratorService.ISync {
        /// <summary>
        /// Ctor
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnumeratorServiceHandler(SessionRepository sessionRepository,
                                        System.Diagnostics.TraceSource tracer)
            :
            base(sessionRepository, tracer) {
        }

        /// <summary>
        /// Service method implementation. See ms706.EnumeratorService.Iface definition for more
        /// details.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StringEnumerator_Release(long sessionHandle, long instanceHandle) {
            this.LogEntry();
            ServerSideSession serverSideSession = this.GetSession(sessionHandle);
            // A false result means the handle does not exist in this session. It is logged as a
            // warning, not an error, and reported to the client as an InvalidHandleException
            // carrying the handle.
            if (!serverSideSession.StringEnumerators.Unregister(instanceHandle)) {
                this.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Cannot release String Enumerator handle {0} from session {1}. It does not exist.", instanceHandle, sessionHandle);
                InvalidHandleException invalidHandle = new InvalidHandleException();
                invalidHandle.Handle = instanceHandle;
                throw invalidHandle;
            }
            this.Tracer.TraceInformation("String Enumerator handle {0} from session {1} released", instanceHandle, sessionHandle);
        }

        /// <summary>
        /// Service method implementation. See ms706.EnumeratorService.Iface definition for more
        /// details.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String StringEnumerator_Current(long sessionHandle, long instanceHandle) {
            this.LogEntry();
            ServerSideSession serverSideSession = this.GetSession(sessionHandle);
            System.Collections.Generic.IEnumerator<string> enumerator = this.GetStringEnumerator(instanceHandle, serverSideSession);            
            // Standard IEnumerator rules apply here: Current is undefined before the first
            // MoveNext and after MoveNext has returned false.
            return enumerator.Current;
        }

        /// <summary>
        /// Service method implementation. See ms706.EnumeratorService.Iface definition for more
        /// details.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StringEnumerator_MoveNext(long sessionHandle, long instanceHandle) {
            this.LogEntry();
            ServerSideSession serverSideSession = this.GetSession(sessionHandle);
            System.Collections.Generic.IEnumerator<string> enumerator = this.GetStringEnumerator(instanceHandle, serverSideSession);
            // Advances the registered enumerator in place, so every later Current for this handle
            // sees the new item; false marks the end of the list.
            return enumerator.MoveNext();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private System.Collections.Generic.IEnumerator<string> GetStringEnumerator(long h, ServerSideSession serverSideSession) {
            // Find yields null for an unknown handle. That case is logged as an error and thrown
            // with the handle attached, so the client can tell which handle was bad.
            IEnumerator<string> enumerator = serverSideSession.StringEnumerators.Find(h);
            if (enumerator == null) {
                this.Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "Bad string enumerator Handle {0}", h);
                InvalidHandleException invalidHandle = new InvalidHandleException();
                invalidHandle.Handle = h;
                throw invalidHandle;
            }
            return enumerator;
        }
    }    
}

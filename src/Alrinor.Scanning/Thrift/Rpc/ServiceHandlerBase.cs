/*
 * Base for RPC service handlers. It resolves a session handle through the SessionRepository,
 * throws InvalidHandleException when none is found, and restarts the session's inactivity timer on
 * each successful lookup. It also has tracing helpers that read the calling method's name from the
 * stack.
 */
using System;
using System.Diagnostics;
using System.Reflection;

namespace Thrift.Rpc
{
    public class ServiceHandlerBase
    {
        protected readonly TraceSource Tracer;
        protected readonly SessionRepository SessionRepository;

        protected ServiceHandlerBase(SessionRepository sessionRepository, TraceSource tracer)
        {
            SessionRepository = sessionRepository;
            Tracer = tracer;
        }

        /// <summary>
        /// Verify we can retrieve the session object.
        /// </summary>
        protected ServerSideSession GetSession(System.Int64 sessionHandle)
        {
            ServerSideSession session = SessionRepository.GetServerSideSession(sessionHandle);
            if (session == null)
            {
                Tracer.TraceEvent(TraceEventType.Error, 0, "Bad session handle {0}", sessionHandle);
                var exception = new InvalidHandleException();
                exception.Handle = sessionHandle;
                throw exception;
            }

            // Reset the session's timeout
            session.ResetTimeout();
            // The timer was restarted just before this return, so every handler that calls
            // GetSession keeps its session alive for another full interval.
            return session;
        }

        /**
         * Called on entry to RPC
         */
        protected void LogEntry()
        {
            // Frame 1 is the method that called LogEntry, so the trace reads TypeName.MethodName
            // of the RPC being entered; methods without a declaring type are not logged.
            StackFrame callStack = new StackFrame(1);
            Type declaringType = callStack.GetMethod().DeclaringType;
            if (declaringType != null)
            {
                var classAndMethod = declaringType.Name + "." + callStack.GetMethod().Name;
                Tracer.TraceInformation(classAndMethod);
            }
        }

        protected string MethodName()
        {
            // Frame 1 again refers to the caller, so this returns the calling method's name rather
            // than MethodName.
            StackFrame callStack = new StackFrame(1);
            return callStack.GetMethod().Name;
        }
    }
}

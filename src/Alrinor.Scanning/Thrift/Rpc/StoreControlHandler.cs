/*
 * Exposes store-control operations to remote callers through handles instead of objects. Each call
 * resolves the session, finds the store-control instance registered under the given handle, runs
 * the operation, and registers the result in a per-session table whose handle is returned. An
 * unknown instance handle is logged as a warning and raised as InvalidHandleException before the
 * store is touched. Data-change notices are packed into byte payloads and queued on the session's
 * event queue, tagged with their subscription handle.
 */
using System;

namespace Thrift.Rpc
{
    public class StoreControlHandler :
      ServiceHandlerBase,
      StoreControlService.Iface,
      StoreControlService.ISync
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public StoreControlHandler(SessionRepository sessionRepository, System.Diagnostics.TraceSource tracer) : base(sessionRepository, tracer)
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long StoreControl_GetAllProjects(  long sessionHandle,   long instanceHandle)
        {
            LogEntry();

            var mySession = GetSession(sessionHandle);
            var instance = GetInstanceOf_StoreControl(mySession, instanceHandle);

            var results = instance.GetAllProjects();
            // Only the enumerator is registered, so no project is read here; the client pulls the
            // strings later through the returned handle.
            var resultsHandle = mySession.StringEnumerators.Register(results.GetEnumerator());

            return resultsHandle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long StoreControl_OnDataChanged(  long sessionHandle,   long instanceHandle)
        {
            LogEntry();

            var mySession = GetSession(sessionHandle);
            var instance = GetInstanceOf_StoreControl(mySession, instanceHandle);

            var subscription = new Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.Data.DataChangedEvent>();
            // The handle is taken before subscribing because the callback below captures it, so
            // every queued event carries the same subscription handle the client receives.
            var subscriptionHandle = mySession.Subscriptions.Register(subscription);

            instance.OnDataChanged(
                ref subscription,
                (object sender, Alrinor.Scanning.Data.DataChangedEvent evt) =>
                {
                    var incomingEvent = new Event(subscriptionHandle);
                    // The payload is always 20 bytes: 16 for the Guid, then 4 for the change kind.
                    incomingEvent.Payload = new byte[System.Runtime.InteropServices.Marshal.SizeOf(typeof(Guid)) + System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32))];
                    System.Buffer.BlockCopy(evt.ProjectId.ToByteArray(), 0, incomingEvent.Payload, 0, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Guid)));
                    // The change kind is cast to Int32 and written at offset 16 in BitConverter's
                    // host byte order.
                    System.Buffer.BlockCopy(BitConverter.GetBytes((Int32)(evt.ChangeType)), 0, incomingEvent.Payload, System.Runtime.InteropServices.Marshal.SizeOf(typeof(Guid)), System.Runtime.InteropServices.Marshal.SizeOf(typeof(Int32)));
                    // Nothing is sent from here; the notice waits in the session's event queue.
                    mySession.EventQueue.Push(incomingEvent);
                });

            return subscriptionHandle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public long StoreControl_BeginTransaction(  long sessionHandle,   long instanceHandle)
        {
            LogEntry();

            var mySession = GetSession(sessionHandle);
            var instance = GetInstanceOf_StoreControl(mySession, instanceHandle);

            var result = instance.BeginTransaction();
            // The client holds only this handle, which later calls must use to reach the
            // transaction.
            var resultHandle = mySession.Transactions.Register(result);

            return resultHandle;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Alrinor.Scanning.BackendAdapter.IStoreControl GetInstanceOf_StoreControl(ServerSideSession session, long handle)
        {
            var instance = session.StoreControls.Find(handle);

            if (instance == null)
            {
                Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "Bad StoreControl handle {0}", handle);
                // The rejected value travels with the exception so the caller can see which handle
                // failed.
                throw new InvalidHandleException() {Handle = handle};
            }

            return instance;
        }
    }
}

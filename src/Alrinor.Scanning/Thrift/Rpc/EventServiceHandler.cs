/*
 * Hands a session's queued events to its client: the subscriptions' callbacks (measurement, store and
 * system control handlers) push events into the session's EventQueue, and Event_GetNext takes the
 * oldest off, waiting at most the queue's wait timeout.
 */
using System.Diagnostics;

namespace Thrift.Rpc
{
    public class EventServiceHandler : ServiceHandlerBase, EventService.Iface, EventService.ISync
    {
        public EventServiceHandler(SessionRepository sessionRepository, TraceSource tracer)
          : base(sessionRepository, tracer)
        {
        }

        /// <summary>
        /// The next event, or an Event whose Sender is <see cref="HandleConstants.InvalidHandle"/> when none came in time.
        /// </summary>
        public Event Event_GetNext(long sessionHandle)
        {
            var session = GetSession(sessionHandle);
            Event next;
            return session.EventQueue.TryPop(out next) ? next : new Event(HandleConstants.InvalidHandle);
        }
    }
}

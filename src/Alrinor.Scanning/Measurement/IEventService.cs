using System;
using System.ServiceModel;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// The channel that carries the scan control's events (<c>IScanControlEvents</c>) from the scanner to its clients:
    /// a client opens a session and fetches the events raised since its last call (<see cref="ClientEventManager"/>).
    /// </summary>
    [ServiceContract]
    public interface IEventService
    {
        [OperationContract]
        Guid OpenSession();

        [OperationContract]
        void CloseSession(Guid sessionId);

        /// <summary>
        /// The events raised for the session since the last call; waits up to <paramref name="timeoutMilliseconds"/>
        /// for one when there are none. An unknown or closed session throws a fault.
        /// </summary>
        [OperationContract]
        EventMessage[] WaitForEvents(Guid sessionId, int timeoutMilliseconds);
    }
}

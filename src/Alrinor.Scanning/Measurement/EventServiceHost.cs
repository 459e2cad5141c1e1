/*
 * Hosts the given EventService instance over net.tcp on localhost for as long as this object
 * lives. The constructor builds and opens the host, and Dispose closes it.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using Alrinor.Scanning.Control;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Measurement
{
    /// <summary>
    /// Serves the <see cref="EventService"/> at <c>net.tcp://host:10003/EventService</c> (<see cref="EventServiceFactory"/>).
    /// </summary>
    public class EventServiceHost : IDisposable
    {
        private readonly TraceSource tracer = new TraceSource("EVENTSERVICE");
        private ServiceHost serviceHost;

        public EventServiceHost(EventService eventService)
        {
            // Passing an instance makes WCF serve this one object for every call, which the
            // service's single-instance behavior requires.
            serviceHost = new ServiceHost(eventService);
            var binding = ScanControlFactory.GetNetTcpBinding();
            var url = EventServiceFactory.GetServiceURL("localhost");
            serviceHost.AddServiceEndpoint(typeof(IEventService), binding, url);
            NetTcpChannels.Unthrottle(serviceHost);
            serviceHost.Open();
            tracer.TraceInformation("Event service is listening at {0}", url);
        }

        public void Dispose()
        {
            if (serviceHost == null)
            {
                return;
            }
            try
            {
                // A graceful Close can fail on a faulted host or run out of time, and Abort then
                // tears the host down at once. Clearing the field afterwards makes a second
                // Dispose do nothing.
                serviceHost.Close();
            }
            catch (CommunicationException)
            {
                serviceHost.Abort();
            }
            catch (TimeoutException)
            {
                serviceHost.Abort();
            }
            serviceHost = null;
        }
    }
}

/*
 * Supplies tracing helpers and hosts the IScanControl service over WCF. ServiceTraceBase writes to
 * the "SCANCTRL" trace source. It can log method entry and exit by reading the call stack, and it
 * wraps calls so that exceptions are logged and rethrown. ScanControlServiceHost adds net.tcp and
 * named-pipe endpoints on localhost, and adds a REST endpoint only when running on the scanner. It
 * opens the host inside the constructor, so a constructed instance is already listening. Dispose
 * closes the host, or aborts it if it has faulted.
 */
using System;
using Alrinor.Scanning.Control;

// ReSharper disable once CheckNamespace
namespace Alrinor.Scanning.ScanControl
{
  public class ServiceTraceBase
  {
    protected System.Diagnostics.TraceSource Tracer = new System.Diagnostics.TraceSource("SCANCTRL");

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected static string GetMethodName(int up = 0)
    {
      // Frame 0 is GetMethodName and frame 1 is its caller, such as TraceBegin, so 2 + up skips
      // both: with up = 0 the name returned is the method that called TraceBegin. NoInlining keeps
      // these frames from being merged away.
      var stackTrace = new System.Diagnostics.StackTrace();
      var up1 = 2 + up;
      var stackFrame = stackTrace.GetFrame(up1);
      var methodName = stackFrame.GetMethod();
      return methodName.Name;
    }

    /// <summary>
    /// Calls to this method are removed at compile time unless WCF_ENTRYPOINT_TRACE is defined
    /// where they are made.
    /// </summary>
    [System.Diagnostics.Conditional("WCF_ENTRYPOINT_TRACE")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void TraceBegin(int up = 0)
    {
      Tracer.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "BEGIN {0}", GetMethodName(up));
    }

    [System.Diagnostics.Conditional("WCF_ENTRYPOINT_TRACE")]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void TraceEnd(int up = 0)
    {
      Tracer.TraceEvent(System.Diagnostics.TraceEventType.Verbose, 0, "END {0}", GetMethodName(up));
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected TRetVal TraceMe<TRetVal>(Func<TRetVal> action)
    {
      // Exceptions are traced and rethrown with a bare throw, which keeps the original stack trace
      // for the caller.
      try
      {
        TRetVal retVal = action();
        return retVal;
      }
      catch (Exception ex)
      {
        Tracer.TraceException(ex);
        throw;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void TraceMe(Action action)
    {
      try
      {
        action();
      }
      catch (Exception ex)
      {
        Tracer.TraceException(ex);
        throw;
      }
    }
  }

	public class ScanControlServiceHost : ServiceTraceBase, IDisposable
	{
		private System.ServiceModel.ServiceHost serviceHost;

		/// <summary>
		/// Opens a ServiceHost for the IScanControl WCF service.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public ScanControlServiceHost(Alrinor.Scanning.Control.IScanControl scanControlService)
		{
			serviceHost = new System.ServiceModel.ServiceHost(scanControlService);
			// A fault is only logged here; recovery happens in Dispose, which aborts instead of
			// closing.
			serviceHost.Faulted += (sender, args) => Tracer.TraceEvent(System.Diagnostics.TraceEventType.Warning, 0, "ScanControl WCF Service faulted");

			string netTCPServiceUrl;
			{
				var endpointBinding = Alrinor.Scanning.Control.ScanControlFactory.GetNetTcpBinding();
				netTCPServiceUrl = Alrinor.Scanning.Control.ScanControlFactory.GetServiceURL("localhost", endpointBinding);
				serviceHost.AddServiceEndpoint(typeof(Alrinor.Scanning.Control.IScanControl), endpointBinding, netTCPServiceUrl);
				// Opened handlers run once Open succeeds, logging each endpoint URL that is
				// actually listening.
				serviceHost.Opened += (sender, args) => Tracer.TraceInformation("ScanControl WCF Service is listening at {0}", netTCPServiceUrl);
			}

			string namedPipeTCPServiceUrl;
			{
				var endpointBinding = Alrinor.Scanning.Control.ScanControlFactory.GetNamedPipeBinding();
				namedPipeTCPServiceUrl = Alrinor.Scanning.Control.ScanControlFactory.GetServiceURL("localhost", endpointBinding);
				serviceHost.AddServiceEndpoint(typeof(Alrinor.Scanning.Control.IScanControl), endpointBinding, namedPipeTCPServiceUrl);
				serviceHost.Opened += (sender, args) => Tracer.TraceInformation("ScanControl WCF Service is listening at {0}", namedPipeTCPServiceUrl);
			}

			// Dont expose Execption detail to caller!!
			serviceHost.Description.Behaviors.Find<System.ServiceModel.Description.ServiceDebugBehavior>().IncludeExceptionDetailInFaults = false;

			// The HTTP contract is IScanControlHttp rather than IScanControl, and WebHttpBehavior
			// lets it be called as REST.
			if (EnvironmentHelper.RunsOnScanner)
			{
				var endpointBinding = Alrinor.Scanning.Control.ScanControlFactory.GetRestBinding();

				string serviceUrl;
				serviceUrl = Alrinor.Scanning.Control.ScanControlFactory.GetServiceURL("localhost", endpointBinding);
				var endpoint = serviceHost.AddServiceEndpoint(typeof(Alrinor.Scanning.Control.IScanControlHttp), endpointBinding, serviceUrl);
				endpoint.Behaviors.Add(new System.ServiceModel.Description.WebHttpBehavior());
				serviceHost.Opened += (sender, args) => Tracer.TraceInformation("ScanControl WCF Service is listening at {0}", serviceUrl);
			}
			// Applied before Open, because a WCF host's description cannot be changed once it is
			// open.
			Alrinor.Scanning.Data.NetTcpChannels.Unthrottle(serviceHost);
			serviceHost.Open();
			
			
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void Dispose()
		{
			if (serviceHost != null)
			{
				// Close on a faulted WCF host throws, so a faulted host is aborted instead;
				// clearing the field makes repeated Dispose calls do nothing.
				if (serviceHost.State == System.ServiceModel.CommunicationState.Faulted)
					serviceHost.Abort();
				else
					serviceHost.Close();
				serviceHost = null;
			}
		}
	}
}

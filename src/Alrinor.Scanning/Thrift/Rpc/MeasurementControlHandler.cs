/*
 * Serves remote measurement-control calls by turning each client request into a call on a scanner
 * adapter kept in the caller's session. Every handler except Release first resolves the session from
 * its handle, then looks up the adapter by instance handle, and raises InvalidHandleException when
 * none is found, so no adapter call is made for an unknown handle. Start and the duration estimate
 * convert the Thrift settings through Conversions and turn adapter failures into Thrift
 * exceptions. The three On methods register a subscription in the session, then attach a callback
 * that packs each adapter event into a small byte payload. That payload is pushed onto the
 * session's event queue, tagged with the subscription id that was returned to the client.
 */
using System;
using System.Text;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc {
  #region services

  /// <summary>
  /// Relies on GetSession, LogEntry, MethodName and Tracer, none of which is declared here; the
  /// constructor only passes the session repository and tracer on to the base class.
  /// </summary>
  public class MeasurementControlHandler : ServiceHandlerBase, MeasurementControlService.Iface, MeasurementControlService.ISync {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public MeasurementControlHandler(SessionRepository sessionRepository, System.Diagnostics.TraceSource tracer) : base(sessionRepository, tracer) {}
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string MeasurementControl_GetActiveProject(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      // The session is resolved first because the adapter lookup searches only this session's
      // MeasurementControls, so an instance handle that belongs to another session is not found
      // here.
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      // A missing adapter is traced as an error and reported to the client as
      // InvalidHandleException carrying the rejected handle; the methods below repeat the same
      // check unchanged.
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      return mc.GetActiveProject().ToString();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public string MeasurementControl_GetActiveSetup(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      return mc.GetActiveSetup().ToString();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MeasurementControl_Release(long sessionHandle, long instanceHandle) {
      Tracer.TraceInformation("MeasurementControl_Release: {0} {1}", sessionHandle, instanceHandle);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MeasurementControl_Cancel(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Cancel maps onto the adapter's Stop; nothing is returned to the client, so any result has
      // to be seen through the state or progress calls.
      mc.Stop();
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long MeasurementeControl_EstimatedDuration(long sessionHandle, long instanceHandle,
                                                      MeasurementParameters measurementParameters)
    {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Nullable because the adapter may give no estimate; the return statement below turns null
      // into 0 seconds.
      TimeSpan? duration;
      
      // Only NotSupportedException and ArgumentOutOfRangeException are caught, whether they come
      // from a Conversions call or from the adapter; both become InvalidParameterException with
      // the original message, and any other exception leaves this method unchanged.
      try {
        // The flag picks the overload: when true, ScanMode and ScanSensitivity are sent and
        // ScanQuality is ignored; when false, ScanQuality is sent and ScanMode and ScanSensitivity
        // are ignored.
        if (measurementParameters.HasRangeModeAndSensitivity) {
          duration = mc.GetEstimatedTime(
            Conversions.Convert(measurementParameters.TaskType),
            Conversions.Convert(measurementParameters.ScanMode),
            Conversions.Convert(measurementParameters.ScanResolution),
            Conversions.Convert(measurementParameters.ScanSensitivity),
            measurementParameters.DoubleScan,
            Conversions.Convert(measurementParameters.PicResolution),
            measurementParameters.AutoExposure,
            Conversions.Convert(measurementParameters.IntegrationTimeMilliseconds),
            Conversions.Convert(measurementParameters.WhiteBalance),
            measurementParameters.UseHdr);
        } else {
          duration = mc.GetEstimatedTime(
            Conversions.Convert(measurementParameters.TaskType),
            Conversions.Convert(measurementParameters.ScanResolution),
            Conversions.Convert(measurementParameters.ScanQuality),
            measurementParameters.DoubleScan,
            Conversions.Convert(measurementParameters.PicResolution),
            measurementParameters.AutoExposure,
            Conversions.Convert(measurementParameters.IntegrationTimeMilliseconds),
            Conversions.Convert(measurementParameters.WhiteBalance),
            measurementParameters.UseHdr);
        }
        
        // The cast drops fractions, so an estimate of 90.7 s returns 90 and a null estimate
        // returns 0; a client cannot tell a zero estimate from no estimate, and the int is widened
        // to long on return.
        return duration.HasValue ? (int)duration.Value.TotalSeconds : 0;
      } catch (NotSupportedException exception) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0}: Invalid Measurement Parameters, {1}.",
                          MethodName(), exception.Message);
        
        InvalidParameterException invalidParameterException;
        
        invalidParameterException = new InvalidParameterException();
        invalidParameterException.InvalidParameterDescription = exception.Message;
        
        throw invalidParameterException;
      } catch (ArgumentOutOfRangeException exception) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0}: Invalid Measurement Parameters, {1}.",
                          MethodName(), exception.Message);
        
        InvalidParameterException invalidParameterException;
        
        invalidParameterException = new InvalidParameterException();
        invalidParameterException.InvalidParameterDescription = exception.Message;
        
        throw invalidParameterException;
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void MeasurementControl_Start(long sessionHandle, long instanceHandle,
                                         MeasurementParameters measurementParameters)
    {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Besides the two parameter exceptions, which become InvalidParameterException, a catch-all
      // turns any other failure into the Thrift InvalidOperationException. That includes a
      // FormatException or ArgumentNullException from Guid.Parse on a malformed or null ProjectId.
      // The specific catches must stay before the general one, or C# rejects the later clauses.
      try {
        Guid projectId;
        
        projectId = Guid.Parse(measurementParameters.ProjectId);
        // InitMeasurement runs before Start so that project and setup are set first; if parsing or
        // InitMeasurement throws, Start is never called.
        mc.InitMeasurement(projectId, measurementParameters.SetupName);
        // Same overload choice as in MeasurementeControl_EstimatedDuration, so an estimate and a
        // start given the same parameters use the same set of settings.
        if (measurementParameters.HasRangeModeAndSensitivity) {
          mc.Start(
            Conversions.Convert(measurementParameters.TaskType),
            Conversions.Convert(measurementParameters.ScanMode),
            Conversions.Convert(measurementParameters.ScanResolution),
            Conversions.Convert(measurementParameters.ScanSensitivity),
            measurementParameters.DoubleScan,
            Conversions.Convert(measurementParameters.PicResolution),
            measurementParameters.AutoExposure,
            Conversions.Convert(measurementParameters.IntegrationTimeMilliseconds),
            Conversions.Convert(measurementParameters.WhiteBalance),
            measurementParameters.UseHdr);
        } else {
          mc.Start(
            Conversions.Convert(measurementParameters.TaskType),
            Conversions.Convert(measurementParameters.ScanResolution),
            Conversions.Convert(measurementParameters.ScanQuality),
            measurementParameters.DoubleScan,
            Conversions.Convert(measurementParameters.PicResolution),
            measurementParameters.AutoExposure,
            Conversions.Convert(measurementParameters.IntegrationTimeMilliseconds),
            Conversions.Convert(measurementParameters.WhiteBalance),
            measurementParameters.UseHdr);
        }
      } catch (NotSupportedException exception) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0}: Invalid Measurement Parameters, {1}.",
                          MethodName(), exception.Message);
        
        InvalidParameterException invalidParameterException;
        
        invalidParameterException = new InvalidParameterException();
        invalidParameterException.InvalidParameterDescription = exception.Message;
        
        throw invalidParameterException;
      } catch (ArgumentOutOfRangeException exception) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0}: Invalid Measurement Parameters, {1}.",
                          MethodName(), exception.Message);
        
        InvalidParameterException invalidParameterException;
        
        invalidParameterException = new InvalidParameterException();
        invalidParameterException.InvalidParameterDescription = exception.Message;
        
        throw invalidParameterException;
      } catch (Exception exception) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0, "{0}: Error: Session {1}, Instance Handle {2}, {3}",
                          MethodName(), sessionHandle, instanceHandle, exception.Message);
        
        InvalidOperationException invalidOperationException;
        
        invalidOperationException = new InvalidOperationException();
        invalidOperationException.InvalidOperationDescription = exception.Message;
        
        throw invalidOperationException;
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long MeasurementControl_OnNotification(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Created before the handler is attached so it can be registered first; the id from Register
      // is then captured by the lambda, and every event it produces carries that id.
      var managedSubscription = new Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.Measurement.Notification>();
      
      long clientSubscription;
      
      // Register returns the long id that this method hands back to the client and that each
      // pushed Event carries.
      clientSubscription = session.Subscriptions.Register(managedSubscription);
      
      // Passed by ref, so the adapter may assign to managedSubscription; the lambda runs for each
      // adapter notification and only builds a payload and pushes it to the session's EventQueue.
      mc.OnNotification(ref managedSubscription, (sender, e) => {
        Event notificationEvent = new Event(clientSubscription) {
                                    Payload = new byte[12]
        };
        // Payload of 12 bytes: code at 0–3, category at 4–7, severity at 8–11, each cast to uint
        // and written in BitConverter's host byte order; for example, code 3 on a little-endian
        // host gives 03 00 00 00.
        Buffer.BlockCopy(BitConverter.GetBytes((uint)e.Code),     0, notificationEvent.Payload, 0, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((uint)e.Category), 0, notificationEvent.Payload, 4, 4);
        Buffer.BlockCopy(BitConverter.GetBytes((uint)e.Severity), 0, notificationEvent.Payload, 8, 4);
        session.EventQueue.Push(notificationEvent);
      });
      
      return clientSubscription;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long MeasurementControl_OnProgressChanged(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Same register-then-attach sequence as MeasurementControl_OnNotification, for the adapter's
      // progress events.
      var managedSubscription = new Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.ProgressEventArgs>();
      
      long clientSubscription;
      
      clientSubscription = session.Subscriptions.Register(managedSubscription);
      
      mc.OnProgressChanged(ref managedSubscription, (sender, e) => {
        Event progressEvent = new Event(clientSubscription) {
                                Payload = new byte[16]
        };
        // A missing GroupEnd is sent as 0, so the client sees the same bytes for null and for an
        // actual 0.
        long groupEnd = e.GroupEnd ?? 0L;
        // Bytes 0–7 hold GroupProgress and bytes 8–15 the group end, each written in host byte
        // order; for example, a GroupEnd of 100 gives 64 00 00 00 00 00 00 00 in bytes 8–15 on a
        // little-endian host.
        Buffer.BlockCopy(BitConverter.GetBytes(e.GroupProgress), 0, progressEvent.Payload, 0, 8);
        Buffer.BlockCopy(BitConverter.GetBytes(groupEnd),        0, progressEvent.Payload, 8, 8);
        session.EventQueue.Push(progressEvent);
      });
      
      return clientSubscription;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public long MeasurementControl_OnStateChanged(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // Same register-then-attach sequence again, for state changes.
      var managedSubscription = new Alrinor.Scanning.Measurement.Subscription<Alrinor.Scanning.BackendAdapter.StateChangedEventArgs>();
      
      long clientSubscription;
      
      clientSubscription = session.Subscriptions.Register(managedSubscription);
      
      mc.OnStateChanged(ref managedSubscription, (sender, e) => {
        Event stateEvent = new Event(clientSubscription) {
                             Payload = new byte[4]
        };
        // The payload carries the adapter's own state number cast to uint, not a value converted
        // through Conversions as MeasurementControl_ScannerState returns, so the two can differ if
        // the numbering differs.
        Buffer.BlockCopy(BitConverter.GetBytes((uint)e.ScannerState), 0, stateEvent.Payload, 0, 4);
        session.EventQueue.Push(stateEvent);
      });
      
      return clientSubscription;
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Progress MeasurementControl_Progress(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      Alrinor.Scanning.BackendAdapter.Progress progress;
      
      progress = mc.Progress();
      
      // Polling returns the adapter's current progress converted into the Thrift Progress struct,
      // whereas MeasurementControl_OnProgressChanged pushes raw bytes as changes happen.
      return Conversions.Convert(progress);
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ScannerState MeasurementControl_ScannerState(long sessionHandle, long instanceHandle) {
      LogEntry();
      
      ServerSideSession session = GetSession(sessionHandle);
      
      Alrinor.Scanning.BackendAdapter.IMeasurementControl mc = session.MeasurementControls.Find(instanceHandle);
      if (mc is null) {
        Tracer.TraceEvent(System.Diagnostics.TraceEventType.Error, 0,
                          "Bad MeasurementControl handle {0}", instanceHandle);
        InvalidHandleException exception;
        exception = new InvalidHandleException();
        exception.Handle = instanceHandle;
        throw exception;
      }
      
      // The state goes through Conversions, unlike the raw state number in the
      // MeasurementControl_OnStateChanged payload.
      return Conversions.Convert(mc.State());
    }
  }
  #endregion
}

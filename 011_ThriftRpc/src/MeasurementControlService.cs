/*
 * Serves remote measurement-control calls by turning each client request into a call on a scanner
 * adapter kept in the caller's session, and defines the Thrift error structs, setting enums and
 * handle constant those calls use. Every handler except Release first resolves the session from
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
  
  #region structs
  #region LocationError
  /// <summary>
  /// Thrift exception struct with two optional string fields, message as id 1 and location as id 2;
  /// Read and Write keep to these ids, so changing one breaks compatibility with peers.
  /// </summary>
  [Serializable]
  public class LocationError : TException, TBase
  {
    private string _message;
    private string _location;
    
    /// <summary>
    /// One flag per field, set by the property setters; Write and ToString emit a field only when
    /// its flag is set and its value is non-null.
    /// </summary>
    [Serializable]
    public struct Isset {
      public bool message;
      public bool location;
    }
    
    /// <summary>
    /// Public and mutable: clearing a flag here keeps the stored value but drops that field from
    /// Write and ToString.
    /// </summary>
    public Isset __isset;
    
    public string Message
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _message;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // Assigning null still sets the flag, but Write skips null values, so such a field is left
        // off the wire.
        __isset.message = true;
        this._message = value;
      }
    }
    
    public string Location
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _location;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        __isset.location = true;
        this._location = value;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public LocationError() {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      // The depth is raised for the whole read and lowered in finally, so a failed read does not
      // leave the protocol's nesting count raised.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        // Reads fields in any order until the Stop marker; a known id is read only with its
        // expected string type, and a wrong type is skipped rather than misread.
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                // Assigning through the property also sets the flag, so a value that was read is
                // written back and shown by ToString.
                Message = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            case 2:
              if (field.Type == TType.String) {
                Location = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            // Unknown ids are skipped, so a peer that sends extra fields can still be read.
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        var struc = new TStruct("LocationError");
        oprot.WriteStructBegin(struc);
        var field = new TField();
        // A field is written only when set and non-null; for example, with only Location set, the
        // output holds field 2 and then the stop marker.
        if (Message != null && __isset.message) {
          field.Name = "message";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Message);
          oprot.WriteFieldEnd();
        }
        if (Location != null && __isset.location) {
          field.Name = "location";
          field.Type = TType.String;
          field.ID = 2;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(Location);
          oprot.WriteFieldEnd();
        }
        // The stop marker ends the struct; Read on the receiving side loops until it sees this
        // marker.
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally {
        oprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      var sb = new StringBuilder("LocationError(");
      // __first adds a separator only between fields: Message "a" and Location "b" give
      // "LocationError(Message: a, Location: b)", and no fields set give "LocationError()".
      bool __first = true;
      if (Message != null && __isset.message) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("Message: ");
        sb.Append(Message);
      }
      if (Location != null && __isset.location) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("Location: ");
        sb.Append(Location);
      }
      sb.Append(")");
      return sb.ToString();
    }
  }

  #endregion
  #region DependencyError
  /// <summary>
  /// Follows the same Thrift pattern as LocationError, with a single optional string field,
  /// missingComponentName, as id 1.
  /// </summary>
  [Serializable]
  public class DependencyError : TException, TBase
  {
    private string _missingComponentName;
    
    [Serializable]
    public struct Isset {
      public bool missingComponentName;
    }
    
    public Isset __isset;
    
    public string MissingComponentName
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get
      {
        return _missingComponentName;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set
      {
        // As in LocationError, even a null assignment sets the flag, yet Write skips the field
        // while the value is null.
        __isset.missingComponentName = true;
        this._missingComponentName = value;
      }
    }
    
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public DependencyError() {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Read (TProtocol iprot)
    {
      // Depth handling, field loop and skipping of unknown or mistyped fields work as in
      // LocationError.Read.
      iprot.IncrementRecursionDepth();
      try
      {
        TField field;
        iprot.ReadStructBegin();
        while (true)
        {
          field = iprot.ReadFieldBegin();
          if (field.Type == TType.Stop) { 
            break;
          }
          switch (field.ID)
          {
            case 1:
              if (field.Type == TType.String) {
                MissingComponentName = iprot.ReadString();
              } else { 
                TProtocolUtil.Skip(iprot, field.Type);
              }
              break;
            default: 
              TProtocolUtil.Skip(iprot, field.Type);
              break;
          }
          iprot.ReadFieldEnd();
        }
        iprot.ReadStructEnd();
      }
      finally
      {
        iprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void Write(TProtocol oprot) {
      oprot.IncrementRecursionDepth();
      try {
        var struc = new TStruct("DependencyError");
        oprot.WriteStructBegin(struc);
        var field = new TField();
        // Emitted only when set and non-null; otherwise the struct is just the stop marker.
        if (MissingComponentName != null && __isset.missingComponentName) {
          field.Name = "missingComponentName";
          field.Type = TType.String;
          field.ID = 1;
          oprot.WriteFieldBegin(field);
          oprot.WriteString(MissingComponentName);
          oprot.WriteFieldEnd();
        }
        oprot.WriteFieldStop();
        oprot.WriteStructEnd();
      }
      finally {
        oprot.DecrementRecursionDepth();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString() {
      var sb = new StringBuilder("DependencyError(");
      bool __first = true;
      // With the single field unset, the result is "DependencyError()".
      if (MissingComponentName != null && __isset.missingComponentName) {
        if(!__first) { sb.Append(", "); }
        __first = false;
        sb.Append("MissingComponentName: ");
        sb.Append(MissingComponentName);
      }
      sb.Append(")");
      return sb.ToString();
    }
  }

  #endregion

  #endregion

  #region enums
  #region TaskType
  /// <summary>
  /// The numeric values are what travel over Thrift and must match peers; default(TaskType) is
  /// RangeScan because it is 0.
  /// </summary>
  public enum TaskType
  {
    RangeScan = 0,
    Imaging = 1,
    RangeAndImaging = 2,
  }
  #endregion
  #region ScannerState
  /// <summary>
  /// Value 7 is not assigned; a received 7 still casts to ScannerState without error but matches no
  /// named member, and default(ScannerState) is Failure.
  /// </summary>
  public enum ScannerState
  {
    Failure = 0,
    Calculating = 1,
    Imaging = 2,
    Paused = 3,
    CalibratingTiltSensor = 4,
    PreparingScan = 5,
    Scanning = 6,
    Ready = 8,
    Initializing = 9,
    Running = 10,
  }
  #endregion
  #region PictureResolution
  /// <summary>
  /// The members carry the number in their names as their values, not 0-based indexes, so
  /// default(PictureResolution) is 0 and matches no member.
  /// </summary>
  public enum PictureResolution
  {
    Res1920 = 1920,
    Res960 = 960,
    Res640 = 640,
  }
  #endregion
  #region WhiteBalance
  /// <summary>
  /// default(WhiteBalance) is Sunny, so an unset WhiteBalance field means Sunny rather than None.
  /// </summary>
  public enum WhiteBalance
  {
    Sunny = 0,
    Cloudy = 1,
    ColdLight = 2,
    WarmLight = 3,
    Custom = 4,
    None = 5,
  }
  #endregion
  #region StorageLocation
  /// <summary>
  /// default(StorageLocation) is Scanner, since Scanner is 0.
  /// </summary>
  public enum StorageLocation
  {
    Scanner = 0,
    UsbStick = 1,
  }
  #endregion
  #region LookupTableTemperature
  /// <summary>
  /// default(LookupTableTemperature) is Low, not Calibration.
  /// </summary>
  public enum LookupTableTemperature
  {
    Low = 0,
    Calibration = 1,
    High = 2,
  }
  #endregion
  #region LwpoType
  /// <summary>
  /// Values 0–2; default(LwpoType) is Intensity.
  /// </summary>
  public enum LwpoType
  {
    Intensity = 0,
    Range = 1,
    Validity = 2,
  }
  #endregion
  #region TiltCompensation
  /// <summary>
  /// On is 0, so an unset TiltCompensation value means On; AlwaysOff is a separate value from Off.
  /// </summary>
  public enum TiltCompensation
  {
    On = 0,
    Off = 1,
    AlwaysOff = 2,
  }
  #endregion
  #region TiltOutOfRangeHandling
  /// <summary>
  /// default(TiltOutOfRangeHandling) is CancelScan.
  /// </summary>
  public enum TiltOutOfRangeHandling
  {
    CancelScan = 0,
    FlagData = 1,
  }
  #endregion
  #region ScanMode
  /// <summary>
  /// Sent only when HasRangeModeAndSensitivity is true; default(ScanMode) is Speed.
  /// </summary>
  public enum ScanMode
  {
    Speed = 0,
    Range = 1,
    MediumRange = 2,
    LongRange = 3,
  }
  #endregion
  #region ScanSensitivity
  /// <summary>
  /// Also sent only on the HasRangeModeAndSensitivity path; default(ScanSensitivity) is Normal.
  /// </summary>
  public enum ScanSensitivity
  {
    Normal = 0,
    High = 1,
  }
  #endregion
  #region ScanResolution
  /// <summary>
  /// Used by both overloads in the handler; values run 0 to 6 in declaration order, and
  /// default(ScanResolution) is Res50mmAt10m.
  /// </summary>
  public enum ScanResolution
  {
    Res50mmAt10m = 0,
    Res25mmAt10m = 1,
    Res12mm5At10m = 2,
    Res6mm3At10m = 3,
    Res3mm1At10m = 4,
    Res1mm6At10m = 5,
    Res0mm8At10m = 6,
  }
  #endregion
  #region ScanQuality
  /// <summary>
  /// Sent only when HasRangeModeAndSensitivity is false; the members are numbered from 0, so
  /// Quality1 is 0 and Quality4 is 3.
  /// </summary>
  public enum ScanQuality
  {
    Quality1 = 0,
    Quality2 = 1,
    Quality3 = 2,
    Quality4 = 3,
  }
  #endregion
  #endregion

  #region constants
  /// <summary>
  /// As a const, InvalidHandle's value of 0 is compiled into every caller that uses it, so changing
  /// it requires those callers to be rebuilt.
  /// </summary>
  public static class HandleConstants
  {
    public const long InvalidHandle = 0;
  }
  #endregion
}

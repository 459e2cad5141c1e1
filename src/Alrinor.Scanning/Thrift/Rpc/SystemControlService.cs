/*
 * Implements the blocking client side of a Thrift service that queries and configures an
 * instrument instance, addressed by a session handle and an instance handle. Each public call is
 * split into two methods. The send_ method writes one Call message holding an arguments struct to
 * the output protocol and flushes it. The recv_ method reads the next message from the input
 * protocol and turns it into a return value or an exception. All calls share the two protocols and
 * seqid_, so a call must be fully received before the next is sent, because replies are matched to
 * requests only by their order.
 */
namespace Thrift.Rpc {
  public partial class SystemControlService {

    public partial class Client : System.IDisposable, Iface, ISync {
      /// <summary>
      /// Protocol that replies are read from. After the single-argument constructor it is the same
      /// object as oprot_.
      /// </summary>
      protected Thrift.Protocol.TProtocol iprot_;
      protected Thrift.Protocol.TProtocol oprot_;
      /// <summary>
      /// Sequence id written into the header of every outgoing message. The shown code only reads
      /// it, so it stays 0 unless a derived class assigns it. The recv_ methods never compare it
      /// with the reply's id.
      /// </summary>
      protected int seqid_;
      /// <summary>
      /// Records that Dispose(bool) has run, so later Dispose calls do not release the protocols
      /// again.
      /// </summary>
      private bool disposed_;
      /// <summary>
      /// Uses one protocol for both directions, so iprot_ and oprot_ then refer to the same object.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol prot)
        : this(prot, prot)
      { }
      /// <summary>
      /// Stores the protocols as given, with no null check. A null protocol fails only when a call
      /// or one of the properties uses it, and Dispose skips it.
      /// </summary>
      public Client(Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) {
        iprot_ = iprot;
        oprot_ = oprot;
      }
      public Thrift.Protocol.TProtocol InputProtocol {
        get { return iprot_; }
      }
      public Thrift.Protocol.TProtocol OutputProtocol {
        get { return oprot_; }
      }
      /// <summary>
      /// Public disposal entry point. It passes true so that the protocols held by this client are
      /// disposed.
      /// </summary>
      public void Dispose() {
        Dispose(true);
      }
      /// <summary>
      /// Releases the protocols only on the first call and only when disposing is true. The flag is
      /// set even when disposing is false, so a Dispose(false) followed by Dispose(true) never
      /// disposes them.
      /// </summary>
      protected virtual void Dispose(bool disposing) {
        if (!this.disposed_)  {
          if (disposing)  {
            // The input protocol is disposed before the output protocol. Each one is cast to
            // IDisposable first.
            if (iprot_ != null) { ((System.IDisposable)iprot_).Dispose(); }
            if (oprot_ != null) { ((System.IDisposable)oprot_).Dispose(); }
          }      
        }
        disposed_ = true;
      }
      
      /// <summary>
      /// Blocking round trip. The request is written and flushed first, and only then does the
      /// method wait for the reply, whose success field becomes the returned string.
      /// </summary>
      public string SystemControl_GetInstrumentType(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetInstrumentType(sessionHandle, instanceHandle);
        return recv_SystemControl_GetInstrumentType();

      }

      /// <summary>
      /// Writes the message header carrying the method name the server dispatches on, then the
      /// arguments struct, then closes the message.
      /// </summary>
      public void send_SystemControl_GetInstrumentType(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetInstrumentType", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetInstrumentType_args args = new SystemControl_GetInstrumentType_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flush pushes buffered request bytes onto the transport. Without it, a buffering
        // transport could keep the request while recv_ blocks waiting for a reply that is never
        // sent.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads exactly one reply message without checking its name or sequence id, so it must be
      /// called right after the matching send_ and before any other request.
      /// </summary>
      public string recv_SystemControl_GetInstrumentType()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        // A reply of type Exception carries a TApplicationException raised by the server's Thrift
        // layer instead of a result struct.
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          // The rest of the message framing is consumed before throwing, so the next recv_ starts
          // at a message boundary.
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetInstrumentType_result result = new SystemControl_GetInstrumentType_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The success field is checked first. A declared service exception is looked for only when
        // success is unset.
        if (result.__isset.success) {
          return result.Success;
        }
        // The server's declared invalid-handle exception is deserialized from the reply and
        // rethrown on the client as that object.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        // Neither field set means the reply carried no usable result. This is reported as
        // MissingResult instead of returning null.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetInstrumentType failed: unknown result");
      }
    /// <summary>
    /// Same send-then-receive pairing as the other calls; the string comes from the reply's success
    /// field.
    /// </summary>
    public string SystemControl_GetSerialNumber(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetSerialNumber(sessionHandle, instanceHandle);
        return recv_SystemControl_GetSerialNumber();

      }

      public void send_SystemControl_GetSerialNumber(long sessionHandle, long instanceHandle)
      {
        // The method name in the header must match the server's name for this call. The shown code
        // reads the reply without comparing names.
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetSerialNumber", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetSerialNumber_args args = new SystemControl_GetSerialNumber_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply for GetSerialNumber. As with the other getters, a reply with neither
      /// success nor invalidHandle set throws MissingResult naming this method.
      /// </summary>
      public string recv_SystemControl_GetSerialNumber()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetSerialNumber_result result = new SystemControl_GetSerialNumber_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetSerialNumber failed: unknown result");
      }
    /// <summary>
    /// Returns the string from the success field of the GetFirmwareVersion reply, or throws one of
    /// the exceptions decided in recv_.
    /// </summary>
    public string SystemControl_GetFirmwareVersion(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetFirmwareVersion(sessionHandle, instanceHandle);
        return recv_SystemControl_GetFirmwareVersion();

      }

      public void send_SystemControl_GetFirmwareVersion(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetFirmwareVersion", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetFirmwareVersion_args args = new SystemControl_GetFirmwareVersion_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The exception path is checked before any result struct is read, because an Exception
      /// message carries no result struct.
      /// </summary>
      public string recv_SystemControl_GetFirmwareVersion()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetFirmwareVersion_result result = new SystemControl_GetFirmwareVersion_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetFirmwareVersion failed: unknown result");
      }
    /// <summary>
    /// Returns a bool. Because an unset success field throws instead of defaulting, false is
    /// returned only when the reply actually set the success field.
    /// </summary>
    public bool SystemControl_HasSensitivityFeature(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_HasSensitivityFeature(sessionHandle, instanceHandle);
        return recv_SystemControl_HasSensitivityFeature();

      }

      public void send_SystemControl_HasSensitivityFeature(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_HasSensitivityFeature", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_HasSensitivityFeature_args args = new SystemControl_HasSensitivityFeature_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// A reply that omits the success field raises MissingResult here instead of being read as
      /// false.
      /// </summary>
      public bool recv_SystemControl_HasSensitivityFeature()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_HasSensitivityFeature_result result = new SystemControl_HasSensitivityFeature_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_HasSensitivityFeature failed: unknown result");
      }
    /// <summary>
    /// Returns the BatteryStatus object deserialized from the reply's success field.
    /// </summary>
    public BatteryStatus SystemControl_GetBatteryStatus(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetBatteryStatus(sessionHandle, instanceHandle);
        return recv_SystemControl_GetBatteryStatus();

      }

      public void send_SystemControl_GetBatteryStatus(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetBatteryStatus", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetBatteryStatus_args args = new SystemControl_GetBatteryStatus_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The returned object is the one created by result.Read, so each call yields a new instance.
      /// </summary>
      public BatteryStatus recv_SystemControl_GetBatteryStatus()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetBatteryStatus_result result = new SystemControl_GetBatteryStatus_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetBatteryStatus failed: unknown result");
      }
    /// <summary>
    /// Bool query that follows the same rule as HasSensitivityFeature: a missing success field
    /// throws instead of yielding false.
    /// </summary>
    public bool SystemControl_IsExternallyPowered(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_IsExternallyPowered(sessionHandle, instanceHandle);
        return recv_SystemControl_IsExternallyPowered();

      }

      public void send_SystemControl_IsExternallyPowered(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_IsExternallyPowered", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_IsExternallyPowered_args args = new SystemControl_IsExternallyPowered_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the IsExternallyPowered reply and applies the success, invalidHandle, MissingResult
      /// order.
      /// </summary>
      public bool recv_SystemControl_IsExternallyPowered()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_IsExternallyPowered_result result = new SystemControl_IsExternallyPowered_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_IsExternallyPowered failed: unknown result");
      }
    /// <summary>
    /// Returns the StorageStatus object deserialized from the GetStorageStatus reply.
    /// </summary>
    public StorageStatus SystemControl_GetStorageStatus(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetStorageStatus(sessionHandle, instanceHandle);
        return recv_SystemControl_GetStorageStatus();

      }

      public void send_SystemControl_GetStorageStatus(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetStorageStatus", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetStorageStatus_args args = new SystemControl_GetStorageStatus_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same three-way outcome as the other getters: a value, the invalid-handle exception, or
      /// MissingResult.
      /// </summary>
      public StorageStatus recv_SystemControl_GetStorageStatus()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetStorageStatus_result result = new SystemControl_GetStorageStatus_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetStorageStatus failed: unknown result");
      }
    /// <summary>
    /// Uses the same StorageStatus result type as GetStorageStatus but sends a different method
    /// name, so the server handles it as a separate call.
    /// </summary>
    public StorageStatus SystemControl_GetPenDriveStatus(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetPenDriveStatus(sessionHandle, instanceHandle);
        return recv_SystemControl_GetPenDriveStatus();

      }

      public void send_SystemControl_GetPenDriveStatus(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetPenDriveStatus", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetPenDriveStatus_args args = new SystemControl_GetPenDriveStatus_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reply reading is identical to recv_SystemControl_GetStorageStatus apart from the result
      /// struct type and the error text.
      /// </summary>
      public StorageStatus recv_SystemControl_GetPenDriveStatus()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetPenDriveStatus_result result = new SystemControl_GetPenDriveStatus_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetPenDriveStatus failed: unknown result");
      }
    /// <summary>
    /// Returns the TiltCompensation value from the reply. SystemControl_SetTiltCompensation takes
    /// the same type.
    /// </summary>
    public TiltCompensation SystemControl_GetTiltCompensation(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetTiltCompensation(sessionHandle, instanceHandle);
        return recv_SystemControl_GetTiltCompensation();

      }

      public void send_SystemControl_GetTiltCompensation(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltCompensation", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetTiltCompensation_args args = new SystemControl_GetTiltCompensation_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the GetTiltCompensation reply and applies the success, invalidHandle, MissingResult
      /// order.
      /// </summary>
      public TiltCompensation recv_SystemControl_GetTiltCompensation()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetTiltCompensation_result result = new SystemControl_GetTiltCompensation_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetTiltCompensation failed: unknown result");
      }
    /// <summary>
    /// Setter call with no return value. It still waits for the reply, so server-side errors
    /// surface here as exceptions and the input stays in step with the requests.
    /// </summary>
    public void SystemControl_SetTiltCompensation(long sessionHandle, long instanceHandle, TiltCompensation tiltCompensation)
      {
        send_SystemControl_SetTiltCompensation(sessionHandle, instanceHandle, tiltCompensation);
        recv_SystemControl_SetTiltCompensation();

      }

      /// <summary>
      /// Adds the TiltCompensation value as a third argument after the two handles. The args
      /// struct's Write decides how a null value is sent.
      /// </summary>
      public void send_SystemControl_SetTiltCompensation(long sessionHandle, long instanceHandle, TiltCompensation tiltCompensation)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltCompensation", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_SetTiltCompensation_args args = new SystemControl_SetTiltCompensation_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.TiltCompensation = tiltCompensation;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The result struct of a void call has no success field. A reply with no exception set
      /// simply returns.
      /// </summary>
      public void recv_SystemControl_SetTiltCompensation()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_SetTiltCompensation_result result = new SystemControl_SetTiltCompensation_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Only the invalid-handle exception is checked for this call, and no MissingResult check
        // follows it.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }
    /// <summary>
    /// Returns the TiltOutOfRangeHandling value from the reply, using the same type that the
    /// matching setter sends.
    /// </summary>
    public TiltOutOfRangeHandling SystemControl_GetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetTiltOutOfRangeHandling(sessionHandle, instanceHandle);
        return recv_SystemControl_GetTiltOutOfRangeHandling();

      }

      public void send_SystemControl_GetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetTiltOutOfRangeHandling_args args = new SystemControl_GetTiltOutOfRangeHandling_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the GetTiltOutOfRangeHandling reply and applies the success, invalidHandle,
      /// MissingResult order.
      /// </summary>
      public TiltOutOfRangeHandling recv_SystemControl_GetTiltOutOfRangeHandling()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetTiltOutOfRangeHandling_result result = new SystemControl_GetTiltOutOfRangeHandling_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetTiltOutOfRangeHandling failed: unknown result");
      }
    /// <summary>
    /// Void setter that, like SetTiltCompensation, blocks until the server's reply has been read.
    /// </summary>
    public void SystemControl_SetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle, TiltOutOfRangeHandling outOfRangeHandling)
      {
        send_SystemControl_SetTiltOutOfRangeHandling(sessionHandle, instanceHandle, outOfRangeHandling);
        recv_SystemControl_SetTiltOutOfRangeHandling();

      }

      /// <summary>
      /// The outOfRangeHandling parameter is stored in the args struct's OutOfRangeHandling
      /// property.
      /// </summary>
      public void send_SystemControl_SetTiltOutOfRangeHandling(long sessionHandle, long instanceHandle, TiltOutOfRangeHandling outOfRangeHandling)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_SetTiltOutOfRangeHandling", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_SetTiltOutOfRangeHandling_args args = new SystemControl_SetTiltOutOfRangeHandling_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.OutOfRangeHandling = outOfRangeHandling;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Returns normally unless the reply is an Exception message or sets the invalid-handle
      /// exception.
      /// </summary>
      public void recv_SystemControl_SetTiltOutOfRangeHandling()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_SetTiltOutOfRangeHandling_result result = new SystemControl_SetTiltOutOfRangeHandling_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        return;
      }
    /// <summary>
    /// Returns the KinematicParameters object deserialized from the reply.
    /// </summary>
    public KinematicParameters SystemControl_GetKinematicParameters(long sessionHandle, long instanceHandle)
      {
        send_SystemControl_GetKinematicParameters(sessionHandle, instanceHandle);
        return recv_SystemControl_GetKinematicParameters();

      }

      public void send_SystemControl_GetKinematicParameters(long sessionHandle, long instanceHandle)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetKinematicParameters", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetKinematicParameters_args args = new SystemControl_GetKinematicParameters_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the GetKinematicParameters reply and applies the success, invalidHandle,
      /// MissingResult order.
      /// </summary>
      public KinematicParameters recv_SystemControl_GetKinematicParameters()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetKinematicParameters_result result = new SystemControl_GetKinematicParameters_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetKinematicParameters failed: unknown result");
      }
    /// <summary>
    /// Takes four settings besides the two handles and returns the long from the reply's success
    /// field.
    /// </summary>
    public long SystemControl_GetLookupTableStream(long sessionHandle, long instanceHandle, ScanResolution scanResolution, short lwpoResolution, short azimuthStep, LookupTableTemperature temperatureRange)
      {
        send_SystemControl_GetLookupTableStream(sessionHandle, instanceHandle, scanResolution, lwpoResolution, azimuthStep, temperatureRange);
        return recv_SystemControl_GetLookupTableStream();

      }

      /// <summary>
      /// All six arguments are copied into the args struct. Their order and ids on the wire are
      /// decided by that struct's Write, not by the order of these assignments.
      /// </summary>
      public void send_SystemControl_GetLookupTableStream(long sessionHandle, long instanceHandle, ScanResolution scanResolution, short lwpoResolution, short azimuthStep, LookupTableTemperature temperatureRange)
      {
        oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("SystemControl_GetLookupTableStream", Thrift.Protocol.TMessageType.Call, seqid_));
        SystemControl_GetLookupTableStream_args args = new SystemControl_GetLookupTableStream_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ScanResolution = scanResolution;
        args.LwpoResolution = lwpoResolution;
        args.AzimuthStep = azimuthStep;
        args.TemperatureRange = temperatureRange;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// This is the only call here with three declared exceptions.
      /// </summary>
      public long recv_SystemControl_GetLookupTableStream()
      {
        Thrift.Protocol.TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        SystemControl_GetLookupTableStream_result result = new SystemControl_GetLookupTableStream_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A set success field wins over any exception field in the same reply.
        if (result.__isset.success) {
          return result.Success;
        }
        // Exceptions are tested in the order handle, parameter, operation. If a reply set more
        // than one, the invalid-handle exception is the one thrown.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        if (result.__isset.invalidOperation) {
          throw result.InvalidOperation;
        }
        // Reached only when the reply set none of the four result fields.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "SystemControl_GetLookupTableStream failed: unknown result");
      }
    }
  }
}

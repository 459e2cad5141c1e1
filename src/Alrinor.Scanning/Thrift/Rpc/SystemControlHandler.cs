/*
 * Exposes a scanner's system control operations to remote Thrift clients, and every call names a
 * session handle and a system control instance handle. Each public method logs entry, resolves the
 * session through the base class and then the instance through GetSystemControl, and forwards the
 * call to the backend ISystemControl. Conversions.Convert translates arguments and results between
 * Thrift types and backend types. Lookup table data is returned as a handle registered in the
 * session's stream service, not as bytes. The On... methods register a subscription in the session
 * and attach a callback that packs each change into a fixed-length byte payload and pushes it onto
 * the session's event queue.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Alrinor.Scanning.BackendAdapter;
using Alrinor.Scanning.Measurement;
using Thrift;

namespace Thrift.Rpc
{
    /// <summary>
    /// One set of synchronous methods serves both SystemControlService interfaces, and the session
    /// repository and tracer given to the constructor are passed on to ServiceHandlerBase.
    /// </summary>
    public class SystemControlHandler :
      ServiceHandlerBase,
      SystemControlService.Iface,
      SystemControlService.ISync
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SystemControlHandler(SessionRepository sessionRepository, TraceSource tracer)
          : base(sessionRepository, tracer)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SystemControl_GetInstrumentType(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            // The session is resolved before the instance, so a bad session handle is handled
            // before any instance handle is looked up; every method below follows the same order.
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetInstrumentType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SystemControl_GetSerialNumber(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetSerialNumber();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SystemControl_GetFirmwareVersion(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetFirmwareVersion();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SystemControl_HasSensitivityFeature(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).HasSensitivityFeature();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.BatteryStatus SystemControl_GetBatteryStatus(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            // Conversions.Convert turns the backend battery status into the Thrift struct, and the
            // overload is chosen by the argument's type.
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetBatteryStatus());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SystemControl_IsExternallyPowered(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).IsExternallyPowered();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.StorageStatus SystemControl_GetStorageStatus(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetStorageStatus());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.StorageStatus SystemControl_GetPenDriveStatus(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            // Pen drive status reuses the same Thrift StorageStatus type as internal storage, so a
            // caller can tell the two results apart only by which method it called.
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetPenDriveStatus());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.TiltCompensation SystemControl_GetTiltCompensation(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetTiltCompensation());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SystemControl_SetTiltCompensation(
          long sessionHandle,
          long instanceHandle,
          global::Thrift.Rpc.TiltCompensation tiltCompensation)
        {
            this.LogEntry();
            // The Thrift value is converted to its backend form before the setter runs.
            this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).SetTiltCompensation(Conversions.Convert(tiltCompensation));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.TiltOutOfRangeHandling SystemControl_GetTiltOutOfRangeHandling(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetTiltOutOfRangeHandling());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SystemControl_SetTiltOutOfRangeHandling(
          long sessionHandle,
          long instanceHandle,
          global::Thrift.Rpc.TiltOutOfRangeHandling outOfRangeHandling)
        {
            this.LogEntry();
            this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).SetTiltOutOfRangeHandling(Conversions.Convert(outOfRangeHandling));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public global::Thrift.Rpc.KinematicParameters SystemControl_GetKinematicParameters(
          long sessionHandle,
          long instanceHandle)
        {
            this.LogEntry();
            return Conversions.Convert(this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetKinematicParameters());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string SystemControl_GetLookupTableName(
          long sessionHandle,
          long instanceHandle,
          global::Thrift.Rpc.ScanResolution scanResolution,
          global::Thrift.Rpc.LookupTableTemperature temperature)
        {
            this.LogEntry();
            // The resolution and temperature enums are converted independently before the backend
            // builds the table name.
            return this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle).GetLookupTableName(Conversions.Convert(scanResolution), Conversions.Convert(temperature));
        }

        /// <summary>
        /// Returns a handle in the session's stream service instead of the table bytes, and the
        /// table is read later through that handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SystemControl_GetLookupTableStream(
          long sessionHandle,
          long instanceHandle,
          global::Thrift.Rpc.ScanResolution scanResolution,
          short lwpoResolution,
          short azimuthStep,
          global::Thrift.Rpc.LookupTableTemperature temperature)
        {
            this.LogEntry();
            ServerSideSession session = this.GetSession(sessionHandle);
            // Session and instance lookups sit outside the try, so an InvalidHandleException from
            // them passes through unchanged and only the backend call is translated.
            ISystemControl systemControl = this.GetSystemControl(session, instanceHandle);
            try
            {
                // The short arguments are widened to int, and the backend takes temperature before
                // lwpoResolution and azimuthStep, which is a different order from the Thrift
                // signature.
                Stream stream = systemControl.GetLookupTableStream(Conversions.Convert(scanResolution), Conversions.Convert(temperature), (int)lwpoResolution, (int)azimuthStep);
                // The stream service registers the TimeoutStream wrapper, not the raw backend
                // stream.
                TimeoutStream source = new TimeoutStream(stream);
                long num = session.StreamService.Register(source);
                return num;
            }
            catch (System.InvalidOperationException)
            {
                // The backend System.InvalidOperationException is replaced by the Thrift-defined
                // exception of the same name so it can be sent to the client, and the original
                // message is not carried over.
                throw new global::Thrift.Rpc.InvalidOperationException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SystemControl_IsLookupTableAvailable(
          long sessionHandle,
          long instanceHandle,
          global::Thrift.Rpc.ScanResolution scanResolution,
          global::Thrift.Rpc.LookupTableTemperature temperature)
        {
            this.LogEntry();
            ISystemControl systemControl = this.GetSystemControl(this.GetSession(sessionHandle), instanceHandle);
            try
            {
                // An InvalidOperationException from the availability query is translated the same
                // way as in SystemControl_GetLookupTableStream.
                return systemControl.IsLookupTableAvailable(Conversions.Convert(scanResolution), Conversions.Convert(temperature));
            }
            catch (System.InvalidOperationException)
            {
                throw new global::Thrift.Rpc.InvalidOperationException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SystemControl_OnBatteryStatusChanged(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            ServerSideSession session = this.GetSession(sessionHandle);
            ISystemControl systemControl = this.GetSystemControl(session, instanceHandle);
            Subscription<Alrinor.Scanning.BackendAdapter.BatteryStatus> subscription = new Subscription<Alrinor.Scanning.BackendAdapter.BatteryStatus>();
            // The subscription is registered before the callback is attached, so the handle that
            // the closure captures already exists when the backend raises a change.
            long subscriber = session.Subscriptions.Register((ISubscription)subscription);
            // The callback captures session and subscriber, so every event is queued on this
            // session and carries the subscription handle as its Sender.
            systemControl.OnBatteryStatusChanged(ref subscription, (object sender, Alrinor.Scanning.BackendAdapter.BatteryStatus batteryStatus) =>
            {
              Event @event = new Event(subscriber);
              // The payload has 12 bytes in host byte order: offsets 0 to 3 hold one byte each for
              // the two available flags and the two active flags (BitConverter writes a bool as 1
              // or 0), and offsets 4 and 8 take the first 4 bytes of each percent value. A 32-bit
              // Battery1Percent of 75 on a little-endian host fills bytes 4 to 7 with 4B 00 00 00.
              byte[] dst = new byte[12];
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery1Available), 0, (Array) dst, 0, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery2Available), 0, (Array) dst, 1, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery1Active), 0, (Array) dst, 2, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery2Active), 0, (Array) dst, 3, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery1Percent), 0, (Array) dst, 4, 4);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(batteryStatus.Battery2Percent), 0, (Array) dst, 8, 4);
              @event.Payload = dst;
              // Each change builds a new Event and a new array, so queued events never share a
              // buffer.
              session.EventQueue.Push(@event);
            });
            return subscriber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SystemControl_OnNotification(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            ServerSideSession session = this.GetSession(sessionHandle);
            ISystemControl systemControl = this.GetSystemControl(session, instanceHandle);
            Subscription<Alrinor.Scanning.Measurement.Notification> subscription = new Subscription<Alrinor.Scanning.Measurement.Notification>();
            long subscriber = session.Subscriptions.Register((ISubscription)subscription);
            systemControl.OnNotification(ref subscription, (object sender, Alrinor.Scanning.Measurement.Notification notification) =>
            {
              Event @event = new Event(subscriber);
              // Code, Category and Severity are each cast to uint and written as 4 bytes at
              // offsets 0, 4 and 8. A Severity whose underlying value is 2 sets byte 8 to 02 and
              // bytes 9 to 11 to zero on a little-endian host.
              byte[] dst = new byte[12];
              Buffer.BlockCopy((Array) BitConverter.GetBytes((uint) notification.Code), 0, (Array) dst, 0, 4);
              Buffer.BlockCopy((Array) BitConverter.GetBytes((uint) notification.Category), 0, (Array) dst, 4, 4);
              Buffer.BlockCopy((Array) BitConverter.GetBytes((uint) notification.Severity), 0, (Array) dst, 8, 4);
              @event.Payload = dst;
              session.EventQueue.Push(@event);
            });
            return subscriber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SystemControl_OnStorageStatusChanged(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            ServerSideSession session = this.GetSession(sessionHandle);
            ISystemControl systemControl = this.GetSystemControl(session, instanceHandle);
            Subscription<Alrinor.Scanning.BackendAdapter.StorageStatus> subscription = new Subscription<Alrinor.Scanning.BackendAdapter.StorageStatus>();
            long subscriber = session.Subscriptions.Register((ISubscription)subscription);
            systemControl.OnStorageStatusChanged(ref subscription, (object sender, Alrinor.Scanning.BackendAdapter.StorageStatus status) =>
            {
              Event @event = new Event(subscriber);
              // The payload has 17 bytes: the Attached flag at offset 0, then 8 bytes of UsedBytes
              // at offset 1 and 8 bytes of FreeBytes at offset 9, with no padding between them.
              byte[] dst = new byte[17];
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.Attached), 0, (Array) dst, 0, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.UsedBytes), 0, (Array) dst, 1, 8);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.FreeBytes), 0, (Array) dst, 9, 8);
              @event.Payload = dst;
              session.EventQueue.Push(@event);
            });
            return subscriber;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long SystemControl_OnPenDriveStatusChanged(long sessionHandle, long instanceHandle)
        {
            this.LogEntry();
            ServerSideSession session = this.GetSession(sessionHandle);
            ISystemControl systemControl = this.GetSystemControl(session, instanceHandle);
            Subscription<Alrinor.Scanning.BackendAdapter.StorageStatus> subscription = new Subscription<Alrinor.Scanning.BackendAdapter.StorageStatus>();
            long subscriber = session.Subscriptions.Register((ISubscription)subscription);
            systemControl.OnPenDriveStatusChanged(ref subscription, (object sender, Alrinor.Scanning.BackendAdapter.StorageStatus status) =>
            {
              Event @event = new Event(subscriber);
              // This is the same 17-byte layout as storage events, so a client decodes both alike
              // and tells them apart only by the subscription handle in Sender.
              byte[] dst = new byte[17];
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.Attached), 0, (Array) dst, 0, 1);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.UsedBytes), 0, (Array) dst, 1, 8);
              Buffer.BlockCopy((Array) BitConverter.GetBytes(status.FreeBytes), 0, (Array) dst, 9, 8);
              @event.Payload = dst;
              session.EventQueue.Push(@event);
            });
            return subscriber;
        }

        /// <summary>
        /// Maps an instance handle to the session's ISystemControl; an unknown handle is traced as
        /// an error and thrown as InvalidHandleException carrying that handle, so the client learns
        /// which value was rejected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ISystemControl GetSystemControl(ServerSideSession session, long instanceHandle)
        {
            ISystemControl systemControl = session.SystemControls.Find(instanceHandle);
            if (systemControl == null)
            {
                this.Tracer.TraceEvent(TraceEventType.Error, 0, "Bad SystemControl handle {0}", new object[1]
                {
          (object) instanceHandle
                });
                throw new InvalidHandleException()
                {
                    Handle = instanceHandle
                };
            }
            return systemControl;
        }
    }
}

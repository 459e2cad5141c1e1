/*
 * Client-side stubs for two groups of remote queries: LWPO slice queries (ids, stream, type,
 * checksum) and image-result properties (file count, creation date, compensator state, center and
 * delta angles, name, size, auto exposure). Each public wrapper calls its send_ method, which
 * writes a request through oprot_ and flushes it. It then calls its recv_ method, which reads the
 * reply from iprot_ and either returns the success value or throws. The fields oprot_, iprot_ and
 * seqid_ are shared by every call on the client, so each send must be followed by its own recv,
 * with no other call on the same client in between. Failures arrive in one of three ways: as a
 * TApplicationException message, as a declared exception slot in the result struct, or as a
 * MissingResult error when the result struct carries nothing.
 */
using Thrift.Protocol;
using Thrift.Transport;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc {

    public partial class TransactionService {
        /// <summary>
        /// Essential Transaction service methods
        /// </summary>
        public partial class Client : System.IDisposable, Thrift.Rpc.TransactionService.Iface, Thrift.Rpc.TransactionService.ISync
        {
            /// <summary>
            /// Returns a list of all available LWPO slice ids.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetLwpoSliceIds(long sessionHandle, long instanceHandle, string projectId, string setupId)
            {
              // The server dispatches on the method name in this header, so the string must match
              // the service method exactly. TMessageType.Call marks a request that expects a
              // reply, and seqid_ is stamped into the header as it currently stands; this method
              // does not change it.
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetLwpoSliceIds", TMessageType.Call, seqid_));
              // A new args struct is built for every call, so nothing from an earlier request is
              // carried over; only the four fields assigned below are set before it is serialized.
              Transaction_GetLwpoSliceIds_args args = new Transaction_GetLwpoSliceIds_args();
              // Both handles are passed through without any local check. A handle the server
              // rejects comes back as the InvalidHandle slot that recv_Transaction_GetLwpoSliceIds
              // turns into a thrown exception.
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              // This query is scoped by a setup id; the other LWPO calls in this class pass a
              // slice id in this fourth position, and the image calls pass a result id.
              args.SetupId = setupId;
              // The struct must be written after WriteMessageBegin and before WriteMessageEnd, so
              // that its fields sit inside the message frame the server expects to read.
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              // Flush pushes any buffered bytes out through the transport. Without it the request
              // could stay in a buffer while the matching recv_ blocks, waiting for a reply to a
              // request the server never received.
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// Reads whatever message arrives next on iprot_ and treats it as the answer to the
            /// last send_Transaction_GetLwpoSliceIds. NoInlining keeps this and the other stubs as
            /// separate frames, so each one shows up by name in stack traces.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public long recv_Transaction_GetLwpoSliceIds()
            {
              // The header is read first because its type decides how the rest of the message is
              // laid out: a framework exception struct, or the method's own result struct.
              TMessage msg = iprot_.ReadMessageBegin();
              // An Exception message carries a TApplicationException in place of the result
              // struct. This is how the server reports errors that are not among the method's
              // declared exceptions.
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                // The message is closed before throwing, which leaves the protocol at the end of
                // this reply rather than part-way through it.
                iprot_.ReadMessageEnd();
                throw x;
              }
              // The result struct has one slot for the return value and one for each declared
              // exception. Read fills whichever slots the reply contains and records each one in
              // __isset.
              Transaction_GetLwpoSliceIds_result result = new Transaction_GetLwpoSliceIds_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The flags are tested in a fixed order (success, invalidHandle, invalidParameter,
              // resourceMissingError), and the first flag that is set decides the outcome. The
              // test is on the flag, not the value, so a returned 0 still counts as success.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                // The exception object decoded from the reply is thrown as is, so callers can
                // catch it by its own type rather than as a generic transport error.
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              else if (result.__isset.resourceMissingError) {
                // Among the calls in this class, only this one checks a resourceMissingError slot;
                // every other recv_ method stops after invalidParameter.
                throw result.ResourceMissingError;
              }
              // Reached when the reply decodes cleanly but no slot is flagged. MissingResult, with
              // the method name in its message, separates this case from a declared failure or a
              // transport error.
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLwpoSliceIds failed: unknown result");
            }

            /// <summary>
            /// Returns a the contour stream for a slice id.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public long Transaction_GetLwpoSliceStream(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // The synchronous form runs send and receive back to back on this client. If send
              // throws, recv is never reached, and any exception from either half passes to the
              // caller unchanged.
              send_Transaction_GetLwpoSliceStream(sessionHandle, instanceHandle, projectId, sliceId);
              // Returns the long taken from the result's Success slot, or throws one of the
              // outcomes described in recv_Transaction_GetLwpoSliceStream.
              return recv_Transaction_GetLwpoSliceStream();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetLwpoSliceStream(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // The name must match the server's method exactly. The header layout is the same as
              // in every other send_ method in this class.
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetLwpoSliceStream", TMessageType.Call, seqid_));
              Transaction_GetLwpoSliceStream_args args = new Transaction_GetLwpoSliceStream_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              // sliceId fills the fourth argument slot; this value, together with the two handles
              // and projectId, is everything the server receives for this query.
              args.SliceId = sliceId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              // Flushing here is what lets the following recv_ call get a reply instead of waiting
              // on unsent bytes.
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// Reads the reply to send_Transaction_GetLwpoSliceStream; it must be called once for
            /// each send, in order, because it takes whatever message is next on iprot_.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public long recv_Transaction_GetLwpoSliceStream()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                // Closing the message before throwing keeps the next reply readable from a fresh
                // header.
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetLwpoSliceStream_result result = new Transaction_GetLwpoSliceStream_result();
              // Only the slots flagged in __isset after this Read are acted on below; slots that
              // are not flagged are ignored, whatever their field values are.
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // For example, a reply with success set and value 0 returns 0. A reply with only
              // invalidHandle set fails the first test and throws InvalidHandle.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              // With no third exception slot in this method, any reply that has neither success,
              // invalidHandle nor invalidParameter set ends in this MissingResult throw.
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLwpoSliceStream failed: unknown result");
            }

            /// <summary>
            /// Returns the type of the LWPO contour.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LwpoType Transaction_GetLwpoSliceType(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // The synchronous wrapper pairs send and recv for the slice type query; its result
              // is an LwpoType value rather than a number.
              send_Transaction_GetLwpoSliceType(sessionHandle, instanceHandle, projectId, sliceId);
              return recv_Transaction_GetLwpoSliceType();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetLwpoSliceType(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // Same request framing as the other calls, with this method's own name in the
              // header.
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetLwpoSliceType", TMessageType.Call, seqid_));
              Transaction_GetLwpoSliceType_args args = new Transaction_GetLwpoSliceType_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              // sliceId is placed in the args struct exactly as given by the caller; there is no
              // local validation.
              args.SliceId = sliceId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// Decodes the reply to send_Transaction_GetLwpoSliceType into an LwpoType, or throws.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public LwpoType recv_Transaction_GetLwpoSliceType()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              // The framework exception path comes before any result decoding, because an
              // Exception message has no result struct to read.
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetLwpoSliceType_result result = new Transaction_GetLwpoSliceType_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The LwpoType stored in Success is returned as decoded; the __isset flag, not the
              // value, shows that the server returned one.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              // Reached only when the reply carries none of the three slots this method knows
              // about.
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLwpoSliceType failed: unknown result");
            }

            /// <summary>
            /// Returns the crc32 of the LWPO contour data.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Transaction_GetLwpoCrc32(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // Synchronous form of the checksum query: it sends, then blocks in recv until the
              // reply arrives.
              send_Transaction_GetLwpoCrc32(sessionHandle, instanceHandle, projectId, sliceId);
              return recv_Transaction_GetLwpoCrc32();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetLwpoCrc32(long sessionHandle, long instanceHandle, string projectId, string sliceId)
            {
              // The name in the header must match the server method for the checksum query.
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetLwpoCrc32", TMessageType.Call, seqid_));
              Transaction_GetLwpoCrc32_args args = new Transaction_GetLwpoCrc32_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.SliceId = sliceId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// The checksum comes back as a signed int. Read as a uint, a returned -1 is
            /// 0xFFFFFFFF, so compare bit patterns rather than relying on the sign.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int recv_Transaction_GetLwpoCrc32()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              // A framework error is raised here before any attempt to read a result struct.
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetLwpoCrc32_result result = new Transaction_GetLwpoCrc32_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // A checksum of 0 is still a success, because the flag rather than the value is
              // tested.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              // Reached when none of the three slots (success, invalidHandle, invalidParameter) is
              // flagged.
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLwpoCrc32 failed: unknown result");
            }

            /// <summary>
            /// Returns the number of image files belonging to the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Transaction_GetImageNoOfFiles(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // The image calls take a result id in the fourth position where the LWPO calls take
              // a slice id; the handles and projectId are passed the same way.
              send_Transaction_GetImageNoOfFiles(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageNoOfFiles();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageNoOfFiles(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Header for the file-count query; this name and each one below must match the
              // server's method names.
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageNoOfFiles", TMessageType.Call, seqid_));
              Transaction_GetImageNoOfFiles_args args = new Transaction_GetImageNoOfFiles_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// Returns the file count from Success. A count of 0 is returned normally when the
            /// success flag is set, and is not treated as a failure.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int recv_Transaction_GetImageNoOfFiles()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageNoOfFiles_result result = new Transaction_GetImageNoOfFiles_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The order success, invalidHandle, invalidParameter is the same in every image
              // call, and the first slot that is set wins.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageNoOfFiles failed: unknown result");
            }

            /// <summary>
            /// Returns the creation date of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DateTime Transaction_GetImageCreationDate(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Pairs send and recv for the creation date; the DateTime comes from the result
              // struct's Success slot.
              send_Transaction_GetImageCreationDate(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageCreationDate();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageCreationDate(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageCreationDate", TMessageType.Call, seqid_));
              Transaction_GetImageCreationDate_args args = new Transaction_GetImageCreationDate_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            /// <summary>
            /// Reads the creation-date reply and returns its DateTime, or throws the first declared
            /// exception that is flagged.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public DateTime recv_Transaction_GetImageCreationDate()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageCreationDate_result result = new Transaction_GetImageCreationDate_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The isset check matters even for a value type, because DateTime always has a
              // default value that could otherwise look like a real result.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageCreationDate failed: unknown result");
            }

            /// <summary>
            /// Returns the compensator active state of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Transaction_GetImageCompensatorActive(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Synchronous query for the compensator state; the boolean comes back through
              // recv_Transaction_GetImageCompensatorActive.
              send_Transaction_GetImageCompensatorActive(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageCompensatorActive();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageCompensatorActive(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageCompensatorActive", TMessageType.Call, seqid_));
              Transaction_GetImageCompensatorActive_args args = new Transaction_GetImageCompensatorActive_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool recv_Transaction_GetImageCompensatorActive()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageCompensatorActive_result result = new Transaction_GetImageCompensatorActive_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // A returned false still passes this check, because __isset.success records that the
              // server sent a value; only a missing slot reaches the exception branches.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageCompensatorActive failed: unknown result");
            }

            /// <summary>
            /// Returns the center azimuth of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double Transaction_GetImageCenterAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Center azimuth query; the send and recv halves below follow the same pattern as
              // every other call in this class.
              send_Transaction_GetImageCenterAzimuth(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageCenterAzimuth();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageCenterAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageCenterAzimuth", TMessageType.Call, seqid_));
              Transaction_GetImageCenterAzimuth_args args = new Transaction_GetImageCenterAzimuth_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double recv_Transaction_GetImageCenterAzimuth()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageCenterAzimuth_result result = new Transaction_GetImageCenterAzimuth_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The double in Success is returned exactly as decoded; this method does no
              // conversion or range check.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageCenterAzimuth failed: unknown result");
            }

            /// <summary>
            /// Returns the center elevation of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double Transaction_GetImageCenterElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Center elevation query, paired with send_ and recv_ methods that have the same
              // shape as the azimuth ones.
              send_Transaction_GetImageCenterElevation(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageCenterElevation();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageCenterElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageCenterElevation", TMessageType.Call, seqid_));
              Transaction_GetImageCenterElevation_args args = new Transaction_GetImageCenterElevation_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double recv_Transaction_GetImageCenterElevation()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageCenterElevation_result result = new Transaction_GetImageCenterElevation_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // As with azimuth, the elevation is returned as decoded once the success flag is
              // set.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageCenterElevation failed: unknown result");
            }

            /// <summary>
            /// Returns the delta azimuth of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double Transaction_GetImageDeltaAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Delta azimuth query; the value is read from the same kind of result struct as the
              // center angles.
              send_Transaction_GetImageDeltaAzimuth(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageDeltaAzimuth();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageDeltaAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageDeltaAzimuth", TMessageType.Call, seqid_));
              Transaction_GetImageDeltaAzimuth_args args = new Transaction_GetImageDeltaAzimuth_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double recv_Transaction_GetImageDeltaAzimuth()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageDeltaAzimuth_result result = new Transaction_GetImageDeltaAzimuth_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // Returns the delta azimuth when flagged; a flagged 0.0 is a valid answer, not an
              // error.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageDeltaAzimuth failed: unknown result");
            }

            /// <summary>
            /// Returns the delta elevation of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public double Transaction_GetImageDeltaElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Delta elevation query, the last of the four angle calls, all of which return a
              // double.
              send_Transaction_GetImageDeltaElevation(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageDeltaElevation();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageDeltaElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageDeltaElevation", TMessageType.Call, seqid_));
              Transaction_GetImageDeltaElevation_args args = new Transaction_GetImageDeltaElevation_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public double recv_Transaction_GetImageDeltaElevation()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageDeltaElevation_result result = new Transaction_GetImageDeltaElevation_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // A returned 0.0 counts as success here in the same way it does for the other angle
              // queries.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageDeltaElevation failed: unknown result");
            }

            /// <summary>
            /// Returns the result name of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string Transaction_GetImageResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Result name query; unlike the other image calls, this one returns a string.
              send_Transaction_GetImageResultName(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageResultName();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageResultName", TMessageType.Call, seqid_));
              Transaction_GetImageResultName_args args = new Transaction_GetImageResultName_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetImageResultName()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageResultName_result result = new Transaction_GetImageResultName_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The string in Success is returned once the flag is set; the code does not check
              // whether it is empty.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageResultName failed: unknown result");
            }

            /// <summary>
            /// Returns the width of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Transaction_GetImageWidth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Width query; its reply is read by recv_Transaction_GetImageWidth.
              send_Transaction_GetImageWidth(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageWidth();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageWidth(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageWidth", TMessageType.Call, seqid_));
              Transaction_GetImageWidth_args args = new Transaction_GetImageWidth_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int recv_Transaction_GetImageWidth()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageWidth_result result = new Transaction_GetImageWidth_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The width is returned exactly as decoded, with no check on its range.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageWidth failed: unknown result");
            }

            /// <summary>
            /// Returns the height of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public int Transaction_GetImageHeight(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Height query, paired with recv_Transaction_GetImageHeight; it is the counterpart
              // of the width call.
              send_Transaction_GetImageHeight(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageHeight();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public void send_Transaction_GetImageHeight(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              oprot_.WriteMessageBegin(new TMessage("Transaction_GetImageHeight", TMessageType.Call, seqid_));
              Transaction_GetImageHeight_args args = new Transaction_GetImageHeight_args();
              args.SessionHandle = sessionHandle;
              args.InstanceHandle = instanceHandle;
              args.ProjectId = projectId;
              args.ResultId = resultId;
              args.Write(oprot_);
              oprot_.WriteMessageEnd();
              oprot_.Transport.Flush();
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public int recv_Transaction_GetImageHeight()
            {
              TMessage msg = iprot_.ReadMessageBegin();
              if (msg.Type == TMessageType.Exception) {
                TApplicationException x = TApplicationException.Read(iprot_);
                iprot_.ReadMessageEnd();
                throw x;
              }
              Transaction_GetImageHeight_result result = new Transaction_GetImageHeight_result();
              result.Read(iprot_);
              iprot_.ReadMessageEnd();
              // The height is returned exactly as decoded, in the same way as the width.
              if (result.__isset.success) {
                return result.Success;
              }
              else if (result.__isset.invalidHandle) {
                throw result.InvalidHandle;
              }
              else if (result.__isset.invalidParameter) {
                throw result.InvalidParameter;
              }
              throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetImageHeight failed: unknown result");
            }

            /// <summary>
            /// Returns the auto exposure settings of the image result.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool Transaction_GetImageAutoExposure(long sessionHandle, long instanceHandle, string projectId, string resultId)
            {
              // Synchronous auto-exposure query: it sends the request, then blocks until the
              // boolean reply or an exception arrives.
              send_Transaction_GetImageAutoExposure(sessionHandle, instanceHandle, projectId, resultId);
              return recv_Transaction_GetImageAutoExposure();
            }
        }
    }
}

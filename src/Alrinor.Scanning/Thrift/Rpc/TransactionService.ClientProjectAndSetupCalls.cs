/*
 * Blocking client calls for the project and setup operations of the transaction service, each made
 * of a public wrapper, a send_ step and a recv_ step. The wrapper calls send_, which writes a Call
 * message named after the operation with the current seqid_, fills the matching _args struct,
 * writes it and flushes oprot_. It then calls recv_, which reads one reply from iprot_. recv_
 * turns a protocol-level Exception message into a thrown TApplicationException; otherwise it reads
 * the _result struct and either returns its Success value or throws the service exception the
 * struct carries. All methods share the client's oprot_, iprot_ and seqid_, so each send_ must be
 * followed by its own recv_ before the next call starts.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;

namespace Thrift.Rpc {
    public partial class TransactionService {
        public partial class Client : IDisposable, TransactionService.Iface, TransactionService.ISync {
            /// <summary>
            /// Sets a project's description in one blocking round trip. send_ writes the request
            /// and recv_ waits for the reply, so a normal return means the server answered without
            /// either service exception. Exceptions from either step reach the caller unchanged,
            /// and nothing here retries or undoes a partly sent request.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Transaction_SetProjectDescription(long sessionHandle, long instanceHandle, string projectId, string description) {
                // The order matters because recv_ reads whatever message comes next on iprot_.
                // Calling recv_ with no request outstanding would wait for a reply that was never
                // asked for, and skipping recv_ would leave this reply unread in front of the next
                // call's reply.
                this.send_Transaction_SetProjectDescription(sessionHandle, instanceHandle, projectId, description);
                this.recv_Transaction_SetProjectDescription();
            }
            /// <summary>
            /// Public so a caller can split the call, but the matching recv_ must run next on this
            /// client, since both steps share the one pair of protocols.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_SetProjectDescription(long sessionHandle, long instanceHandle, string projectId, string description) {
                // The message name is what the server uses to pick the operation, so it must match
                // exactly. The message is sent as a Call with seqid_ as it stands; no method in
                // this file changes seqid_.
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetProjectDescription", Thrift.Protocol.TMessageType.Call, this.seqid_));
                // A fresh args struct is built for each call, so no field value carries over from
                // an earlier request.
                TransactionService.Transaction_SetProjectDescription_args args = new TransactionService.Transaction_SetProjectDescription_args();
                // The two handles come first in every request in this file, followed by the
                // project id and then the value being set. A reply that carries invalidHandle
                // refers to these values.
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Description = description;
                // Write serializes the struct fields into the open message. It has to run between
                // WriteMessageBegin and WriteMessageEnd so that the server reads the args as the
                // body of this call.
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                // Flush pushes any buffered bytes out through the transport. Without it, a
                // buffered transport could keep the request while recv_ waits on iprot_ for a
                // reply to a call the server never received.
                this.oprot_.Transport.Flush();
            }
            /// <summary>
            /// Reads the reply to a void call. A normal return is the only success signal, and both
            /// failures arrive as thrown exceptions.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void recv_Transaction_SetProjectDescription() {
                // Reads the message header first, because its type decides whether the body is a
                // result struct or a protocol-level exception.
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                // An Exception message means the server failed at the protocol level, for example
                // on an unknown method name. In that case the body is a TApplicationException and
                // not the operation's result struct.
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    // Read consumes the exception struct from iprot_, leaving the stream at the
                    // message end.
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    // The message is closed before the throw so that the protocol stays aligned on
                    // message boundaries. Without this, the next call on this client would start
                    // reading in the middle of the old reply.
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                // The result struct type belongs to this operation. Read fills only the fields
                // present in the reply and sets the matching __isset flags.
                TransactionService.Transaction_SetProjectDescription_result result = new TransactionService.Transaction_SetProjectDescription_result();
                // ReadMessageEnd follows the body read in every recv_ here, so the stream is
                // closed out before any exception is thrown below.
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // A void call's result can only carry the two service exceptions. invalidHandle is
                // tested before invalidParameter, so if a reply set both flags, the handle error
                // is the one thrown.
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                // Reaching this line means neither flag was set, which for a void call is success.
                // Unlike the calls that return a value, a void call has no MissingResult case.
                return;
            }
            /// <summary>
            /// Returns a project's creation time as the DateTime held in result.Success. This
            /// method itself does no conversion or time zone handling.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DateTime Transaction_GetProjectCreationTime(long sessionHandle, long instanceHandle, string projectId) {
                // The wrapper returns whatever recv_ yields. An exception from send_ skips recv_
                // entirely, so no reply is read for a request that failed to go out.
                this.send_Transaction_GetProjectCreationTime(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetProjectCreationTime();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetProjectCreationTime(long sessionHandle, long instanceHandle, string projectId) {
                // Same request shape as the setter above, minus the value argument: the name plus
                // the two handles and the project id.
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectCreationTime", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetProjectCreationTime_args args = new TransactionService.Transaction_GetProjectCreationTime_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            /// <summary>
            /// Reads the creation time reply. The order of the checks below is the contract: the
            /// success flag, then the two service errors, then the fallback.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DateTime recv_Transaction_GetProjectCreationTime() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetProjectCreationTime_result result = new TransactionService.Transaction_GetProjectCreationTime_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // Success is checked first, so a reply that sets the success flag returns even if
                // an exception flag were also set. For example, with success unset and
                // invalidHandle set, the first if is skipped and the second one throws
                // InvalidHandle.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                // This line is reached only when none of the three flags is set. For example, an
                // empty result struct skips all three ifs and ends here with a MissingResult error
                // that names the operation.
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectCreationTime failed: unknown result");
            }
            /// <summary>
            /// Fetches the creator string of a project. It is paired with
            /// Transaction_SetProjectCreator below, which sends a value for the same project id.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetProjectCreator(long sessionHandle, long instanceHandle, string projectId) {
                this.send_Transaction_GetProjectCreator(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetProjectCreator();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetProjectCreator(long sessionHandle, long instanceHandle, string projectId) {
                // The operation name string must match the server's entry for this call. Reusing
                // another operation's name would route the args to the wrong handler.
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectCreator", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetProjectCreator_args args = new TransactionService.Transaction_GetProjectCreator_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetProjectCreator() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetProjectCreator_result result = new TransactionService.Transaction_GetProjectCreator_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // The decision rests on the __isset flag and not on the string's value, so an
                // empty string from the server is returned as is rather than treated as missing.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectCreator failed: unknown result");
            }
            /// <summary>
            /// Sets a project's creator string. Only a thrown exception signals failure, since
            /// there is no return value.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Transaction_SetProjectCreator(long sessionHandle, long instanceHandle, string projectId, string creator) {
                this.send_Transaction_SetProjectCreator(sessionHandle, instanceHandle, projectId, creator);
                this.recv_Transaction_SetProjectCreator();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_SetProjectCreator(long sessionHandle, long instanceHandle, string projectId, string creator) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetProjectCreator", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_SetProjectCreator_args args = new TransactionService.Transaction_SetProjectCreator_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                // Creator is the only field that differs from the getter's args, and it is written
                // after ProjectId like the other setters' value fields.
                args.Creator = creator;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void recv_Transaction_SetProjectCreator() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_SetProjectCreator_result result = new TransactionService.Transaction_SetProjectCreator_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // As in the other void replies, the handle error takes precedence over the
                // parameter error when both flags are present.
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                return;
            }
            /// <summary>
            /// Returns a project's size as a long, taken from the reply without any scaling or unit
            /// conversion here.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public long Transaction_GetProjectSize(long sessionHandle, long instanceHandle, string projectId) {
                this.send_Transaction_GetProjectSize(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetProjectSize();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetProjectSize(long sessionHandle, long instanceHandle, string projectId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectSize", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetProjectSize_args args = new TransactionService.Transaction_GetProjectSize_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public long recv_Transaction_GetProjectSize() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetProjectSize_result result = new TransactionService.Transaction_GetProjectSize_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // The flag, not a nonzero value, decides the outcome. For example, a reply whose
                // success field holds 0 returns 0 rather than falling through to MissingResult,
                // and one holding 1048576 returns 1048576.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                // The fallback error carries the operation name, which tells apart failures from
                // the many similar calls.
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectSize failed: unknown result");
            }
            /// <summary>
            /// Returns a project's modification index as an int from the reply.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int Transaction_GetProjectModificationIndex(long sessionHandle, long instanceHandle, string projectId) {
                this.send_Transaction_GetProjectModificationIndex(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetProjectModificationIndex();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetProjectModificationIndex(long sessionHandle, long instanceHandle, string projectId) {
                // The request carries the same three identifying values as the other project
                // getters.
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectModificationIndex", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetProjectModificationIndex_args args = new TransactionService.Transaction_GetProjectModificationIndex_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public int recv_Transaction_GetProjectModificationIndex() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetProjectModificationIndex_result result = new TransactionService.Transaction_GetProjectModificationIndex_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // A zero index is returned like any other value, because only __isset.success is
                // tested. Only a reply with none of the three flags set reaches the MissingResult
                // throw.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectModificationIndex failed: unknown result");
            }
            /// <summary>
            /// Stores a setup name template for a project. The template text is sent exactly as
            /// passed, with no checking or expansion on this side.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Transaction_SetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId, string nameTemplate) {
                this.send_Transaction_SetProjectSetupNameTemplate(sessionHandle, instanceHandle, projectId, nameTemplate);
                this.recv_Transaction_SetProjectSetupNameTemplate();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_SetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId, string nameTemplate) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_SetProjectSetupNameTemplate_args args = new TransactionService.Transaction_SetProjectSetupNameTemplate_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                // NameTemplate goes out as a plain string. Whether it is valid is left to the
                // server, which can answer with invalidParameter.
                args.NameTemplate = nameTemplate;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void recv_Transaction_SetProjectSetupNameTemplate() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_SetProjectSetupNameTemplate_result result = new TransactionService.Transaction_SetProjectSetupNameTemplate_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // Failures reported by the server surface here as thrown exceptions. A template
                // the server rejects would arrive as the invalidParameter exception below.
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                return;
            }
            /// <summary>
            /// Reads back the stored setup name template for a project as a string.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId) {
                this.send_Transaction_GetProjectSetupNameTemplate(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetProjectSetupNameTemplate();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetProjectSetupNameTemplate_args args = new TransactionService.Transaction_GetProjectSetupNameTemplate_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetProjectSetupNameTemplate() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetProjectSetupNameTemplate_result result = new TransactionService.Transaction_GetProjectSetupNameTemplate_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // The string is returned exactly as the reply holds it. This client does not cache
                // it, so each call is a fresh round trip.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectSetupNameTemplate failed: unknown result");
            }
            /// <summary>
            /// Asks the server for the next setup name from the project's template. Only the
            /// handles and the project id are sent, and nothing is computed locally, so any name
            /// derivation happens outside this method.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetNextSetupNameFromTemplate(long sessionHandle, long instanceHandle, string projectId) {
                this.send_Transaction_GetNextSetupNameFromTemplate(sessionHandle, instanceHandle, projectId);
                return this.recv_Transaction_GetNextSetupNameFromTemplate();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetNextSetupNameFromTemplate(long sessionHandle, long instanceHandle, string projectId) {
                // No template value is passed here: the request names only the project, so the
                // server works from whatever template it holds for that project.
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNextSetupNameFromTemplate", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetNextSetupNameFromTemplate_args args = new TransactionService.Transaction_GetNextSetupNameFromTemplate_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetNextSetupNameFromTemplate() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetNextSetupNameFromTemplate_result result = new TransactionService.Transaction_GetNextSetupNameFromTemplate_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // The generated name is returned as received. Two calls in a row are two separate
                // requests, and what each returns is decided by the server.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNextSetupNameFromTemplate failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's name. Setup calls add a fourth identifying value, setupId, after
            /// projectId.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetSetupName(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupName(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupName();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetSetupName(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupName", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetSetupName_args args = new TransactionService.Transaction_GetSetupName_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                // SetupId is written after ProjectId. This pair selects the setup within the
                // project named by the handles.
                args.SetupId = setupId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetSetupName() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetSetupName_result result = new TransactionService.Transaction_GetSetupName_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // Returns the name when the success flag is set. Otherwise the reply is checked
                // for the two service errors in the usual order.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupName failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's creation time as the DateTime held in the reply. It mirrors the
            /// project creation time call, with setupId added.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DateTime Transaction_GetSetupCreationTime(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupCreationTime(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupCreationTime();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetSetupCreationTime(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupCreationTime", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetSetupCreationTime_args args = new TransactionService.Transaction_GetSetupCreationTime_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.SetupId = setupId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public DateTime recv_Transaction_GetSetupCreationTime() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetSetupCreationTime_result result = new TransactionService.Transaction_GetSetupCreationTime_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // As with the project creation time, the value is taken as read by result.Read,
                // with no further handling in this method.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupCreationTime failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's rotation matrix in the string form carried by the reply. Nothing
            /// in this method parses or checks that string.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetSetupRotationMatrix(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupRotationMatrix(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupRotationMatrix();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetSetupRotationMatrix(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupRotationMatrix", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetSetupRotationMatrix_args args = new TransactionService.Transaction_GetSetupRotationMatrix_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.SetupId = setupId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetSetupRotationMatrix() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetSetupRotationMatrix_result result = new TransactionService.Transaction_GetSetupRotationMatrix_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                // The string goes back to the caller unparsed. Turning it into numbers, if needed,
                // is up to the caller.
                if (result.__isset.success) {
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupRotationMatrix failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's point as the Vector3D object read from the reply struct.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Vector3D Transaction_GetSetupPoint(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupPoint(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupPoint();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetSetupPoint(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupPoint", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetSetupPoint_args args = new TransactionService.Transaction_GetSetupPoint_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.SetupId = setupId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public Vector3D recv_Transaction_GetSetupPoint() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetSetupPoint_result result = new TransactionService.Transaction_GetSetupPoint_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                if (result.__isset.success) {
                    // The returned Vector3D is the object that result.Read produced for this
                    // reply. Because a fresh result struct is built for each call, no two calls
                    // share it.
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupPoint failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's instrument type as a string, sending the same four identifying
            /// values as the other setup getters.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetSetupInstrumentType(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupInstrumentType(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupInstrumentType();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void send_Transaction_GetSetupInstrumentType(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.oprot_.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupInstrumentType", Thrift.Protocol.TMessageType.Call, this.seqid_));
                TransactionService.Transaction_GetSetupInstrumentType_args args = new TransactionService.Transaction_GetSetupInstrumentType_args();
                args.SessionHandle = sessionHandle;
                args.InstanceHandle = instanceHandle;
                args.ProjectId = projectId;
                args.SetupId = setupId;
                args.Write(this.oprot_);
                this.oprot_.WriteMessageEnd();
                this.oprot_.Transport.Flush();
            }
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string recv_Transaction_GetSetupInstrumentType() {
                Thrift.Protocol.TMessage msg = this.iprot_.ReadMessageBegin();
                if (msg.Type == Thrift.Protocol.TMessageType.Exception) {
                    TApplicationException x = TApplicationException.Read(this.iprot_);
                    this.iprot_.ReadMessageEnd();
                    throw x;
                }
                TransactionService.Transaction_GetSetupInstrumentType_result result = new TransactionService.Transaction_GetSetupInstrumentType_result();
                result.Read(this.iprot_);
                this.iprot_.ReadMessageEnd();
                if (result.__isset.success) {
                    // The type string is passed through exactly as received, and a failure
                    // surfaces in the same check order as the other getters.
                    return result.Success;
                }
                if (result.__isset.invalidHandle) {
                    throw result.InvalidHandle;
                }
                if (result.__isset.invalidParameter) {
                    throw result.InvalidParameter;
                }
                throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupInstrumentType failed: unknown result");
            }
            /// <summary>
            /// Returns a setup's instrument serial number as a string. It uses the same
            /// send-then-receive round trip as the other setup getters, so it throws
            /// TApplicationException or one of the service exceptions in the same way.
            /// </summary>
            [MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public string Transaction_GetSetupInstrumentSerialNr(long sessionHandle, long instanceHandle, string projectId, string setupId) {
                this.send_Transaction_GetSetupInstrumentSerialNr(sessionHandle, instanceHandle, projectId, setupId);
                return this.recv_Transaction_GetSetupInstrumentSerialNr();
            }
        }
    }
}

/*
 * Client-side stubs for a Thrift RPC service's tag, link and bundle calls. Each blocking call
 * writes a request through its send_ method and then reads the reply through its recv_ method. The
 * send half wraps an args struct in a named Call message carrying seqid_, writes it to oprot_ and
 * flushes the transport. The recv half reads the next message from iprot_ and rethrows a server
 * TApplicationException; otherwise it reads a result struct whose __isset flags decide whether to
 * return a value, throw a declared service exception, or, for value calls only, throw
 * MissingResult. oprot_, iprot_ and seqid_ are shared by every method, so each send must be
 * followed by its own recv, and calls on one client must not interleave.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc
{
  public partial class TransactionService {
    public partial class Client : IDisposable, TransactionService.Iface, TransactionService.ISync {
      /// <summary>
      /// Writes the Transaction_GetTag request carrying the session, instance, project and tag
      /// identifiers, then returns without waiting. recv_Transaction_GetTag must be the next read
      /// on iprot_ to consume the reply. NoInlining, which every stub here carries, stops the JIT
      /// from inlining the method, so each stub keeps its own stack frame.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        // The message name is what the server dispatches on, so it must match the service method's
        // name exactly. seqid_ is read here but not changed.
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetTag", TMessageType.Call, seqid_));
        Transaction_GetTag_args args = new Transaction_GetTag_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        // Write emits the struct as the message body, so it must come after WriteMessageBegin and
        // before WriteMessageEnd; fields assigned after this line would not be sent.
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // Flush pushes out whatever the transport has buffered. Without it, a buffered transport
        // could hold the request back while the matching recv blocks waiting for a reply that
        // never comes.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply to the preceding send_Transaction_GetTag and returns the Tag from the
      /// result struct, or throws.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public Tag recv_Transaction_GetTag()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        // A message of type Exception carries a TApplicationException raised by the Thrift layer
        // on the server instead of a result struct, so the result must not be read.
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          // The message is ended before throwing, so the rest of the reply is consumed and the
          // stream sits at the start of the next message for later calls.
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTag_result result = new Transaction_GetTag_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Presence is decided by the __isset flag, not by the value. If a reply set several
        // fields, success wins, then invalidHandle, then invalidParameter.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reached only when the result struct had no recognised field set. The caller then gets
        // MissingResult instead of a default or null Tag.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTag failed: unknown result");
      }

      /// <summary>
      /// Blocking remove: sends the request, then waits for and checks the reply. It returns
      /// normally unless the server reports one of the two declared errors or a
      /// TApplicationException.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_RemoveTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_RemoveTag(sessionHandle, instanceHandle, projectId, tagId);
        recv_Transaction_RemoveTag();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_RemoveTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_RemoveTag", TMessageType.Call, seqid_));
        Transaction_RemoveTag_args args = new Transaction_RemoveTag_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply to send_Transaction_RemoveTag. The result has no success field, so only
      /// error flags are inspected.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_RemoveTag()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_RemoveTag_result result = new Transaction_RemoveTag_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // invalidHandle is tested before invalidParameter, so a reply flagging both throws
        // InvalidHandle.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // With neither flag set the void call counts as successful; there is no MissingResult case
        // for calls that return nothing.
        return;
      }

      /// <summary>
      /// Sets the name of the tag identified by projectId and tagId and waits for the server's
      /// answer before returning.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_SetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId, string name)
      {
        send_Transaction_SetTagName(sessionHandle, instanceHandle, projectId, tagId, name);
        recv_Transaction_SetTagName();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_SetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId, string name)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetTagName", TMessageType.Call, seqid_));
        Transaction_SetTagName_args args = new Transaction_SetTagName_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        // name is the only field that differs from the tag lookup args; it is serialized with the
        // others in args.Write.
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same void reply pattern as RemoveTag: an application exception is rethrown, then the two
      /// declared error flags are checked in order.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_SetTagName()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetTagName_result result = new Transaction_SetTagName_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Returns the tag's name taken from the reply's success field; the send and the recv must
      /// run back to back on this client.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public string Transaction_GetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTagName(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTagName();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetTagName", TMessageType.Call, seqid_));
        Transaction_GetTagName_args args = new Transaction_GetTagName_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply to send_Transaction_GetTagName. The result struct's flags choose between
      /// returning the string and throwing.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public string recv_Transaction_GetTagName()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTagName_result result = new Transaction_GetTagName_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The flag, not the string's content, decides that a name was returned; a reply without
        // the flag and without error flags ends in MissingResult below.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTagName failed: unknown result");
      }

      /// <summary>
      /// Stores a description on the tag and blocks until the reply confirms it or carries an
      /// error.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_SetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId, string description)
      {
        send_Transaction_SetTagDescription(sessionHandle, instanceHandle, projectId, tagId, description);
        recv_Transaction_SetTagDescription();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_SetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId, string description)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetTagDescription", TMessageType.Call, seqid_));
        Transaction_SetTagDescription_args args = new Transaction_SetTagDescription_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        // description travels as its own field next to the identifying ids, the same layout as the
        // name setter.
        args.Description = description;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Void reply: any TApplicationException is rethrown, then invalidHandle, then
      /// invalidParameter; otherwise it returns.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_SetTagDescription()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetTagDescription_result result = new Transaction_SetTagDescription_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Returns the tag's description string; errors are raised from inside
      /// recv_Transaction_GetTagDescription.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public string Transaction_GetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTagDescription(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTagDescription();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetTagDescription", TMessageType.Call, seqid_));
        Transaction_GetTagDescription_args args = new Transaction_GetTagDescription_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string recv_Transaction_GetTagDescription()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTagDescription_result result = new Transaction_GetTagDescription_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Same order as every value call here: success first, then the two declared errors, then
        // MissingResult if none is set.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTagDescription failed: unknown result");
      }

      /// <summary>
      /// Moves the tag to a new position given as a Vector3D and waits for the result; nothing is
      /// returned.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_SetTagPosition(long sessionHandle, long instanceHandle, string projectId, string tagId, Vector3D position)
      {
        send_Transaction_SetTagPosition(sessionHandle, instanceHandle, projectId, tagId, position);
        recv_Transaction_SetTagPosition();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_SetTagPosition(long sessionHandle, long instanceHandle, string projectId, string tagId, Vector3D position)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetTagPosition", TMessageType.Call, seqid_));
        Transaction_SetTagPosition_args args = new Transaction_SetTagPosition_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        // The Vector3D struct is stored in args as passed and written as a nested struct when
        // args.Write runs.
        args.Position = position;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_SetTagPosition()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetTagPosition_result result = new Transaction_SetTagPosition_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Only the two common errors are declared for this setter, so a reply without them returns
        // normally.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Fetches the project's links as a list. No tag or setup id is sent, only the session,
      /// instance and project identifiers.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public List<Link> Transaction_GetLinks(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetLinks(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetLinks();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetLinks(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetLinks", TMessageType.Call, seqid_));
        Transaction_GetLinks_args args = new Transaction_GetLinks_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Reads the reply to send_Transaction_GetLinks; the list comes from the result struct
      /// deserialized by result.Read.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public List<Link> recv_Transaction_GetLinks()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetLinks_result result = new Transaction_GetLinks_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // An empty list still counts as a result when the success flag is set; only a reply with
        // no flags set throws MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLinks failed: unknown result");
      }

      /// <summary>
      /// Looks up the single link running from fromSetupId to toSetupId. Unlike the list call, its
      /// reply can also carry resourceMissingError.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public Link Transaction_GetLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        send_Transaction_GetLink(sessionHandle, instanceHandle, projectId, fromSetupId, toSetupId);
        return recv_Transaction_GetLink();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetLink", TMessageType.Call, seqid_));
        Transaction_GetLink_args args = new Transaction_GetLink_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.FromSetupId = fromSetupId;
        args.ToSetupId = toSetupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Value reply with three declared errors; it must follow send_Transaction_GetLink on the
      /// same client.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public Link recv_Transaction_GetLink()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetLink_result result = new Transaction_GetLink_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // resourceMissingError is checked last. For example, a reply with only this flag set
        // passes the success, invalidHandle and invalidParameter tests and is thrown here.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetLink failed: unknown result");
      }

      /// <summary>
      /// Adds a link between two setups with the given int type, which is sent unchanged. The reply
      /// carries no value, so nothing is returned.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_AddLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, int type)
      {
        send_Transaction_AddLink(sessionHandle, instanceHandle, projectId, fromSetupId, toSetupId, type);
        recv_Transaction_AddLink();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_AddLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, int type)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_AddLink", TMessageType.Call, seqid_));
        Transaction_AddLink_args args = new Transaction_AddLink_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.FromSetupId = fromSetupId;
        args.ToSetupId = toSetupId;
        args.Type = type;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Only invalidHandle and invalidParameter are declared for AddLink; any reply without them
      /// returns normally.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_AddLink()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_AddLink_result result = new Transaction_AddLink_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Deletes the link identified by the project and the two setup ids, and blocks for the
      /// outcome.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_DeleteLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        send_Transaction_DeleteLink(sessionHandle, instanceHandle, projectId, fromSetupId, toSetupId);
        recv_Transaction_DeleteLink();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_DeleteLink(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_DeleteLink", TMessageType.Call, seqid_));
        Transaction_DeleteLink_args args = new Transaction_DeleteLink_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.FromSetupId = fromSetupId;
        args.ToSetupId = toSetupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_DeleteLink()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_DeleteLink_result result = new Transaction_DeleteLink_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Delete adds resourceMissingError to the void pattern; it is tested after the two common
        // errors, so those take precedence.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        return;
      }

      /// <summary>
      /// Returns the number of links in the project as an int read from the reply.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public int Transaction_GetNumberOfLinksInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetNumberOfLinksInProject(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetNumberOfLinksInProject();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_GetNumberOfLinksInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetNumberOfLinksInProject", TMessageType.Call, seqid_));
        Transaction_GetNumberOfLinksInProject_args args = new Transaction_GetNumberOfLinksInProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public int recv_Transaction_GetNumberOfLinksInProject()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetNumberOfLinksInProject_result result = new Transaction_GetNumberOfLinksInProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // A count of 0 is returned as a real result because the isset flag marks it present. With
        // the flag set and value 0 the call returns 0; with no flag set and no error flag it
        // throws MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNumberOfLinksInProject failed: unknown result");
      }

      /// <summary>
      /// Puts the link given by its from and to setup ids into the bundle named by bundleId, and
      /// waits for the reply.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_InsertLinkIntoBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, string bundleId)
      {
        send_Transaction_InsertLinkIntoBundle(sessionHandle, instanceHandle, projectId, fromSetupId, toSetupId, bundleId);
        recv_Transaction_InsertLinkIntoBundle();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_InsertLinkIntoBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId, string bundleId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_InsertLinkIntoBundle", TMessageType.Call, seqid_));
        Transaction_InsertLinkIntoBundle_args args = new Transaction_InsertLinkIntoBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.FromSetupId = fromSetupId;
        args.ToSetupId = toSetupId;
        args.BundleId = bundleId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_InsertLinkIntoBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_InsertLinkIntoBundle_result result = new Transaction_InsertLinkIntoBundle_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Three errors are checked in the DeleteLink order: invalidHandle, invalidParameter, then
        // resourceMissingError.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        return;
      }

      /// <summary>
      /// Takes a link out of its bundle. No bundleId is sent, only the link's two setup ids, so the
      /// server locates the bundle from the link.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Transaction_RemoveLinkFromBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        send_Transaction_RemoveLinkFromBundle(sessionHandle, instanceHandle, projectId, fromSetupId, toSetupId);
        recv_Transaction_RemoveLinkFromBundle();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_RemoveLinkFromBundle(long sessionHandle, long instanceHandle, string projectId, string fromSetupId, string toSetupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_RemoveLinkFromBundle", TMessageType.Call, seqid_));
        Transaction_RemoveLinkFromBundle_args args = new Transaction_RemoveLinkFromBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.FromSetupId = fromSetupId;
        args.ToSetupId = toSetupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void recv_Transaction_RemoveLinkFromBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_RemoveLinkFromBundle_result result = new Transaction_RemoveLinkFromBundle_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Unlike insert, only the two common errors are declared here, so a missing resource is
        // not reported through its own flag.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Creates a bundle with the given name in the project and returns the string the server
      /// places in the success field.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public string Transaction_AddBundle(long sessionHandle, long instanceHandle, string projectId, string name)
      {
        send_Transaction_AddBundle(sessionHandle, instanceHandle, projectId, name);
        return recv_Transaction_AddBundle();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void send_Transaction_AddBundle(long sessionHandle, long instanceHandle, string projectId, string name)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_AddBundle", TMessageType.Call, seqid_));
        Transaction_AddBundle_args args = new Transaction_AddBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public string recv_Transaction_AddBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_AddBundle_result result = new Transaction_AddBundle_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The returned string comes straight from the result struct; without the success flag or
        // an error flag the call throws MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_AddBundle failed: unknown result");
      }

    }
  }
}

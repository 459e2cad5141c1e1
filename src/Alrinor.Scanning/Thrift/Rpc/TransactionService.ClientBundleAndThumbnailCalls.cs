/*
 * Blocking client calls for the bundle and thumbnail operations of TransactionService. Each public
 * call runs its send_ half and then its recv_ half. The send half writes a Call message named
 * after the operation, tagged with the current seqid_, copies the arguments into the operation's
 * args struct, writes it and flushes. The recv half reads the next message from iprot_ and settles
 * it in a fixed order: an Exception message, then the success field, then each declared error in
 * turn, then a MissingResult error for calls that return a value. Because recv only assumes that
 * the next incoming message is its reply, send and recv for one call must run back to back on the
 * same client, with no other call in between.
 */
#pragma warning disable 1591

namespace Thrift.Rpc
{
  using System;
  using System.Collections.Generic;
  using Thrift;
  using Thrift.Collections;
  using Thrift.Protocol;
  using Thrift.Transport;
  
  public partial class TransactionService {
    public partial class Client : IDisposable, Iface, ISync {
      /// <summary>
      /// Removes a bundle. It returns normally only when the reply carries neither declared error.
      /// </summary>
      public void Transaction_RemoveBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        send_Transaction_RemoveBundle(sessionHandle, instanceHandle, projectId, bundleId);
        recv_Transaction_RemoveBundle();
      }

      public void send_Transaction_RemoveBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        // seqid_ is written as it stands and is not advanced here. The recv half checks only the
        // message type, never the sequence id.
        oprot_.WriteMessageBegin(new TMessage("Transaction_RemoveBundle", TMessageType.Call, seqid_));
        Transaction_RemoveBundle_args args = new Transaction_RemoveBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        // The flush pushes the buffered request out. Without it, the server may never see the call
        // while recv blocks waiting for a reply.
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// The result has no success field for this void call, so a reply with no error flag set
      /// counts as success.
      /// </summary>
      public void recv_Transaction_RemoveBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        // The exception body and the message end are both read before throwing. This leaves iprot_
        // at a message boundary, so the next call starts reading in the right place.
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_RemoveBundle_result result = new Transaction_RemoveBundle_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // invalidHandle is tested before invalidParameter, so if a reply sets both, only the
        // handle error reaches the caller.
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        return;
      }

      /// <summary>
      /// Fetches one bundle by project and bundle id. It returns the Bundle from the reply or
      /// throws one of the declared errors.
      /// </summary>
      public Bundle Transaction_GetBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        send_Transaction_GetBundle(sessionHandle, instanceHandle, projectId, bundleId);
        return recv_Transaction_GetBundle();
      }

      public void send_Transaction_GetBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetBundle", TMessageType.Call, seqid_));
        Transaction_GetBundle_args args = new Transaction_GetBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public Bundle recv_Transaction_GetBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetBundle_result result = new Transaction_GetBundle_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // Success is tested first, so a reply that sets success and an error flag together returns
        // the value and ignores the error.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Reached when the reply sets none of success, invalidHandle or invalidParameter.
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetBundle failed: unknown result");
      }

      /// <summary>
      /// Renames a bundle. This is the only bundle call here that sends a fifth argument, the new
      /// name.
      /// </summary>
      public void Transaction_SetBundleName(long sessionHandle, long instanceHandle, string projectId, string bundleId, string name)
      {
        send_Transaction_SetBundleName(sessionHandle, instanceHandle, projectId, bundleId, name);
        recv_Transaction_SetBundleName();
      }

      public void send_Transaction_SetBundleName(long sessionHandle, long instanceHandle, string projectId, string bundleId, string name)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetBundleName", TMessageType.Call, seqid_));
        Transaction_SetBundleName_args args = new Transaction_SetBundleName_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Name = name;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Same settling as the other void calls: no error flag set means the rename reply counts as
      /// success.
      /// </summary>
      public void recv_Transaction_SetBundleName()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetBundleName_result result = new Transaction_SetBundleName_result();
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
      /// Lists the bundles of a project. The list returned is the one read into the result struct.
      /// </summary>
      public List<Bundle> Transaction_GetBundles(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetBundles(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetBundles();
      }

      public void send_Transaction_GetBundles(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetBundles", TMessageType.Call, seqid_));
        Transaction_GetBundles_args args = new Transaction_GetBundles_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// An empty list still has success set, so it is returned as an empty list. Only a reply
      /// without the success flag falls through to the errors.
      /// </summary>
      public List<Bundle> recv_Transaction_GetBundles()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetBundles_result result = new Transaction_GetBundles_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetBundles failed: unknown result");
      }

      /// <summary>
      /// Asks for the number of bundles in a project and returns the count as an int.
      /// </summary>
      public int Transaction_GetNumberOfBundlesInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetNumberOfBundlesInProject(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetNumberOfBundlesInProject();
      }

      public void send_Transaction_GetNumberOfBundlesInProject(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetNumberOfBundlesInProject", TMessageType.Call, seqid_));
        Transaction_GetNumberOfBundlesInProject_args args = new Transaction_GetNumberOfBundlesInProject_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public int recv_Transaction_GetNumberOfBundlesInProject()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetNumberOfBundlesInProject_result result = new Transaction_GetNumberOfBundlesInProject_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        // The flag, not the value, decides success. A count of 0 with success set returns 0, while
        // a reply with no flags set goes on to MissingResult.
        if (result.__isset.success) {
          return result.Success;
        }
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetNumberOfBundlesInProject failed: unknown result");
      }

      /// <summary>
      /// Queries the setups of a bundle. The reply's success value is returned as a long, as read.
      /// </summary>
      public long Transaction_GetSetupsInBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        send_Transaction_GetSetupsInBundle(sessionHandle, instanceHandle, projectId, bundleId);
        return recv_Transaction_GetSetupsInBundle();
      }

      public void send_Transaction_GetSetupsInBundle(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupsInBundle", TMessageType.Call, seqid_));
        Transaction_GetSetupsInBundle_args args = new Transaction_GetSetupsInBundle_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Settled the same way as the other value calls: success, then invalidHandle, then
      /// invalidParameter, then MissingResult.
      /// </summary>
      public long recv_Transaction_GetSetupsInBundle()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupsInBundle_result result = new Transaction_GetSetupsInBundle_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupsInBundle failed: unknown result");
      }

      /// <summary>
      /// Gets the thumbnail of a project. Unlike the bundle calls above, its reply can also carry
      /// resourceMissingError.
      /// </summary>
      public Thumbnail Transaction_GetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId)
      {
        send_Transaction_GetProjectThumbnail(sessionHandle, instanceHandle, projectId);
        return recv_Transaction_GetProjectThumbnail();
      }

      public void send_Transaction_GetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetProjectThumbnail", TMessageType.Call, seqid_));
        Transaction_GetProjectThumbnail_args args = new Transaction_GetProjectThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public Thumbnail recv_Transaction_GetProjectThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetProjectThumbnail_result result = new Transaction_GetProjectThumbnail_result();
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
        // resourceMissingError is tested last, so it is thrown only when neither of the first two
        // error flags is set.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetProjectThumbnail failed: unknown result");
      }

      /// <summary>
      /// Sets the project thumbnail. Only the format is sent, and the reply's Thumbnail is
      /// returned.
      /// </summary>
      public Thumbnail Transaction_SetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId, int format)
      {
        send_Transaction_SetProjectThumbnail(sessionHandle, instanceHandle, projectId, format);
        return recv_Transaction_SetProjectThumbnail();
      }

      public void send_Transaction_SetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId, int format)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetProjectThumbnail", TMessageType.Call, seqid_));
        Transaction_SetProjectThumbnail_args args = new Transaction_SetProjectThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.Format = format;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// This call's reply handling tests only invalidHandle and invalidParameter. Any other
      /// failure surfaces as MissingResult.
      /// </summary>
      public Thumbnail recv_Transaction_SetProjectThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetProjectThumbnail_result result = new Transaction_SetProjectThumbnail_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_SetProjectThumbnail failed: unknown result");
      }

      /// <summary>
      /// Gets the thumbnail of a setup, identified by setupId within the project.
      /// </summary>
      public Thumbnail Transaction_GetSetupThumbnail(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        send_Transaction_GetSetupThumbnail(sessionHandle, instanceHandle, projectId, setupId);
        return recv_Transaction_GetSetupThumbnail();
      }

      public void send_Transaction_GetSetupThumbnail(long sessionHandle, long instanceHandle, string projectId, string setupId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetSetupThumbnail", TMessageType.Call, seqid_));
        Transaction_GetSetupThumbnail_args args = new Transaction_GetSetupThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.SetupId = setupId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks run in the order success, invalidHandle, invalidParameter, resourceMissingError,
      /// then MissingResult.
      /// </summary>
      public Thumbnail recv_Transaction_GetSetupThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetSetupThumbnail_result result = new Transaction_GetSetupThumbnail_result();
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
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetSetupThumbnail failed: unknown result");
      }

      /// <summary>
      /// Sets a tag's thumbnail. It sends the tag id and format and returns the Thumbnail from the
      /// reply.
      /// </summary>
      public Thumbnail Transaction_SetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId, int format)
      {
        send_Transaction_SetTagThumbnail(sessionHandle, instanceHandle, projectId, tagId, format);
        return recv_Transaction_SetTagThumbnail();
      }

      public void send_Transaction_SetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId, int format)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetTagThumbnail", TMessageType.Call, seqid_));
        Transaction_SetTagThumbnail_args args = new Transaction_SetTagThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Format = format;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Like the other set calls here, there is no resourceMissingError branch.
      /// </summary>
      public Thumbnail recv_Transaction_SetTagThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetTagThumbnail_result result = new Transaction_SetTagThumbnail_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_SetTagThumbnail failed: unknown result");
      }

      /// <summary>
      /// Gets the thumbnail of a tag. It has the same three error outcomes as the project and setup
      /// thumbnail reads.
      /// </summary>
      public Thumbnail Transaction_GetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_GetTagThumbnail(sessionHandle, instanceHandle, projectId, tagId);
        return recv_Transaction_GetTagThumbnail();
      }

      public void send_Transaction_GetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetTagThumbnail", TMessageType.Call, seqid_));
        Transaction_GetTagThumbnail_args args = new Transaction_GetTagThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      public Thumbnail recv_Transaction_GetTagThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetTagThumbnail_result result = new Transaction_GetTagThumbnail_result();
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
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetTagThumbnail failed: unknown result");
      }

      /// <summary>
      /// Removes a tag's thumbnail. This is the only void call in this group that can throw
      /// resourceMissingError.
      /// </summary>
      public void Transaction_RemoveTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        send_Transaction_RemoveTagThumbnail(sessionHandle, instanceHandle, projectId, tagId);
        recv_Transaction_RemoveTagThumbnail();
      }

      public void send_Transaction_RemoveTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_RemoveTagThumbnail", TMessageType.Call, seqid_));
        Transaction_RemoveTagThumbnail_args args = new Transaction_RemoveTagThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.TagId = tagId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// With no success field, a reply that sets none of the three error flags counts as a
      /// completed removal.
      /// </summary>
      public void recv_Transaction_RemoveTagThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_RemoveTagThumbnail_result result = new Transaction_RemoveTagThumbnail_result();
        result.Read(iprot_);
        iprot_.ReadMessageEnd();
        if (result.__isset.invalidHandle) {
          throw result.InvalidHandle;
        }
        if (result.__isset.invalidParameter) {
          throw result.InvalidParameter;
        }
        // Tested after the handle and parameter errors, so it is thrown only when those two are
        // unset.
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        return;
      }

      /// <summary>
      /// Gets the thumbnail of a bundle by project and bundle id.
      /// </summary>
      public Thumbnail Transaction_GetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        send_Transaction_GetBundleThumbnail(sessionHandle, instanceHandle, projectId, bundleId);
        return recv_Transaction_GetBundleThumbnail();
      }

      public void send_Transaction_GetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_GetBundleThumbnail", TMessageType.Call, seqid_));
        Transaction_GetBundleThumbnail_args args = new Transaction_GetBundleThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Settled in the order success, invalidHandle, invalidParameter, resourceMissingError, then
      /// MissingResult.
      /// </summary>
      public Thumbnail recv_Transaction_GetBundleThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_GetBundleThumbnail_result result = new Transaction_GetBundleThumbnail_result();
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
        if (result.__isset.resourceMissingError) {
          throw result.ResourceMissingError;
        }
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_GetBundleThumbnail failed: unknown result");
      }

      /// <summary>
      /// Sets a bundle's thumbnail from the given format and returns the resulting Thumbnail.
      /// </summary>
      public Thumbnail Transaction_SetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId, int format)
      {
        send_Transaction_SetBundleThumbnail(sessionHandle, instanceHandle, projectId, bundleId, format);
        return recv_Transaction_SetBundleThumbnail();
      }

      public void send_Transaction_SetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId, int format)
      {
        oprot_.WriteMessageBegin(new TMessage("Transaction_SetBundleThumbnail", TMessageType.Call, seqid_));
        Transaction_SetBundleThumbnail_args args = new Transaction_SetBundleThumbnail_args();
        args.SessionHandle = sessionHandle;
        args.InstanceHandle = instanceHandle;
        args.ProjectId = projectId;
        args.BundleId = bundleId;
        args.Format = format;
        args.Write(oprot_);
        oprot_.WriteMessageEnd();
        oprot_.Transport.Flush();
      }

      /// <summary>
      /// Checks only success and the two common errors. A reply without any of them throws
      /// MissingResult.
      /// </summary>
      public Thumbnail recv_Transaction_SetBundleThumbnail()
      {
        TMessage msg = iprot_.ReadMessageBegin();
        if (msg.Type == TMessageType.Exception) {
          TApplicationException x = TApplicationException.Read(iprot_);
          iprot_.ReadMessageEnd();
          throw x;
        }
        Transaction_SetBundleThumbnail_result result = new Transaction_SetBundleThumbnail_result();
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
        throw new TApplicationException(TApplicationException.ExceptionType.MissingResult, "Transaction_SetBundleThumbnail failed: unknown result");
      }
    }
    public partial class Processor : TProcessor {
      /// <summary>
      /// Holds the synchronous TransactionService implementation that the processor uses.
      /// </summary>
      private TransactionService.ISync iface_;
    }
  }
}

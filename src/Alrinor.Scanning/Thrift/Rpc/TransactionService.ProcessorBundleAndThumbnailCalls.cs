/*
 * Serves bundle and thumbnail requests for a Thrift transaction service on the server side, and
 * defines the argument struct for the commit call. Every *_Process method follows one path: it
 * decodes the request's args struct from iprot, closes the incoming message, calls the matching
 * method on iface_ with the decoded fields, and writes a Reply holding either the return value or
 * a declared exception. Any other exception becomes an InternalError TApplicationException sent as
 * an Exception message. Transport failures are rethrown, and otherwise every response ends with
 * WriteMessageEnd and a flush. The request's seqid is echoed so the caller can pair each reply
 * with its request.
 */
#pragma warning disable
// ReSharper disable InconsistentNaming
// ReSharper disable InconsistentNaming
// ReSharper disable PartialTypeWithSinglePart
// ReSharper disable RedundantNameQualifier

namespace Thrift.Rpc 
{
  public partial class TransactionService {
    public partial class Processor : Thrift.TProcessor {
      /// <summary>
      /// Forwards a remove-link request naming a project and a from/to setup pair. No value is
      /// assigned to the result on success, so a successful reply carries a result with no field
      /// set. A failure reaches the client only as InvalidHandle or InvalidParameter. NoInlining
      /// keeps this method as its own frame, so it shows up by name in the stack traces printed
      /// below.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_RemoveLinkFromBundle_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        // A new args object is created for each request, so no decoded value carries over from an
        // earlier call.
        Transaction_RemoveLinkFromBundle_args args = new Transaction_RemoveLinkFromBundle_args();
        // Argument decoding sits outside both try blocks, so a read failure propagates to the
        // caller and no reply of any kind is written for this seqid.
        args.Read(iprot);
        // ReadMessageEnd completes the incoming message before any output is produced; iprot is
        // not read again in this call.
        iprot.ReadMessageEnd();
        // The result is built before the service call so the catch blocks below can store a
        // declared exception in it.
        Transaction_RemoveLinkFromBundle_result result = new Transaction_RemoveLinkFromBundle_result();
        try {
          // The inner try turns only the declared service exceptions into a normal Reply. The
          // outer try catches everything else, including failures thrown while writing the result.
          try {
            iface_.Transaction_RemoveLinkFromBundle(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.FromSetupId, args.ToSetupId);
          } catch (InvalidHandleException invalidHandle) {
            // A declared exception is stored rather than rethrown, so the client receives it as a
            // typed error inside a Reply message, not as an Exception message.
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          // The message name must equal the requested method name and the seqid must match the
          // request, or the client cannot correlate the reply.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveLinkFromBundle", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          // These are two separate writes to standard error, so with concurrent requests the lines
          // from different calls can interleave.
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          // The same method name and seqid are reused with TMessageType.Exception, so the client
          // reads a TApplicationException instead of a result struct.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveLinkFromBundle", Thrift.Protocol.TMessageType.Exception, seqid));
          // Only the InternalError type and the fixed message are written; ex itself never reaches
          // oprot.
          x.Write(oprot);
        }
        // Runs after both the Reply branch and the Exception branch and closes whichever message
        // was begun.
        oprot.WriteMessageEnd();
        // Flush pushes the response onto the transport; with a buffered transport the client would
        // otherwise keep waiting for the reply.
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Creates a named bundle in a project and returns the service's value through
      /// result.Success. Apart from that, the flow matches the link-removal handler above.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_AddBundle_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_AddBundle_args args = new Transaction_AddBundle_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_AddBundle_result result = new Transaction_AddBundle_result();
        try {
          try {
            // If the service throws a declared exception, this assignment never runs, so Success
            // stays unset and only the exception field is filled.
            result.Success = iface_.Transaction_AddBundle(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.Name);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          // Reached on success or after a declared exception was stored; either way the response
          // type is Reply.
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_AddBundle", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_AddBundle", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Deletes a bundle identified by ProjectId and BundleId. As with link removal there is no
      /// return value, so a successful reply contains an empty result.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_RemoveBundle_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_RemoveBundle_args args = new Transaction_RemoveBundle_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_RemoveBundle_result result = new Transaction_RemoveBundle_result();
        try {
          try {
            // Every service call in this file passes the session and instance handles first, then
            // the project id, then the item-specific ids.
            iface_.Transaction_RemoveBundle(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveBundle", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveBundle", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Fetches one bundle by id and places it in result.Success.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetBundle_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetBundle_args args = new Transaction_GetBundle_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetBundle_result result = new Transaction_GetBundle_result();
        try {
          try {
            // On InvalidHandle or InvalidParameter the message type is still Reply, not Exception;
            // the client tells success from failure by which result field is set.
            result.Success = iface_.Transaction_GetBundle(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundle", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundle", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Renames a bundle. The bundle id and the new name arrive in one args struct, so both are
      /// decoded before the service sees either.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_SetBundleName_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_SetBundleName_args args = new Transaction_SetBundleName_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_SetBundleName_result result = new Transaction_SetBundleName_result();
        try {
          try {
            // Nothing is assigned on success, so the reply for a successful rename carries no
            // result value.
            iface_.Transaction_SetBundleName(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId, args.Name);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetBundleName", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetBundleName", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Returns a project's bundles as the Success value; the whole value is serialized into a
      /// single reply message.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetBundles_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetBundles_args args = new Transaction_GetBundles_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetBundles_result result = new Transaction_GetBundles_result();
        try {
          try {
            result.Success = iface_.Transaction_GetBundles(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundles", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundles", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Counts the bundles in a project, using only the two handles and the project id from the
      /// request.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetNumberOfBundlesInProject_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetNumberOfBundlesInProject_args args = new Transaction_GetNumberOfBundlesInProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetNumberOfBundlesInProject_result result = new Transaction_GetNumberOfBundlesInProject_result();
        try {
          try {
            // The returned count becomes Success; if a declared exception is thrown, Success stays
            // unset.
            result.Success = iface_.Transaction_GetNumberOfBundlesInProject(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNumberOfBundlesInProject", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetNumberOfBundlesInProject", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Lists the setups in one bundle, so a BundleId is needed in addition to the project id.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetSetupsInBundle_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetSetupsInBundle_args args = new Transaction_GetSetupsInBundle_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetSetupsInBundle_result result = new Transaction_GetSetupsInBundle_result();
        try {
          try {
            // The service's return value is stored as Success and written in the same Reply as any
            // exception field.
            result.Success = iface_.Transaction_GetSetupsInBundle(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupsInBundle", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupsInBundle", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Reads a project's thumbnail. Unlike the bundle calls, it also maps ResourceMissingError
      /// into a typed result field.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetProjectThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetProjectThumbnail_args args = new Transaction_GetProjectThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetProjectThumbnail_result result = new Transaction_GetProjectThumbnail_result();
        try {
          try {
            // Only the handles and project id are passed; no format is given when reading a
            // thumbnail.
            result.Success = iface_.Transaction_GetProjectThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (ResourceMissingError resourceMissingError) {
            result.ResourceMissingError = resourceMissingError;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetProjectThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Stores a project thumbnail in the given Format and returns the service's value as Success.
      /// Only InvalidHandle and InvalidParameter are mapped here; any other exception takes the
      /// InternalError path.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_SetProjectThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_SetProjectThumbnail_args args = new Transaction_SetProjectThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_SetProjectThumbnail_result result = new Transaction_SetProjectThumbnail_result();
        try {
          try {
            // Format travels alongside the project id; the service's return value is sent back as
            // Success.
            result.Success = iface_.Transaction_SetProjectThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.Format);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetProjectThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetProjectThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Fetches a setup's thumbnail by SetupId, mapping the same three exception types as the
      /// project thumbnail getter.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetSetupThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetSetupThumbnail_args args = new Transaction_GetSetupThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetSetupThumbnail_result result = new Transaction_GetSetupThumbnail_result();
        try {
          try {
            // On success the thumbnail value becomes Success; on ResourceMissingError the reply
            // carries that field instead.
            result.Success = iface_.Transaction_GetSetupThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (ResourceMissingError resourceMissingError) {
            result.ResourceMissingError = resourceMissingError;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetSetupThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Sets the thumbnail of the tag named by TagId in the given Format, mapping only
      /// InvalidHandle and InvalidParameter.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_SetTagThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_SetTagThumbnail_args args = new Transaction_SetTagThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_SetTagThumbnail_result result = new Transaction_SetTagThumbnail_result();
        try {
          try {
            // The value the service returns is passed straight through as Success.
            result.Success = iface_.Transaction_SetTagThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.TagId, args.Format);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetTagThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetTagThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Reads a tag's thumbnail; ResourceMissingError is mapped into the result here as well.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetTagThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetTagThumbnail_args args = new Transaction_GetTagThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetTagThumbnail_result result = new Transaction_GetTagThumbnail_result();
        try {
          try {
            result.Success = iface_.Transaction_GetTagThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.TagId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (ResourceMissingError resourceMissingError) {
            result.ResourceMissingError = resourceMissingError;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetTagThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetTagThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Removes a tag's thumbnail. It returns nothing but still maps ResourceMissingError, so a
      /// successful reply has no field set and a failed one carries one of three exception fields.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_RemoveTagThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_RemoveTagThumbnail_args args = new Transaction_RemoveTagThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_RemoveTagThumbnail_result result = new Transaction_RemoveTagThumbnail_result();
        try {
          try {
            // Catches one more exception type than the tag thumbnail setter does.
            iface_.Transaction_RemoveTagThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.TagId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (ResourceMissingError resourceMissingError) {
            result.ResourceMissingError = resourceMissingError;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveTagThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_RemoveTagThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Fetches the thumbnail of one bundle by BundleId, with ResourceMissingError mapped like the
      /// other thumbnail getters.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_GetBundleThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_GetBundleThumbnail_args args = new Transaction_GetBundleThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_GetBundleThumbnail_result result = new Transaction_GetBundleThumbnail_result();
        try {
          try {
            // Success stays unset if any of the three declared exceptions is caught below.
            result.Success = iface_.Transaction_GetBundleThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          } catch (ResourceMissingError resourceMissingError) {
            result.ResourceMissingError = resourceMissingError;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundleThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_GetBundleThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// Sets a bundle's thumbnail in the given Format; like the other setters it maps only
      /// InvalidHandle and InvalidParameter.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Transaction_SetBundleThumbnail_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot) 
      {
        Transaction_SetBundleThumbnail_args args = new Transaction_SetBundleThumbnail_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
        Transaction_SetBundleThumbnail_result result = new Transaction_SetBundleThumbnail_result();
        try {
          try {
            // BundleId and Format are both passed along with the project; the return value goes
            // back as Success.
            result.Success = iface_.Transaction_SetBundleThumbnail(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.BundleId, args.Format);
          } catch (InvalidHandleException invalidHandle) {
            result.InvalidHandle = invalidHandle;
          } catch (InvalidParameterException invalidParameter) {
            result.InvalidParameter = invalidParameter;
          }
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetBundleThumbnail", Thrift.Protocol.TMessageType.Reply, seqid));
          result.Write(oprot);
        } catch (Thrift.Transport.TTransportException) {
          throw;
        } catch (System.Exception ex) {
          System.Console.Error.WriteLine("Error occurred in processor:");
          System.Console.Error.WriteLine(ex.ToString());
          Thrift.TApplicationException x = new Thrift.TApplicationException(Thrift.TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new Thrift.Protocol.TMessage("Transaction_SetBundleThumbnail", Thrift.Protocol.TMessageType.Exception, seqid));
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

      /// <summary>
      /// ProcessFunction matches the signature of every *_Process method above, so any of them can
      /// be stored and invoked through this one delegate type.
      /// </summary>
      protected delegate void ProcessFunction(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot);
    }

    #region Transaction_Commit Service Call

    [System.Serializable]
    public partial class Transaction_Commit_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase {
      /// <summary>
      /// Backing field for the session handle; it holds 0 until Read or the setter assigns it.
      /// </summary>
      private long _sessionHandle;
      private long _instanceHandle;

      /// <summary>
      /// Setting through this property also marks __isset.sessionHandle, which is how an explicitly
      /// set 0 differs from an unset field.
      /// </summary>
      public long SessionHandle {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
          return _sessionHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set {
          // The flag and the value are both updated on every assignment, including the assignments
          // made by Read.
          __isset.sessionHandle = true;
          this._sessionHandle = value;
        }
      }

      public long InstanceHandle {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        get {
          return _instanceHandle;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        set {
          __isset.instanceHandle = true;
          this._instanceHandle = value;
        }
      }

      /// <summary>
      /// __isset records which fields were assigned; it is a public field, so callers can inspect
      /// or clear flags directly.
      /// </summary>
      public Isset __isset;

      /// <summary>
      /// The empty constructor leaves both handles at 0 and both flags false; Read fills them from
      /// the wire.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public Transaction_Commit_args() {
      }

      /// <summary>
      /// Decodes the struct field by field until the Stop marker, skipping unknown fields and
      /// fields whose type does not match.
      /// </summary>
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public void Read (Thrift.Protocol.TProtocol iprot)
      {
        // The recursion depth counter bounds nested struct reads; the finally block below undoes
        // this increment even if a read throws.
        iprot.IncrementRecursionDepth();
        try
        {
          Thrift.Protocol.TField field;
          iprot.ReadStructBegin();
          // The loop ends only on a Stop field. Each pass reads one field header, then either the
          // value or a skip, then the field end.
          while (true)
          {
            field = iprot.ReadFieldBegin();
            // Stop is the struct terminator and carries no usable id, so it is checked before the
            // switch.
            if (field.Type == Thrift.Protocol.TType.Stop) { 
              break;
            }
            // Fields are matched by numeric id, not by name: id 1 is the session handle and id 2
            // the instance handle.
            switch (field.ID)
            {
              case 1:
                // A type check guards each read. For example, if id 1 arrives as a string it is
                // skipped, leaving SessionHandle at 0 and its flag false.
                if (field.Type == Thrift.Protocol.TType.I64) {
                  // Assigning through the property rather than the backing field also sets the
                  // isset flag.
                  SessionHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              case 2:
                if (field.Type == Thrift.Protocol.TType.I64) {
                  InstanceHandle = iprot.ReadI64();
                } else { 
                  Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                }
                break;
              // Any id other than 1 or 2 is skipped whole, so a struct carrying extra fields can
              // still be read.
              default: 
                Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
                break;
            }
            // ReadFieldEnd runs after both a read and a skip, keeping the protocol aligned for the
            // next field header.
            iprot.ReadFieldEnd();
          }
          // ReadStructEnd pairs with the earlier ReadStructBegin once the Stop marker has been
          // reached.
          iprot.ReadStructEnd();
        }
        finally
        {
          // This runs even when a read throws, so the depth counter stays balanced across calls on
          // the same protocol.
          iprot.DecrementRecursionDepth();
        }
      }
    }
    #endregion

  }
}

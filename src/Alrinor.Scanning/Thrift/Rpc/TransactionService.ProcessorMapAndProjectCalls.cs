/*
 * Serves one side of a Thrift RPC service by routing each incoming call to a handler that runs the
 * call against the ISync implementation given to the Processor constructor. The constructor fills
 * a table that maps wire method names to handler methods, and Process reads each message header
 * and looks the name up in that table. Unknown names get an UnknownMethod exception reply. Each
 * handler reads its argument struct, finishes the input message, calls the matching iface_ method,
 * stores a declared exception in its own result field, and writes a Reply. Any other failure
 * becomes an InternalError exception message, and transport exceptions are rethrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using Thrift;
using Thrift.Collections;
using Thrift.Protocol;
using Thrift.Transport;

namespace Thrift.Rpc {
	public partial class TransactionService {
		public partial class Processor : TProcessor
		{
			/// <summary>
			/// Maps the method name sent on the wire to the handler that decodes and answers it.
			/// Lookups use the default string comparer, so they are exact and case-sensitive. The
			/// field is protected, so a subclass can add or replace entries after this constructor
			/// has run.
			/// </summary>
			protected Dictionary<string, ProcessFunction> processMap_ = new Dictionary<string, ProcessFunction>();

			[MethodImpl(MethodImplOptions.NoInlining)]
			public Processor(ISync iface)
			{
				// Every handler calls through iface_, so it is assigned before any message can be
				// dispatched.
				iface_ = iface;
				// Each key is the same string its handler writes into the TMessage of its reply,
				// so the client sees its own method name echoed back. The indexer assignment lets
				// a repeated key replace the earlier handler instead of throwing.
				processMap_["Transaction_Commit"] = Transaction_Commit_Process;
				processMap_["Transaction_Rollback"] = Transaction_Rollback_Process;
				processMap_["Transaction_Release"] = Transaction_Release_Process;
				processMap_["Transaction_CreateNewProject"] = Transaction_CreateNewProject_Process;
				processMap_["Transaction_DeleteProject"] = Transaction_DeleteProject_Process;
				processMap_["Transaction_DeleteSetup"] = Transaction_DeleteSetup_Process;
				processMap_["Transaction_GetSetupsInProject"] = Transaction_GetSetupsInProject_Process;
				processMap_["Transaction_GetNumberOfSetupsInProject"] = Transaction_GetNumberOfSetupsInProject_Process;
				processMap_["Transaction_GetAllResultsInSetup"] = Transaction_GetAllResultsInSetup_Process;
				processMap_["Transaction_GetScanResultsInSetup"] = Transaction_GetScanResultsInSetup_Process;
				processMap_["Transaction_GetImageResultsInSetup"] = Transaction_GetImageResultsInSetup_Process;
				processMap_["Transaction_GetTargetResultsInSetup"] = Transaction_GetTargetResultsInSetup_Process;
				processMap_["Transaction_GetProjectName"] = Transaction_GetProjectName_Process;
				processMap_["Transaction_GetProjectDescription"] = Transaction_GetProjectDescription_Process;
				processMap_["Transaction_SetProjectDescription"] = Transaction_SetProjectDescription_Process;
				processMap_["Transaction_GetProjectCreationTime"] = Transaction_GetProjectCreationTime_Process;
				processMap_["Transaction_GetProjectCreator"] = Transaction_GetProjectCreator_Process;
				processMap_["Transaction_SetProjectCreator"] = Transaction_SetProjectCreator_Process;
				processMap_["Transaction_GetProjectSize"] = Transaction_GetProjectSize_Process;
				processMap_["Transaction_GetProjectModificationIndex"] = Transaction_GetProjectModificationIndex_Process;
				processMap_["Transaction_SetProjectSetupNameTemplate"] = Transaction_SetProjectSetupNameTemplate_Process;
				processMap_["Transaction_GetProjectSetupNameTemplate"] = Transaction_GetProjectSetupNameTemplate_Process;
				processMap_["Transaction_GetNextSetupNameFromTemplate"] = Transaction_GetNextSetupNameFromTemplate_Process;
				processMap_["Transaction_GetSetupName"] = Transaction_GetSetupName_Process;
				processMap_["Transaction_GetSetupCreationTime"] = Transaction_GetSetupCreationTime_Process;
				processMap_["Transaction_GetSetupRotationMatrix"] = Transaction_GetSetupRotationMatrix_Process;
				processMap_["Transaction_GetSetupPoint"] = Transaction_GetSetupPoint_Process;
				processMap_["Transaction_GetSetupInstrumentType"] = Transaction_GetSetupInstrumentType_Process;
				processMap_["Transaction_GetSetupInstrumentSerialNr"] = Transaction_GetSetupInstrumentSerialNr_Process;
				processMap_["Transaction_GetSetupInstrumentFirmware"] = Transaction_GetSetupInstrumentFirmware_Process;
				processMap_["Transaction_GetSetupMethod"] = Transaction_GetSetupMethod_Process;
				processMap_["Transaction_GetSetupHeightOverPoint"] = Transaction_GetSetupHeightOverPoint_Process;
				processMap_["Transaction_GetSetupSize"] = Transaction_GetSetupSize_Process;
				processMap_["Transaction_GetSetupModificationIndex"] = Transaction_GetSetupModificationIndex_Process;
				processMap_["Transaction_GetSetupPose"] = Transaction_GetSetupPose_Process;
				processMap_["Transaction_SetSetupPose"] = Transaction_SetSetupPose_Process;
				processMap_["Transaction_RemoveSetupPose"] = Transaction_RemoveSetupPose_Process;
				processMap_["Transaction_GetSetupIsInTraverse"] = Transaction_GetSetupIsInTraverse_Process;
				processMap_["Transaction_GetResultName"] = Transaction_GetResultName_Process;
				processMap_["Transaction_GetResultType"] = Transaction_GetResultType_Process;
				processMap_["Transaction_GetResultBegin"] = Transaction_GetResultBegin_Process;
				processMap_["Transaction_GetResultEnd"] = Transaction_GetResultEnd_Process;
				processMap_["Transaction_GetResultSize"] = Transaction_GetResultSize_Process;
				processMap_["Transaction_GetScanResolution"] = Transaction_GetScanResolution_Process;
				processMap_["Transaction_GetScanQualitySetting"] = Transaction_GetScanQualitySetting_Process;
				processMap_["Transaction_GetScanCompensatorEnabled"] = Transaction_GetScanCompensatorEnabled_Process;
				processMap_["Transaction_GetScanCenterAz"] = Transaction_GetScanCenterAz_Process;
				processMap_["Transaction_GetScanCenterEl"] = Transaction_GetScanCenterEl_Process;
				processMap_["Transaction_GetScanDeltaAz"] = Transaction_GetScanDeltaAz_Process;
				processMap_["Transaction_GetScanDeltaEl"] = Transaction_GetScanDeltaEl_Process;
				processMap_["Transaction_GetScanNumAz"] = Transaction_GetScanNumAz_Process;
				processMap_["Transaction_GetScanNumScannedLines"] = Transaction_GetScanNumScannedLines_Process;
				processMap_["Transaction_GetScanNumEl"] = Transaction_GetScanNumEl_Process;
				processMap_["Transaction_GetScanMode"] = Transaction_GetScanMode_Process;
				processMap_["Transaction_GetScanSensitivitySetting"] = Transaction_GetScanSensitivitySetting_Process;
				processMap_["Transaction_GetScanIsDoubleScan"] = Transaction_GetScanIsDoubleScan_Process;
				processMap_["Transaction_GetLwpoSliceIds"] = Transaction_GetLwpoSliceIds_Process;
				processMap_["Transaction_GetLwpoSliceStream"] = Transaction_GetLwpoSliceStream_Process;
				processMap_["Transaction_GetLwpoSliceType"] = Transaction_GetLwpoSliceType_Process;
				processMap_["Transaction_GetLwpoCrc32"] = Transaction_GetLwpoCrc32_Process;
				processMap_["Transaction_GetImageNoOfFiles"] = Transaction_GetImageNoOfFiles_Process;
				processMap_["Transaction_GetImageCreationDate"] = Transaction_GetImageCreationDate_Process;
				processMap_["Transaction_GetImageCompensatorActive"] = Transaction_GetImageCompensatorActive_Process;
				processMap_["Transaction_GetImageCenterAzimuth"] = Transaction_GetImageCenterAzimuth_Process;
				processMap_["Transaction_GetImageCenterElevation"] = Transaction_GetImageCenterElevation_Process;
				processMap_["Transaction_GetImageDeltaAzimuth"] = Transaction_GetImageDeltaAzimuth_Process;
				processMap_["Transaction_GetImageDeltaElevation"] = Transaction_GetImageDeltaElevation_Process;
				processMap_["Transaction_GetImageResultName"] = Transaction_GetImageResultName_Process;
				processMap_["Transaction_GetImageWidth"] = Transaction_GetImageWidth_Process;
				processMap_["Transaction_GetImageHeight"] = Transaction_GetImageHeight_Process;
				processMap_["Transaction_GetImageAutoExposure"] = Transaction_GetImageAutoExposure_Process;
				processMap_["Transaction_GetImageExposureTimeMilliseconds"] = Transaction_GetImageExposureTimeMilliseconds_Process;
				processMap_["Transaction_GetImageHdr"] = Transaction_GetImageHdr_Process;
				processMap_["Transaction_GetImageWhiteBalance"] = Transaction_GetImageWhiteBalance_Process;
				processMap_["Transaction_GetImageExtCamera"] = Transaction_GetImageExtCamera_Process;
				processMap_["Transaction_AddProjectTag"] = Transaction_AddProjectTag_Process;
				processMap_["Transaction_AddSetupTag"] = Transaction_AddSetupTag_Process;
				processMap_["Transaction_SetTagBlob"] = Transaction_SetTagBlob_Process;
				processMap_["Transaction_GetTagBlobStream"] = Transaction_GetTagBlobStream_Process;
				processMap_["Transaction_GetTagMimeType"] = Transaction_GetTagMimeType_Process;
				processMap_["Transaction_GetProjectTags"] = Transaction_GetProjectTags_Process;
				processMap_["Transaction_GetSetupTags"] = Transaction_GetSetupTags_Process;
				processMap_["Transaction_GetNumberOfTagsInProject"] = Transaction_GetNumberOfTagsInProject_Process;
				processMap_["Transaction_GetNumberOfTagsInSetup"] = Transaction_GetNumberOfTagsInSetup_Process;
				processMap_["Transaction_GetTag"] = Transaction_GetTag_Process;
				processMap_["Transaction_RemoveTag"] = Transaction_RemoveTag_Process;
				processMap_["Transaction_SetTagName"] = Transaction_SetTagName_Process;
				processMap_["Transaction_GetTagName"] = Transaction_GetTagName_Process;
				processMap_["Transaction_SetTagDescription"] = Transaction_SetTagDescription_Process;
				processMap_["Transaction_GetTagDescription"] = Transaction_GetTagDescription_Process;
				processMap_["Transaction_SetTagPosition"] = Transaction_SetTagPosition_Process;
				processMap_["Transaction_GetLinks"] = Transaction_GetLinks_Process;
				processMap_["Transaction_GetLink"] = Transaction_GetLink_Process;
				processMap_["Transaction_AddLink"] = Transaction_AddLink_Process;
				processMap_["Transaction_DeleteLink"] = Transaction_DeleteLink_Process;
				processMap_["Transaction_GetNumberOfLinksInProject"] = Transaction_GetNumberOfLinksInProject_Process;
				processMap_["Transaction_InsertLinkIntoBundle"] = Transaction_InsertLinkIntoBundle_Process;
				processMap_["Transaction_RemoveLinkFromBundle"] = Transaction_RemoveLinkFromBundle_Process;
				processMap_["Transaction_AddBundle"] = Transaction_AddBundle_Process;
				processMap_["Transaction_RemoveBundle"] = Transaction_RemoveBundle_Process;
				processMap_["Transaction_GetBundle"] = Transaction_GetBundle_Process;
				processMap_["Transaction_SetBundleName"] = Transaction_SetBundleName_Process;
				processMap_["Transaction_GetBundles"] = Transaction_GetBundles_Process;
				processMap_["Transaction_GetNumberOfBundlesInProject"] = Transaction_GetNumberOfBundlesInProject_Process;
				processMap_["Transaction_GetSetupsInBundle"] = Transaction_GetSetupsInBundle_Process;
				processMap_["Transaction_GetProjectThumbnail"] = Transaction_GetProjectThumbnail_Process;
				processMap_["Transaction_SetProjectThumbnail"] = Transaction_SetProjectThumbnail_Process;
				processMap_["Transaction_GetSetupThumbnail"] = Transaction_GetSetupThumbnail_Process;
				processMap_["Transaction_SetTagThumbnail"] = Transaction_SetTagThumbnail_Process;
				processMap_["Transaction_GetTagThumbnail"] = Transaction_GetTagThumbnail_Process;
				processMap_["Transaction_RemoveTagThumbnail"] = Transaction_RemoveTagThumbnail_Process;
				processMap_["Transaction_GetBundleThumbnail"] = Transaction_GetBundleThumbnail_Process;
				processMap_["Transaction_SetBundleThumbnail"] = Transaction_SetBundleThumbnail_Process;
			}

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public bool Process(TProtocol iprot, TProtocol oprot)
		  {
        try {
          // Reads the message header: method name, message type and sequence id. Only the name and
          // sequence id are used below, and the message type is never checked.
          TMessage msg = iprot.ReadMessageBegin();
          ProcessFunction fn;
          // On a miss, TryGetValue leaves fn as null, which the next check handles.
          processMap_.TryGetValue(msg.Name, out fn);
          if( fn == null) {
            // The unread argument struct must still be consumed, so the input is positioned at the
            // message end before ReadMessageEnd. The next message on the same connection can then
            // be parsed.
            TProtocolUtil.Skip( iprot, TType.Struct);
            iprot.ReadMessageEnd();
            // For a call named "Foo", the client receives the text "Invalid method name: 'Foo'".
            TApplicationException x = new TApplicationException( TApplicationException.ExceptionType.UnknownMethod,"Invalid method name: '"+msg.Name+"'");
            // Sends back the caller's name and sequence id with type Exception, so the client can
            // match this error to its request.
            oprot.WriteMessageBegin( new TMessage( msg.Name, TMessageType.Exception, msg.SeqID));
            x.Write(oprot);
            oprot.WriteMessageEnd();
            oprot.Transport.Flush();
            // An unknown method is answered normally and processing reports success, so one bad
            // call does not end the connection.
            return true;
          }
          // The handler reads the rest of the message itself, writes the whole reply and flushes
          // it.
          fn( msg.SeqID, iprot, oprot);
        }
        catch( IOException)       {
          // An IOException anywhere in reading, dispatching or writing is swallowed here and
          // reported to the caller as false, meaning this connection could not be served. Other
          // exception types are not caught and leave Process.
          return false;
        }
        return true;
      }

			//////////////////////////
			/// dispatchers

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_Commit_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Each handler below follows this same sequence: read args, end the input message,
			  // invoke iface_, fill the result, write the reply, end the output message and flush.
			  var args = new Transaction_Commit_args();
        // Decodes the argument fields from the input. This must come before ReadMessageEnd, which
        // closes the message these fields belong to.
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_Commit_result result = new Transaction_Commit_result();
        try {
          try {
				    // Success is set only when the call returns. If InvalidHandleException is
				    // thrown, Success keeps its default and the exception goes into InvalidHandle,
				    // so the result struct carries either a return value or the declared error.
				    result.Success = iface_.Transaction_Commit(args.SessionHandle, args.InstanceHandle);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          // A declared service exception is still sent with message type Reply, because it travels
          // as a field inside the result struct rather than as a protocol-level exception.
          oprot.WriteMessageBegin(new TMessage("Transaction_Commit", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          // Transport failures are passed up unchanged. Writing an error reply over a failing
          // transport would fail again.
          throw;
        }
        catch (Exception ex)
        {
          // Reaching this point means something other than a declared exception was thrown, either
          // by the implementation or while writing the reply. Details are logged to standard
          // error.
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          // The client gets only a generic InternalError message, and the exception text stays in
          // the server log.
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_Commit", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        // Runs for both the reply path and the exception path, so every answer is closed and
        // flushed. Without Flush, a buffered transport could keep the bytes from reaching the
        // client.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_Rollback_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Same layout as the commit handler. Only InvalidHandleException is a declared error
			  // for this call.
			  var args = new Transaction_Rollback_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_Rollback_result result = new Transaction_Rollback_result();
        try {
          try {
				    // The boolean returned by the implementation is passed to the client through
				    // result.Success.
				    result.Success = iface_.Transaction_Rollback(args.SessionHandle, args.InstanceHandle);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          // The reply name must match the key this handler is registered under, so the client can
          // pair it with its request.
          oprot.WriteMessageBegin(new TMessage("Transaction_Rollback", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          // Any undeclared exception from Transaction_Rollback ends here and is reported only as
          // an internal error.
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_Rollback", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_Release_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Transaction_Release returns nothing, so its result struct has no Success value to
			  // fill.
			  var args = new Transaction_Release_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_Release_result result = new Transaction_Release_result();
        try {
          try {
				    // When the call completes normally, the reply carries a result with no fields
				    // set, which tells the client the release ran without a declared error.
				    iface_.Transaction_Release(args.SessionHandle, args.InstanceHandle);
          }
          catch (InvalidHandleException e)
          {
               // An invalid handle is the only declared failure here. Any other exception type
               // falls through to the InternalError path below.
               result.InvalidHandle = e;
          }
          oprot.WriteMessageBegin(new TMessage("Transaction_Release", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_Release", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_CreateNewProject_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Creating a project has three declared failures, each with its own field in the
			  // result struct.
			  var args = new Transaction_CreateNewProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_CreateNewProject_result result = new Transaction_CreateNewProject_result();
        try {
          try {
				    // Five decoded arguments are passed in their wire order. The returned value
				    // becomes result.Success only if no exception is thrown.
				    result.Success = iface_.Transaction_CreateNewProject(args.SessionHandle, args.InstanceHandle, args.Location, args.ScannerType, args.Name);
          }
          catch (InvalidHandleException e)
          {
               // Only one catch block runs, so exactly one error field is set when a declared
               // exception occurs.
               result.InvalidHandle = e;
          }
          catch (InvalidParameterException e)
          {
               // A rejected argument such as the location, scanner type or name is reported
               // through InvalidParameter, not as an internal error.
               result.InvalidParameter = e;
          }
          catch (LocationError e)
          {
               // LocationError is a declared exception type for this call, so it reaches the
               // client as a typed field instead of the generic " Internal error." text.
               result.LocationError = e;
          }
          // Whether the call succeeded or raised one of the three declared exceptions, the message
          // type is Reply.
          oprot.WriteMessageBegin(new TMessage("Transaction_CreateNewProject", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_CreateNewProject", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_DeleteProject_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Deleting a project returns no value. The reply tells the client only that the call
			  // completed or which declared error occurred.
			  var args = new Transaction_DeleteProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_DeleteProject_result result = new Transaction_DeleteProject_result();
        try {
          try {
				    // The project is identified by ProjectId within the session and instance
				    // handles passed with the call.
				    iface_.Transaction_DeleteProject(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          catch (InvalidParameterException e)
          {
               // InvalidParameterException is mapped separately from InvalidHandleException, so
               // the client can tell a bad project id from a bad handle.
               result.InvalidParameter = e;
          }
          oprot.WriteMessageBegin(new TMessage("Transaction_DeleteProject", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_DeleteProject", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_DeleteSetup_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Deleting a setup needs both its project id and its setup id and, like project
			  // deletion, returns no value.
			  var args = new Transaction_DeleteSetup_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_DeleteSetup_result result = new Transaction_DeleteSetup_result();
        try {
          try {
				    // Arguments are forwarded in wire order: session handle, instance handle,
				    // project id, setup id.
				    iface_.Transaction_DeleteSetup(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          catch (InvalidParameterException e)
          {
               // A rejected project or setup id comes back in InvalidParameter, while the
               // Success-less result stays otherwise empty.
               result.InvalidParameter = e;
          }
          oprot.WriteMessageBegin(new TMessage("Transaction_DeleteSetup", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_DeleteSetup", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_GetSetupsInProject_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Returns the setups of one project. The collection the implementation returns is
			  // serialized through result.Success.
			  var args = new Transaction_GetSetupsInProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_GetSetupsInProject_result result = new Transaction_GetSetupsInProject_result();
        try {
          try {
				    // If the implementation throws a declared exception, Success stays unset and
				    // only the matching error field is written.
				    result.Success = iface_.Transaction_GetSetupsInProject(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          catch (InvalidParameterException e)
          {
               result.InvalidParameter = e;
          }
          // The reply is written only after the result is complete, so a client never receives a
          // partly filled setup list under a Reply header.
          oprot.WriteMessageBegin(new TMessage("Transaction_GetSetupsInProject", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_GetSetupsInProject", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }

		  [MethodImpl(MethodImplOptions.NoInlining)]
		  public void Transaction_GetNumberOfSetupsInProject_Process(int seqid, TProtocol iprot, TProtocol oprot)
		  {
			  // Returns a count of setups for a project, following the same read, invoke, reply
			  // sequence as the other handlers.
			  var args = new Transaction_GetNumberOfSetupsInProject_args();
        args.Read(iprot);
        iprot.ReadMessageEnd();
			  Transaction_GetNumberOfSetupsInProject_result result = new Transaction_GetNumberOfSetupsInProject_result();
        try {
          try {
				    // The count from the implementation is placed in result.Success unchanged.
				    result.Success = iface_.Transaction_GetNumberOfSetupsInProject(args.SessionHandle, args.InstanceHandle, args.ProjectId);
          }
          catch (InvalidHandleException e)
          {
               result.InvalidHandle = e;
          }
          catch (InvalidParameterException e)
          {
               result.InvalidParameter = e;
          }
          // Success and a declared error are never both set, because only one catch block or the
          // assignment can complete.
          oprot.WriteMessageBegin(new TMessage("Transaction_GetNumberOfSetupsInProject", TMessageType.Reply, seqid)); 
          result.Write(oprot);
        }
        catch (Thrift.Transport.TTransportException)
        {
          throw;
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("Error occurred in processor:");
          Console.Error.WriteLine(ex.ToString());
          TApplicationException x = new TApplicationException(TApplicationException.ExceptionType.InternalError," Internal error.");
          oprot.WriteMessageBegin(new TMessage("Transaction_GetNumberOfSetupsInProject", TMessageType.Exception, seqid)); 
          x.Write(oprot);
        }
        // As in every handler, the message is closed and flushed here whether a Reply or an
        // Exception message was started above.
        oprot.WriteMessageEnd();
        oprot.Transport.Flush();
      }
		}
	}
}

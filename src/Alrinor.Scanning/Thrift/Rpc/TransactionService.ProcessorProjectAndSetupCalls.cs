/*
 * Serves eighteen remote calls that read or change project and setup data, one processing method
 * per call, each turning a decoded request into a reply on the output protocol. Every method runs
 * the same sequence: build the call's args struct, read it from iprot and close the incoming
 * message, pass its fields to the matching method on the iface_ handler, then write a reply whose
 * header echoes the method name and the caller's seqid. The two declared error types,
 * InvalidHandleException and InvalidParameterException, are stored in the result struct and sent
 * as a normal Reply. Transport exceptions are rethrown without writing anything further, and any
 * other exception is logged to standard error and answered with an Exception message carrying a
 * generic internal error. The only state these methods share is the iface_ handler; the input and
 * output protocols are supplied on each call.
 */
namespace Thrift.Rpc
{
	public partial class TransactionService
	{
		public partial class Processor : TProcessor
		{
			/// <summary>
			/// NoInlining stops the JIT from folding this method into its caller, so it keeps its
			/// own stack frame, and that frame shows up in the stack trace written to standard
			/// error below.
			/// </summary>
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetAllResultsInSetup_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				// The seqid is passed in as a parameter, so the message header has already been
				// read before this method runs; only the argument struct and the end of the
				// message remain on iprot.
				Transaction_GetAllResultsInSetup_args args = new Transaction_GetAllResultsInSetup_args();
				// Reading the arguments and ending the message happen outside every try block, so
				// a malformed or truncated request raises straight to the caller and no reply is
				// written for it.
				args.Read(iprot);
				iprot.ReadMessageEnd();
				// The result struct is created before the handler runs so that either the return
				// value or one of the two declared exceptions can be stored in it, and the whole
				// struct is then written as the reply body.
				Transaction_GetAllResultsInSetup_result result = new Transaction_GetAllResultsInSetup_result();
				// The outer try separates failures of the connection itself, which are rethrown,
				// from every other exception, which becomes an error reply.
				try
				{
					// The inner try wraps only the handler call, so only exceptions raised by
					// iface_ can be turned into a typed error inside a normal Reply.
					try
					{
						// The four argument fields are passed in declaration order: session
						// handle, instance handle, project id, setup id. A return value is stored
						// in Success only when the handler returns without throwing.
						result.Success = iface_.Transaction_GetAllResultsInSetup(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						// Catching the declared exception here means the reply still goes out with
						// message type Reply; the client receives the error as a field of the
						// result struct, not as an application exception.
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					// The reply header repeats the method name and the incoming seqid, so a client
					// can pair it with its request. For example, a request sent with seqid 7 gets
					// a reply header with seqid 7.
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetAllResultsInSetup", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					// A transport failure is rethrown as it is. WriteMessageEnd and Flush below
					// are skipped, because the connection itself can no longer carry a reply.
					throw;
				}
				catch (System.Exception ex)
				{
					// This branch catches undeclared exceptions from the handler and any
					// non-transport failure while the reply is being written. The full exception
					// text goes only to standard error.
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					// The client is sent a fixed InternalError with a generic message. None of the
					// details of ex leave the server.
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					// The error reply uses the Exception message type, still carries the same
					// seqid, and carries the TApplicationException in place of the result struct.
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetAllResultsInSetup", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				// This closes whichever message was begun, the normal reply or the error reply,
				// and runs on both paths that do not rethrow.
				oprot.WriteMessageEnd();
				// Flushing pushes the finished message through the transport. A buffered or framed
				// transport can keep the bytes back until this call, and until then the client
				// would go on waiting.
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetScanResultsInSetup_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				// The same read, dispatch and reply sequence is used for scan results. Only the
				// args, result and handler types differ from the first method.
				Transaction_GetScanResultsInSetup_args args = new Transaction_GetScanResultsInSetup_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetScanResultsInSetup_result result = new Transaction_GetScanResultsInSetup_result();
				try
				{
					try
					{
						// The project id and setup id together pick the setup. How they are
						// checked, and when an InvalidParameterException is raised, is up to the
						// handler.
						result.Success = iface_.Transaction_GetScanResultsInSetup(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						// An invalid handle does not abort processing; it is recorded here, and
						// the reply below is still written with type Reply.
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetScanResultsInSetup", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					// Rethrowing here leaves the output protocol with no message end and no flush;
					// the caller receives the TTransportException.
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					// The generic text hides the cause; to diagnose a failed scan-results request,
					// check standard error for the logged stack trace.
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetScanResultsInSetup", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetImageResultsInSetup_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				// If iprot holds arguments for a different call, the read is not caught here, so
				// the caller sees the failure before any reply is started.
				Transaction_GetImageResultsInSetup_args args = new Transaction_GetImageResultsInSetup_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetImageResultsInSetup_result result = new Transaction_GetImageResultsInSetup_result();
				try
				{
					try
					{
						// The image results are taken from the same four identifiers as the other
						// per-setup result calls, and the return value is stored in Success
						// without change.
						result.Success = iface_.Transaction_GetImageResultsInSetup(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					// The name string in this header has to match the name the client used for the
					// request. Changing it in only one of the two headers in this method would
					// make the two reply paths disagree.
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetImageResultsInSetup", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					// Logging uses the process's standard error stream, so where these messages
					// end up depends on how the server process is hosted.
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetImageResultsInSetup", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetTargetResultsInSetup_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				// Each processing method builds its own args and result instances, so concurrent
				// calls on different protocols share nothing here except iface_.
				Transaction_GetTargetResultsInSetup_args args = new Transaction_GetTargetResultsInSetup_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetTargetResultsInSetup_result result = new Transaction_GetTargetResultsInSetup_result();
				try
				{
					try
					{
						// The target results follow the same pattern, with session handle,
						// instance handle, project id and setup id passed in that order.
						result.Success = iface_.Transaction_GetTargetResultsInSetup(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetTargetResultsInSetup", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					// Only TTransportException bypasses the error reply; every other exception
					// type, including protocol errors raised while writing, falls into the general
					// catch below.
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetTargetResultsInSetup", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectName_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectName_args args = new Transaction_GetProjectName_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectName_result result = new Transaction_GetProjectName_result();
				try
				{
					try
					{
						// Project-level calls like this one take no setup id; the handler receives
						// only the two handles and the project id.
						result.Success = iface_.Transaction_GetProjectName(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						// A declared parameter error leaves Success unset, so the reply carries
						// only the InvalidParameter field.
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectName", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectName", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectDescription_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectDescription_args args = new Transaction_GetProjectDescription_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectDescription_result result = new Transaction_GetProjectDescription_result();
				try
				{
					try
					{
						// The description getter uses the same three identifiers as the project
						// name call and stores the returned value in Success.
						result.Success = iface_.Transaction_GetProjectDescription(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectDescription", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					// The error reply header is written only after the exception is caught, and it
					// carries the same method name as the normal reply header.
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectDescription", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_SetProjectDescription_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_SetProjectDescription_args args = new Transaction_SetProjectDescription_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_SetProjectDescription_result result = new Transaction_SetProjectDescription_result();
				try
				{
					try
					{
						// The setter returns nothing, so Success is never assigned; on success the
						// reply is a result struct with no exception set, which tells the client
						// the update was applied without error.
						iface_.Transaction_SetProjectDescription(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.Description);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					// A reply is written even for this void call, so the client waits for it and
					// can tell success apart from a declared error.
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectDescription", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectDescription", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectCreationTime_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectCreationTime_args args = new Transaction_GetProjectCreationTime_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectCreationTime_result result = new Transaction_GetProjectCreationTime_result();
				try
				{
					try
					{
						// The creation time is read for the project as a whole and stored in
						// Success just as the handler returns it.
						result.Success = iface_.Transaction_GetProjectCreationTime(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectCreationTime", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					// Because this rethrow skips Flush, any part of a reply already buffered
					// before the failure is left unsent.
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectCreationTime", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectCreator_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectCreator_args args = new Transaction_GetProjectCreator_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectCreator_result result = new Transaction_GetProjectCreator_result();
				try
				{
					try
					{
						// The creator getter receives the same three identifiers as the other
						// project-level reads.
						result.Success = iface_.Transaction_GetProjectCreator(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectCreator", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectCreator", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_SetProjectCreator_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_SetProjectCreator_args args = new Transaction_SetProjectCreator_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_SetProjectCreator_result result = new Transaction_SetProjectCreator_result();
				try
				{
					try
					{
						// The new creator value is passed after the project id. Like the
						// description setter, nothing is returned, so only the exception fields of
						// the result can be set.
						iface_.Transaction_SetProjectCreator(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.Creator);
					}
					catch (InvalidHandleException invalidHandle)
					{
						// If the handle is invalid, the handler threw before returning, and the
						// reply tells the client which of the two declared errors occurred.
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectCreator", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectCreator", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectSize_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectSize_args args = new Transaction_GetProjectSize_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectSize_result result = new Transaction_GetProjectSize_result();
				try
				{
					try
					{
						// The project size comes straight from the handler; its unit and range are
						// set by the handler and are not checked here.
						result.Success = iface_.Transaction_GetProjectSize(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectSize", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectSize", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectModificationIndex_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectModificationIndex_args args = new Transaction_GetProjectModificationIndex_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectModificationIndex_result result = new Transaction_GetProjectModificationIndex_result();
				try
				{
					try
					{
						// The modification index is fetched per project and put in Success without
						// any change or comparison in this processor.
						result.Success = iface_.Transaction_GetProjectModificationIndex(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectModificationIndex", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectModificationIndex", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_SetProjectSetupNameTemplate_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_SetProjectSetupNameTemplate_args args = new Transaction_SetProjectSetupNameTemplate_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_SetProjectSetupNameTemplate_result result = new Transaction_SetProjectSetupNameTemplate_result();
				try
				{
					try
					{
						// The name template is passed to the handler as it was read from the
						// request; this layer neither checks nor changes it.
						iface_.Transaction_SetProjectSetupNameTemplate(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.NameTemplate);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_SetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetProjectSetupNameTemplate_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetProjectSetupNameTemplate_args args = new Transaction_GetProjectSetupNameTemplate_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetProjectSetupNameTemplate_result result = new Transaction_GetProjectSetupNameTemplate_result();
				try
				{
					try
					{
						// The getter for the setup name template receives only the project id
						// besides the two handles.
						result.Success = iface_.Transaction_GetProjectSetupNameTemplate(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetProjectSetupNameTemplate", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetNextSetupNameFromTemplate_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetNextSetupNameFromTemplate_args args = new Transaction_GetNextSetupNameFromTemplate_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetNextSetupNameFromTemplate_result result = new Transaction_GetNextSetupNameFromTemplate_result();
				try
				{
					try
					{
						// No template is sent with this request; only the handles and the project
						// id reach the handler, so the next name is worked out entirely by the
						// handler from what it holds for that project.
						result.Success = iface_.Transaction_GetNextSetupNameFromTemplate(args.SessionHandle, args.InstanceHandle, args.ProjectId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetNextSetupNameFromTemplate", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetNextSetupNameFromTemplate", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetSetupName_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetSetupName_args args = new Transaction_GetSetupName_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetSetupName_result result = new Transaction_GetSetupName_result();
				try
				{
					try
					{
						// Per-setup calls resume here: the setup id is passed again as the fourth
						// argument.
						result.Success = iface_.Transaction_GetSetupName(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupName", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupName", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetSetupCreationTime_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetSetupCreationTime_args args = new Transaction_GetSetupCreationTime_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetSetupCreationTime_result result = new Transaction_GetSetupCreationTime_result();
				try
				{
					try
					{
						// The setup's creation time is looked up with both the project id and the
						// setup id, unlike the project creation time call, which uses the project
						// id alone.
						result.Success = iface_.Transaction_GetSetupCreationTime(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupCreationTime", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupCreationTime", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public void Transaction_GetSetupRotationMatrix_Process(int seqid, Thrift.Protocol.TProtocol iprot, Thrift.Protocol.TProtocol oprot)
			{
				Transaction_GetSetupRotationMatrix_args args = new Transaction_GetSetupRotationMatrix_args();
				args.Read(iprot);
				iprot.ReadMessageEnd();
				Transaction_GetSetupRotationMatrix_result result = new Transaction_GetSetupRotationMatrix_result();
				try
				{
					try
					{
						// The rotation matrix returned by the handler is assigned to Success as it
						// is, and result.Write serializes it.
						result.Success = iface_.Transaction_GetSetupRotationMatrix(args.SessionHandle, args.InstanceHandle, args.ProjectId, args.SetupId);
					}
					catch (InvalidHandleException invalidHandle)
					{
						result.InvalidHandle = invalidHandle;
					}
					catch (InvalidParameterException invalidParameter)
					{
						result.InvalidParameter = invalidParameter;
					}
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupRotationMatrix", Thrift.Protocol.TMessageType.Reply, seqid));
					result.Write(oprot);
				}
				catch (Thrift.Transport.TTransportException)
				{
					throw;
				}
				catch (System.Exception ex)
				{
					System.Console.Error.WriteLine(@"Error occurred in processor:");
					System.Console.Error.WriteLine(ex.ToString());
					TApplicationException appException = new TApplicationException(TApplicationException.ExceptionType.InternalError, @" Internal error.");
					oprot.WriteMessageBegin(new Thrift.Protocol.TMessage(@"Transaction_GetSetupRotationMatrix", Thrift.Protocol.TMessageType.Exception, seqid));
					appException.Write(oprot);
				}
				// Ending the message and flushing are the last steps of every processing method in
				// this class; a method added later needs both so that its reply actually reaches
				// the client.
				oprot.WriteMessageEnd();
				oprot.Transport.Flush();
			}

		}

	}
}

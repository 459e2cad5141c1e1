/*
 * Serves the transaction-scoped Thrift operations by resolving a session handle and a transaction
 * handle, calling one backend transaction method with identifiers parsed from strings, and
 * converting the answer into Thrift types. Every public operation takes the same path: record
 * entry, fetch the session through the base class, fetch the transaction from that session's
 * registry with GetTransaction, then run the backend call in a try block whose handlers trace the
 * failure and throw a Thrift error instead. Byte streams and identifier lists are not returned
 * inline; they are registered in per-session registries and the client gets a numeric handle to
 * read through. Handle lookups sit before each try block, so a bad session or transaction handle
 * surfaces as the lookup's own error. Transaction_Release is the only operation that removes a
 * transaction from its session; Transaction_Commit and Transaction_Rollback leave the handle
 * registered.
 */
namespace Thrift.Rpc
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.CompilerServices;

	using Alrinor.Scanning.BackendAdapter;

	using Thrift.Protocol;

	/// <summary>
	/// Transaction service handler implementation.
	/// </summary>
	public class TransactionServiceHandler : ServiceHandlerBase, TransactionService.Iface
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="TransactionServiceHandler"/> class.
		/// </summary>
		/// <param name="sessionRepository">The session repository.</param>
		/// <param name="tracer">The tracer.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TransactionServiceHandler(SessionRepository sessionRepository, TraceSource tracer)
			: base(sessionRepository, tracer)
		{
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_AddProjectTag(long sessionHandle, long instanceHandle, string projectId, string name)
		{
			// Entry is logged and both handles are resolved before the try block, so an unknown
			// session or transaction handle throws from GetSession or GetTransaction and never
			// reaches the handler below. The same ordering is repeated in every operation of this
			// class.
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The backend creates the tag inside the project named by projectId and returns
				// the new tag's identifier; its string form is what the client later passes as
				// tagId to the other tag operations.
				var newTag = transaction.AddProjectTag(Guid.Parse(projectId), name);
				return newTag.ToString();
			}
			catch (InvalidGuidException e)
			{
				// An InvalidGuidException raised inside the try block is traced at Verbose level
				// with the operation name and session handle, then replaced by the Thrift
				// InvalidParameterException whose InvalidParameterDescription carries the backend
				// message, so the client learns why the identifier was refused.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_AddSetupTag(long sessionHandle, long instanceHandle, string projectId, string setupId, string name)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Both projectId and setupId are parsed inside the try block, so a rejected
				// identifier from either one reaches the InvalidGuidException handler; the tag is
				// attached to that setup and its new identifier is returned as text.
				var newTag = transaction.AddSetupTag(Guid.Parse(projectId), Guid.Parse(setupId), name);
				return newTag.ToString();
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetNumberOfTagsInProject(long sessionHandle, long instanceHandle, string projectId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The backend count is returned unchanged. Only InvalidGuidException is translated
				// here, so any other backend failure, such as a project that does not exist,
				// propagates as whatever the backend throws.
				return transaction.GetNumberOfTagsInProject(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetNumberOfTagsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Counts tags attached to a single setup rather than the whole project; as with
				// the project variant, the integer passes straight through and only identifier
				// errors are translated.
				return transaction.GetNumberOfTagsInSetup(Guid.Parse(projectId), Guid.Parse(setupId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}

		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Tag Transaction_GetTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The backend tag is looked up by project and tag identifier and mapped to the
				// Thrift Tag structure by Conversions.Convert, which runs inside the try block so
				// its failures are subject to the same handlers.
				var tag = transaction.GetTag(Guid.Parse(projectId), Guid.Parse(tagId));
				return Conversions.Convert(tag);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException e)
			{
				// A ResourceMissingException is traced with its message, but the
				// ResourceMissingError thrown to the client carries no text; the detail survives
				// only in the server trace.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Resource Missing, {1}", this.MethodName(), e.Message);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_SetTagBlob(long sessionHandle, long instanceHandle, string projectId, string tagId, string mimeType, string filename)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The backend returns a stream for the tag's blob content under the given MIME
				// type and file name. The stream is wrapped in TimeoutStream and the wrapper, not
				// the raw backend stream, is registered with the session's StreamService; the
				// registry hands back the numeric handle the client uses for the transfer.
				var stream = transaction.SetTagBlob(Guid.Parse(projectId), Guid.Parse(tagId), mimeType, filename);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				// The hash code of the inner backend stream is logged next to the registry handle
				// so a handle seen by the client can be matched to the backend stream in the
				// trace.
				this.Tracer.TraceInformation("Transaction_SetTagBlob: projectId {0} sliceId {1} stream {2} handle {3}", projectId, tagId, stream.GetHashCode(), streamHandle);
				return streamHandle;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetTagBlobStream(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Same registration pattern as SetTagBlob but for an existing blob: the backend
				// stream is wrapped, registered, and only the handle leaves the server, so the
				// stream's lifetime is governed by the session's StreamService from here on.
				var stream = transaction.GetTagBlobStream(Guid.Parse(projectId), Guid.Parse(tagId));
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_GetTagBlobStream: projectId {0} sliceId {1} stream {2} handle {3}", projectId, tagId, stream.GetHashCode(), streamHandle);
				return streamHandle;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Collections.Generic.List<Tag> Transaction_GetProjectTags(long sessionHandle, long instanceHandle, string projectId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Tags are fetched for the whole project in one call; the method returns a list,
				// not an enumerator handle, so the full set travels in one reply.
				var tags = transaction.GetProjectTags(Guid.Parse(projectId));
				// ToList forces every conversion to run here, inside the try block, instead of
				// later during serialization; an empty backend sequence yields an empty list
				// rather than null.
				return tags.Select(Conversions.Convert).ToList();
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Collections.Generic.List<Tag> Transaction_GetSetupTags(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Setup-scoped variant of the tag listing: the same materialisation through Select
				// and ToList applies, so the whole converted list is built before the method
				// returns.
				var tags = transaction.GetSetupTags(Guid.Parse(projectId), Guid.Parse(setupId));
				return tags.Select(Conversions.Convert).ToList();
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_RemoveTag(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Removal has no return value; success is signalled only by the absence of an
				// exception, and only identifier failures are translated into
				// InvalidParameterException.
				transaction.RemoveTag(Guid.Parse(projectId), Guid.Parse(tagId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId, string name)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The new name is passed to the backend as given; no length or emptiness check
				// happens at this layer, so any such rule is the backend's.
				transaction.SetTagName(Guid.Parse(projectId), Guid.Parse(tagId), name);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetTagMimeType(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				return transaction.GetTagMimeType(Guid.Parse(projectId), Guid.Parse(tagId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetTagName(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The name is returned exactly as the backend stores it; nothing here converts or
				// trims it.
				var name = transaction.GetTagName(Guid.Parse(projectId), Guid.Parse(tagId));
				return name;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId, string description)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Description updates follow the same contract as name updates: the text goes to
				// the backend unchanged and a void return means success.
				transaction.SetTagDescription(Guid.Parse(projectId), Guid.Parse(tagId), description);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetTagDescription(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Reads back the stored description text without conversion; a missing tag is not
				// handled here and propagates as the backend raises it.
				var desc = transaction.GetTagDescription(Guid.Parse(projectId), Guid.Parse(tagId));
				return desc;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetTagPosition(long sessionHandle, long instanceHandle, string projectId, string tagId, Vector3D position)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The Thrift Vector3D is converted to the backend vector type before the call;
				// because the conversion is inside the try block, it is covered by the same
				// handler as the identifier parsing.
				transaction.SetTagPosition(Guid.Parse(projectId), Guid.Parse(tagId), Conversions.Convert(position));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_GetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Thumbnail operations catch InvalidArgumentException instead of
				// InvalidGuidException, so identifier and argument failures raised in this block
				// are reported to the client under that type.
				var parsedProjectId = Guid.Parse(projectId);
				int format;
				// The backend fills format through the out parameter while opening the stream; the
				// value is copied into the reply so the client knows how to interpret the bytes it
				// reads through the handle.
				var stream = transaction.GetProjectThumbnailStream(parsedProjectId, out format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_GetProjectThumbnail: projectId {0} stream {1} handle {2}", projectId, stream.GetHashCode(), streamHandle);
				// The reply bundles the stream handle and the format; the client needs both, since
				// the handle alone carries no format information.
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_SetProjectThumbnail(long sessionHandle, long instanceHandle, string projectId, int format)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				// Unlike the getter, the format here comes from the caller and is passed to the
				// backend, which returns a stream for writing the new thumbnail content.
				var stream = transaction.SetProjectThumbnail(parsedProjectId, format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_SetProjectThumbnail: projectId {0} stream {1} handle {2}", projectId, stream.GetHashCode(), streamHandle);
				// The format placed in the reply is the caller's own value echoed back, not one
				// reported by the backend.
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_GetSetupThumbnail(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				int format;
				// Setup thumbnails are addressed by project and setup identifier; the backend
				// supplies both the stream and its format, which are returned together in the same
				// Thumbnail structure as for projects.
				var stream = transaction.GetSetupThumbnailStream(parsedProjectId, parsedSetupId, out format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_GetSetupThumbnail: projectId {0} setupId {1} stream {2} handle {3}", projectId, setupId, stream.GetHashCode(), streamHandle);
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_SetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId, int format)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedTagId = Guid.Parse(tagId);
				// A tag thumbnail is opened for the caller-chosen format and the resulting stream
				// is wrapped, registered and returned by handle, matching the project and bundle
				// setter pattern.
				var stream = transaction.SetTagThumbnail(parsedProjectId, parsedTagId, format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_SetTagThumbnail: projectId {0} tagId {1} stream {2} handle {3}", projectId, tagId, stream.GetHashCode(), streamHandle);
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_GetTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedTagId = Guid.Parse(tagId);
				int format;
				// Reads the tag's thumbnail: the format comes back from the backend via the out
				// parameter and the stream is exposed through a registered handle.
				var stream = transaction.GetTagThumbnailStream(parsedProjectId, parsedTagId, out format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_GetTagThumbnail: projectId {0} tagId {1} stream {2} handle {3}", projectId, tagId, stream.GetHashCode(), streamHandle);
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_RemoveTagThumbnail(long sessionHandle, long instanceHandle, string projectId, string tagId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedTagId = Guid.Parse(tagId);
				// The Thrift operation named Remove maps to the backend DeleteTagThumbnail;
				// nothing is returned and no stream is registered.
				transaction.DeleteTagThumbnail(parsedProjectId, parsedTagId);
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_GetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedBundleId = Guid.Parse(bundleId);
				int format;
				// Bundle thumbnails follow the getter pattern used for tags and setups, keyed by
				// project and bundle identifier, with the backend supplying the stored format.
				var stream = transaction.GetBundleThumbnailStream(parsedProjectId, parsedBundleId, out format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_GetTagThumbnail: projectId {0} bundleId {1} stream {2} handle {3}", projectId, bundleId, stream.GetHashCode(), streamHandle);
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}
		
		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Thumbnail Transaction_SetBundleThumbnail(long sessionHandle, long instanceHandle, string projectId, string bundleId, int format)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedBundleId = Guid.Parse(bundleId);
				// The setter for bundle thumbnails returns a handle for writing and echoes the
				// caller's format, like the project and tag setters.
				var stream = transaction.SetBundleThumbnail(parsedProjectId, parsedBundleId, format);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("Transaction_SetTagThumbnail: projectId {0} bundleId {1} stream {2} handle {3}", projectId, bundleId, stream.GetHashCode(), streamHandle);
				var result = new Thumbnail { StreamHandle = streamHandle, Format = format };
				return result;
			}
			catch (InvalidArgumentException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_Commit(long sessionHandle, long instanceHandle)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			// The backend's boolean result is returned as is. There is no handler, so any
			// exception from Commit propagates untranslated, and the transaction stays registered
			// in the session until Transaction_Release is called.
			return transaction.Commit();
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_Rollback(long sessionHandle, long instanceHandle)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			// Rollback mirrors Commit: the backend result is passed through, no exception is
			// translated, and the handle remains valid afterwards.
			return transaction.Rollback();
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_Release(long sessionHandle, long instanceHandle)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			// Release works on the session's transaction registry directly instead of calling
			// GetTransaction. Unregister returns false when the handle is not present, so
			// releasing the same handle twice makes the second call fail with
			// InvalidHandleException whose Handle names the value passed in.
			bool result = session.Transactions.Unregister(instanceHandle);
			if (result)
			{
				this.Tracer.TraceInformation("Transaction handle {0} from session {1} released", instanceHandle, sessionHandle);
			}
			else
			{
				// An unknown handle on release is traced at Warning level, whereas a lookup
				// failure in GetTransaction is traced at Error level.
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "Cannot release Transaction handle {0} from session {1}. It does not exist.", instanceHandle, sessionHandle);
				var error = new InvalidHandleException();
				error.Handle = instanceHandle;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_CreateNewProject(long sessionHandle, long instanceHandle, StorageLocation location, string scannerType, string name)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The Thrift StorageLocation and scanner type string are converted to backend
				// values inside the try block; the new project's identifier is returned as text
				// and becomes the projectId for later calls.
				var project = transaction.CreateNewProject(Conversions.Convert(location), Conversions.Convert(scannerType), name);
				return project.ToString();
			}
			catch (Alrinor.Scanning.BackendAdapter.LocationUnavailableException e)
			{
				// A LocationUnavailableException becomes a LocationError naming the location as
				// text together with the backend message. C# rejects a catch clause for a derived
				// type placed after one for its base type, so this handler must stay ahead of the
				// InvalidArgumentException handler if the two are related.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}.", this.MethodName(), e.Message);
				var error = new LocationError { Location = location.ToString(), Message = e.Message };
				throw error;
			}
			catch (InvalidArgumentException e)
			{
				// Any InvalidArgumentException from the backend, including one raised by the
				// conversions above, is reported as InvalidParameterException with the backend
				// message.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_DeleteProject(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				// Deleting a project only records the request in this transaction; what becomes
				// visible before Commit is decided by the backend.
				transaction.DeleteProject(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_DeleteSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				// Setup deletion is scoped by both project and setup identifiers; a void return
				// means the backend accepted the request.
				transaction.DeleteSetup(Guid.Parse(projectId), Guid.Parse(setupId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			// Neither the parse nor the backend call is inside a try block here, so every failure,
			// including a rejected projectId, propagates untranslated.
			var setupIds = transaction.GetSetupsInProject(Guid.Parse(projectId));
			// Only the enumerator is registered, not a materialised list; the client walks setup
			// identifiers through the StringEnumerators handle, and if the backend sequence is
			// lazy its items are produced when the client reads, outside this method.
			var result = session.StringEnumerators.Register(setupIds.GetEnumerator());
			return result;
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetNumberOfSetupsInProject(long sessionHandle, long instanceHandle, string projectId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			// Returns the number of setups without any exception translation; the count is a
			// snapshot at call time and can differ from what a previously registered enumerator
			// later yields.
			return transaction.GetNumberOfSetupsInProject(Guid.Parse(projectId));
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetAllResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var projId = Guid.Parse(projectId);
				var sId = Guid.Parse(setupId);
				// All results of the setup, regardless of kind, are requested; the scan, image and
				// target variants below narrow the same query.
				var results = transaction.GetAllResultsInSetup(projId, sId);
				// The registered enumerator outlives this call, so an exception raised while the
				// client later advances it does not pass through the handler below.
				var resultId = session.StringEnumerators.Register(results.GetEnumerator());
				return resultId;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetScanResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var projId = Guid.Parse(projectId);
				var sId = Guid.Parse(setupId);
				// Restricts the listing to scan results; the handle it returns is used with the
				// same StringEnumerators paging as the other result listings.
				var results = transaction.GetScanResultsInSetup(projId, sId);
				var resultId = session.StringEnumerators.Register(results.GetEnumerator());
				return resultId;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetImageResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var projId = Guid.Parse(projectId);
				var sId = Guid.Parse(setupId);
				// Image results are listed through the same enumerator-handle mechanism; each
				// identifier can then be passed as resultId to the image property getters.
				var results = transaction.GetImageResultsInSetup(projId, sId);
				var resultId = session.StringEnumerators.Register(results.GetEnumerator());
				return resultId;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetTargetResultsInSetup(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var projId = Guid.Parse(projectId);
				var sId = Guid.Parse(setupId);
				// Target results of the setup are exposed by handle in the same way; no property
				// getters for this kind appear in this class.
				var results = transaction.GetTargetResultsInSetup(projId, sId);
				var resultId = session.StringEnumerators.Register(results.GetEnumerator());
				return resultId;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetProjectName(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Reads the project's name and returns it unchanged; only identifier errors are
				// translated.
				return transaction.GetProjectName(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetProjectDescription(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The description is read straight from the backend with no conversion.
				return transaction.GetProjectDescription(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetProjectDescription(long sessionHandle, long instanceHandle, string projectId, string description)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Overwrites the project description with the given text; the backend decides
				// whether an empty or null value is accepted.
				transaction.SetProjectDescription(Guid.Parse(projectId), description);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Transaction_GetProjectCreationTime(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The backend creation time is converted by Conversions.Convert into the DateTime
				// returned to Thrift; the conversion runs inside the try block like the call
				// itself.
				return Conversions.Convert(transaction.GetProjectCreationTime(Guid.Parse(projectId)));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetProjectCreator(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Returns the stored creator text unchanged.
				return transaction.GetProjectCreator(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetProjectCreator(long sessionHandle, long instanceHandle, string projectId, string creator)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// Stores the creator value passed by the client without checking it at this layer.
				transaction.SetProjectCreator(Guid.Parse(projectId), creator);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetProjectSize(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The project size is returned as the backend reports it, in a 64-bit value, so
				// large projects are not truncated.
				return transaction.GetProjectSize(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetProjectModificationIndex(long sessionHandle, long instanceHandle, string projectId)
		{
			LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The explicit cast narrows the backend's modification index to the Thrift int. In
				// the default unchecked context a value outside the int range would wrap rather
				// than throw.
				return (int)transaction.GetProjectModificationIndex(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId, string nameTemplate)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The template is traced before the call, so the attempted value appears in the
				// log even when the backend rejects it.
				this.Tracer.TraceInformation("Transaction_SetProjectSetupNameTemplate: projectId {0} name template {1}", projectId, nameTemplate);
				transaction.SetProjectSetupNameTemplate(Guid.Parse(projectId), nameTemplate);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetProjectSetupNameTemplate(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The template is traced after it is read, so the logged value is the one actually
				// returned to the client.
				var name = transaction.GetProjectSetupNameTemplate(Guid.Parse(projectId));
				this.Tracer.TraceInformation("Transaction_GetProjectSetupNameTemplate: projectId {0} name template {1}", projectId, name);
				return name;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetNextSetupNameFromTemplate(long sessionHandle, long instanceHandle, string projectId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				// The next setup name is computed by the backend from the project's template; this
				// layer only returns the resulting text.
				return transaction.GetNextSetupNameFromTemplate(Guid.Parse(projectId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupName(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// Both identifiers are parsed into locals before the backend call; a failure from
				// either one ends in the same InvalidGuidException handler.
				return transaction.GetSetupName(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Transaction_GetSetupCreationTime(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The setup's creation time is converted to the Thrift DateTime in the same way as
				// the project creation time.
				return Conversions.Convert(transaction.GetSetupCreationTime(parsedProjectId, parsedSetupId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupRotationMatrix(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The rotation matrix is sent to the client as its ToString text, so the client
				// must parse that textual form rather than receive numeric fields.
				var matrix = transaction.GetSetupRotationMatrix(parsedProjectId, parsedSetupId);
				return matrix.ToString();
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Vector3D Transaction_GetSetupPoint(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The backend setup point is converted into a Thrift Vector3D, the same type
				// accepted by Transaction_SetTagPosition.
				return Conversions.Convert(transaction.GetSetupPoint(parsedProjectId, parsedSetupId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupInstrumentType(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// Instrument type, serial number and firmware are plain strings returned without
				// conversion.
				return transaction.GetSetupInstrumentType(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupInstrumentSerialNr(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The serial number text is passed through unchanged.
				return transaction.GetSetupInstrumentSerialNr(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupInstrumentFirmware(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// Firmware text is returned as the backend stores it.
				return transaction.GetSetupInstrumentFirmware(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetSetupMethod(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The cast turns the backend setup method value into its integer representation;
				// for an enum, that is the member's underlying number, so the client must map the
				// number itself.
				return (int)transaction.GetSetupMethod(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetSetupHeightOverPoint(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The height over point is returned as a double with no unit conversion at this
				// layer.
				return transaction.GetSetupHeightOverPoint(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetSetupSize(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// Setup size travels as a 64-bit value like the project size.
				return transaction.GetSetupSize(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetSetupModificationIndex(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);

				// As with the project index, the explicit int cast narrows the backend value and
				// would wrap in an unchecked context if it exceeded the int range.
				return (int)transaction.GetSetupModificationIndex(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The pose matrix is returned as its ToString text; Transaction_SetSetupPose reads
				// the same text form back with Matrix.Parse, so the two must stay compatible for a
				// round trip.
				var matrix = transaction.GetSetupPose(parsedProjectId, parsedSetupId);
				return matrix.ToString();
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException)
			{
				// A ResourceMissingException here is traced as a setup without a pose and reported
				// as ResourceMissingError, letting the client tell "no pose" apart from a bad
				// identifier.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Setup ({1}) has no pose.", this.MethodName(), setupId);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId, string pose)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The pose text is parsed inside the try block; only an InvalidGuidException from
				// it is translated, and any other parse failure propagates as thrown.
				var matrix = Alrinor.Scanning.Mathematics.Matrix.Parse(pose);
				transaction.SetSetupPose(parsedProjectId, parsedSetupId, matrix);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_RemoveSetupPose(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// Removing a pose that does not exist raises ResourceMissingException in the
				// backend, which is mapped below to the same ResourceMissingError as in the
				// getter.
				transaction.RemoveSetupPose(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Setup ({1}) has no pose.", this.MethodName(), setupId);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetSetupIsInTraverse(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);
			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The traverse flag is returned directly as the backend's boolean.
				return transaction.GetSetupIsInTraverse(parsedProjectId, parsedSetupId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetLwpoSliceIds(long sessionHandle, long instanceHandle, string projectId, string setupId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSetupId = Guid.Parse(setupId);
				// The slice identifiers are fetched for one setup and kept as a sequence rather
				// than a list.
				var lwpoIds = transaction.GetLwpoSliceIds(parsedProjectId, parsedSetupId);
				// The enumerator is registered first and the client pages through it by handle, as
				// with the other identifier listings.
				var result = session.StringEnumerators.Register(lwpoIds.GetEnumerator());
				// Count walks the sequence independently of the registered enumerator; if the
				// sequence is lazy this repeats the backend work once just to produce the logged
				// count.
				this.Tracer.TraceInformation("{0}: count {1} handle {2}", this.MethodName(), lwpoIds.Count(), result);
				return result;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException e)
			{
				// A missing resource is traced with the backend message and turned into
				// ResourceMissingError, matching the treatment in Transaction_GetTag.
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Resource Missing, {1}", this.MethodName(), e.Message);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetLwpoSliceStream(long sessionHandle, long instanceHandle, string projectId, string sliceId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSliceId = Guid.Parse(sliceId);
				// The slice's backend stream is wrapped in TimeoutStream and registered, and the
				// handle logged with the inner stream's hash code is what the client receives.
				var stream = transaction.GetLwpoSliceStream(parsedProjectId, parsedSliceId);
				var timedStream = new TimeoutStream(stream);
				long streamHandle = session.StreamService.Register(timedStream);
				this.Tracer.TraceInformation("{0}: projectId {1} sliceId {2} stream {3} handle {4}", this.MethodName(), projectId, sliceId, stream.GetHashCode(), streamHandle);
				return streamHandle;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: invalid project ({1}) was requested. Session {2}", this.MethodName(), projectId, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LwpoType Transaction_GetLwpoSliceType(long sessionHandle, long instanceHandle, string projectId, string sliceId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSliceId = Guid.Parse(sliceId);
				// The backend slice type is mapped to the Thrift LwpoType by Conversions.Convert.
				var type = transaction.GetLwpoSliceType(parsedProjectId, parsedSliceId);
				return Conversions.Convert(type);
			}
			catch (InvalidGuidException)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: invalid project ({1}) was requested. Session {2}", this.MethodName(), projectId, sessionHandle);
				var error = new InvalidParameterException();
				// The description is built from projectId alone, not from the exception text; for
				// a projectId of "abc" it reads "Invalid project id abc".
				error.InvalidParameterDescription = string.Format("Invalid project id {0}", projectId);
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetLwpoCrc32(long sessionHandle, long instanceHandle, string projectId, string sliceId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedSliceId = Guid.Parse(sliceId);
				// The backend returns the slice checksum, which is then squeezed into the Thrift
				// 32-bit integer.
				var crc32 = transaction.GetLwpoSliceCrc32(parsedProjectId, parsedSliceId);
				// If the backend value is an unsigned 32-bit number, the cast keeps its bits, so
				// 4294967295 arrives as -1 and the client must reinterpret it as unsigned.
				return (Int32)crc32;
			}
			catch (InvalidGuidException)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: invalid project ({1}) was requested. Session {2}", this.MethodName(), projectId, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = string.Format("Invalid project id {0}", projectId);
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Result operations take any result identifier from the listings above; the name
				// is returned unchanged.
				return transaction.GetResultName(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetResultType(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The result type comes back as a string, leaving its interpretation to the
				// client.
				return transaction.GetResultType(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Transaction_GetResultBegin(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The start time of the result is converted to the Thrift DateTime inside the try
				// block.
				return Conversions.Convert(transaction.GetResultBegin(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Transaction_GetResultEnd(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The end time uses the same conversion as the start time.
				return Conversions.Convert(transaction.GetResultEnd(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public long Transaction_GetResultSize(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Result size is returned as a 64-bit value without conversion.
				return transaction.GetResultSize(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScanResolution Transaction_GetScanResolution(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The backend resolution is converted to the Thrift ScanResolution; from here on,
				// scan getters also catch InvalidResourceException.
				return Conversions.Convert(transaction.GetScanResolution(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				// InvalidResourceException is traced at Warning and reported as
				// InvalidParameterException, the same type used for bad identifiers, so the client
				// can tell them apart only by the description text.
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScanQuality Transaction_GetScanQualitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Converted to the Thrift ScanQuality; this getter has three handlers because a
				// result may lack the quality setting entirely.
				return Conversions.Convert(transaction.GetScanQualitySetting(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException)
			{
				// A result without a quality setting is traced at Warning and surfaces as
				// ResourceMissingError instead of an invalid-parameter error.
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Result {1} has no quality setting. Session {2}", this.MethodName(), resultId, sessionHandle);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetScanCompensatorEnabled(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The compensator flag is returned as the backend's boolean without conversion.
				return transaction.GetScanCompensatorEnabled(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetScanCenterAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Scan centre azimuth is returned as the backend's double; no unit conversion
				// happens here.
				return transaction.GetScanCenterAz(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetScanCenterEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Centre elevation, like azimuth, is passed through as a double.
				return transaction.GetScanCenterEl(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetScanDeltaAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The azimuth step is returned exactly as the backend reports it.
				return transaction.GetScanDeltaAz(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetScanDeltaEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The elevation step is passed through unchanged.
				return transaction.GetScanDeltaEl(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetScanNumAz(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The azimuth count is returned as an int without any cast.
				return transaction.GetScanNumAz(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetScanNumScannedLines(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Returns how many scanned lines the backend records for the result.
				return transaction.GetScanNumScannedLines(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetScanNumEl(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The elevation count is passed through as an int.
				return transaction.GetScanNumEl(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScanMode Transaction_GetScanMode(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Converted to the Thrift ScanMode; a result with no mode setting raises
				// ResourceMissingException, handled below.
				return Conversions.Convert(transaction.GetScanMode(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException)
			{
				// A missing scan mode is reported like a missing quality setting, as
				// ResourceMissingError with the detail only in the trace.
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Result {1} has no scan mode setting. Session {2}", this.MethodName(), resultId, sessionHandle);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScanSensitivity Transaction_GetScanSensitivitySetting(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The sensitivity setting is mapped through Conversions.Convert to the Thrift
				// ScanSensitivity.
				return Conversions.Convert(transaction.GetScanSensitivitySetting(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException)
			{
				// A result without a sensitivity setting is traced at Warning and surfaces as
				// ResourceMissingError.
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Result {1} has no sensitivity setting. Session {2}", this.MethodName(), resultId, sessionHandle);
				throw new ResourceMissingError();
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetScanIsDoubleScan(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The double-scan flag is the backend's boolean, returned unchanged.
				return transaction.GetScanIsDoubleScan(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetImageNoOfFiles(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Image getters share the scan getters' handler pair, so an identifier that is not
				// an image result is reported as InvalidParameterException if the backend raises
				// InvalidResourceException for it.
				return transaction.GetImageNoOfFiles(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateTime Transaction_GetImageCreationDate(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The image creation date is converted to the Thrift DateTime.
				return Conversions.Convert(transaction.GetImageCreationDate(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetImageCompensatorActive(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The compensator state recorded for the image is passed through as a boolean.
				return transaction.GetImageCompensatorActive(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetImageCenterAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Image centre azimuth is returned as the backend's double.
				return transaction.GetImageCenterAzimuth(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetImageCenterElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Image centre elevation is passed through unchanged.
				return transaction.GetImageCenterElevation(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetImageDeltaAzimuth(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The azimuth extent of the image is returned without conversion.
				return transaction.GetImageDeltaAzimuth(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetImageDeltaElevation(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The elevation extent is returned as reported.
				return transaction.GetImageDeltaElevation(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_GetImageResultName(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Returns the image-specific name, separate from the generic result name served by
				// Transaction_GetResultName.
				return transaction.GetImageResultName(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetImageWidth(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Image width is returned as an int as the backend stores it.
				return transaction.GetImageWidth(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetImageHeight(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// Image height is returned as an int, like the width.
				return transaction.GetImageHeight(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetImageAutoExposure(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The auto-exposure flag is the backend's boolean.
				return transaction.GetImageAutoExposure(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public double Transaction_GetImageExposureTimeMilliseconds(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The backend exposure time is read as TotalMilliseconds, which keeps fractions;
				// an exposure of a quarter second arrives as 250.0.
				return transaction.GetImageExposureTime(parsedProjectId, parsedResultId).TotalMilliseconds;
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetImageHdr(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The HDR flag is returned as the backend's boolean.
				return transaction.GetImageHdr(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WhiteBalance Transaction_GetImageWhiteBalance(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The white balance value is converted to the Thrift WhiteBalance type.
				return Conversions.Convert(transaction.GetImageWhiteBalance(parsedProjectId, parsedResultId));
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <inheritdoc />
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Transaction_GetImageExtCamera(long sessionHandle, long instanceHandle, string projectId, string resultId)
		{
			this.LogEntry();
			var session = this.GetSession(sessionHandle);
			var transaction = this.GetTransaction(session, instanceHandle);

			try
			{
				var parsedProjectId = Guid.Parse(projectId);
				var parsedResultId = Guid.Parse(resultId);

				// The external camera flag passes straight through.
				return transaction.GetImageExtCamera(parsedProjectId, parsedResultId);
			}
			catch (InvalidGuidException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (InvalidResourceException e)
			{
				this.Tracer.TraceEvent(TraceEventType.Warning, 0, "{0}: Invalid Resource, {1}. Session {2}", this.MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Gets a transaction.
		/// </summary>
		/// <param name="serverSideSession">The server side session.</param>
		/// <param name="transactionHandle">The transaction handle.</param>
		/// <returns>
		/// Instance of a <see cref="ITransaction"/>.
		/// </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private ITransaction GetTransaction(ServerSideSession serverSideSession, long transactionHandle)
		{
			// Find looks the handle up in the session's own transaction registry, so a handle
			// issued for another session is not found here.
			ITransaction transaction = serverSideSession.Transactions.Find(transactionHandle);
			if (transaction == null)
			{
				// A missing transaction is traced at Error level and reported as
				// InvalidHandleException with the offending handle set; every operation except
				// Release depends on this check.
				Tracer.TraceEvent(TraceEventType.Error, 0, "Bad transaction handle {0}", transactionHandle);
				var e = new InvalidHandleException();
				e.Handle = transactionHandle;
				throw e;
			}
			return transaction;
		}

		/// <summary>
		/// Returns every link of a project as a list of Thrift Link values, built in full before
		/// the reply is sent.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Collections.Generic.List<Link> Transaction_GetLinks(Int64 sessionHandle, Int64 instanceHandle, string projectId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			try
			{
				// Select with Conversions.Convert maps each backend link, and ToList forces that
				// mapping inside the try block; a project without links gives an empty list.
				return transaction.GetLinks(Guid.Parse(projectId)).Select(Conversions.Convert).ToList();
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Fetches the single link between two setups of a project.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Link Transaction_GetLink(Int64 sessionHandle, Int64 instanceHandle, string projectId, string fromSetupId, string toSetupId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			// In the link and bundle operations the identifiers are parsed before the try block,
			// so an exception from parsing here propagates untranslated; only failures of the
			// backend call reach the handlers.
			var parsedProjectId = Guid.Parse(projectId);
			var parsedFromSetupId = Guid.Parse(fromSetupId);
			var parsedToSetupId = Guid.Parse(toSetupId);

			try
			{
				// The link is looked up by its two setup endpoints, in the order given, and
				// converted to the Thrift Link.
				return Conversions.Convert(transaction.GetLink(parsedProjectId, parsedFromSetupId, parsedToSetupId));
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException e)
			{
				// A link that the backend reports as missing becomes ResourceMissingError, with
				// the backend message kept only in the trace.
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Resource Missing, {1}", MethodName(), e.Message);
				throw new ResourceMissingError();
			}
		}

		/// <summary>
		/// Creates a link between two setups with a numeric link type.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_AddLink(Int64 sessionHandle, Int64 instanceHandle, string projectId, string fromSetupId, string toSetupId, int type)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			var parsedFromSetupId = Guid.Parse(fromSetupId);
			var parsedToSetupId = Guid.Parse(toSetupId);

			try
			{
				// Casting an int to LinkType succeeds for any value, even one with no named
				// member, so 99 becomes (LinkType)99 and any range check is the backend's.
				transaction.AddLink(parsedProjectId, parsedFromSetupId, parsedToSetupId, (Alrinor.Scanning.Data.LinkType)type);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Deletes the link between two setups.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_DeleteLink(Int64 sessionHandle, Int64 instanceHandle, string projectId, string fromSetupId, string toSetupId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			var parsedFromSetupId = Guid.Parse(fromSetupId);
			var parsedToSetupId = Guid.Parse(toSetupId);
			try
			{
				// The link is identified only by its endpoints; a missing one is reported below as
				// ResourceMissingError.
				transaction.DeleteLink(parsedProjectId, parsedFromSetupId, parsedToSetupId);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Resource Missing, {1}", MethodName(), e.Message);
				throw new ResourceMissingError();
			}
		}

		/// <summary>
		/// Counts the links of a project.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetNumberOfLinksInProject(Int64 sessionHandle, Int64 instanceHandle, string projectId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			try
			{
				// The parsed project identifier goes to the backend and the count is returned
				// without conversion.
				return transaction.GetNumberOfLinksInProject(parsedProjectId);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Places an existing link, identified by its endpoints, into a bundle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_InsertLinkIntoBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId, string fromSetupId, string toSetupId, string bundleId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			Guid parsedProjectId = Guid.Parse(projectId);
			Guid parsedFromSetupId = Guid.Parse(fromSetupId);
			Guid parsedToSetupId = Guid.Parse(toSetupId);
			Guid parsedBundleId = Guid.Parse(bundleId);
			try
			{
				// Four identifiers are parsed ahead of this call; a link or bundle that does not
				// exist is mapped below to ResourceMissingError.
				transaction.InsertLinkIntoBundle(parsedProjectId, parsedFromSetupId, parsedToSetupId, parsedBundleId);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
			catch (ResourceMissingException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: Resource Missing, {1}", MethodName(), e.Message);
				throw new ResourceMissingError();
			}
		}

		/// <summary>
		/// Takes a link out of whatever bundle holds it; no bundle identifier is needed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_RemoveLinkFromBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId, string fromSetupId, string toSetupId)
		{
			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			Guid parsedProjectId = Guid.Parse(projectId);
			Guid parsedFromSetupId = Guid.Parse(fromSetupId);
			Guid parsedToSetupId = Guid.Parse(toSetupId);
			try
			{
				// Unlike the neighbouring link operations, the handler here is for
				// InvalidArgumentException.
				transaction.RemoveLinkFromBundle(parsedProjectId, parsedFromSetupId, parsedToSetupId);
			}
			catch(InvalidArgumentException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Creates a bundle and returns its identifier as text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public string Transaction_AddBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId, string name)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId =Guid.Parse(projectId);

			try
			{
				// The backend returns the new bundle's identifier; assigning it to a Guid variable
				// compiles only if it is a Guid or implicitly converts to one, and its string form
				// is what the client later passes as bundleId.
				var id = transaction.AddBundle(parsedProjectId, name);
				Guid guid = id;
				string result = guid.ToString();
				return result;
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Removes a bundle from the project.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_RemoveBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId, string bundleId)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			var parsedBundleId = Guid.Parse(bundleId);
			try
			{
				// Nothing is returned; success means the backend accepted the removal.
				transaction.RemoveBundle(parsedProjectId, parsedBundleId);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Fetches one bundle and converts it to the Thrift Bundle.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Bundle Transaction_GetBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId, string bundleId)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			var parsedBundleId = Guid.Parse(bundleId);
			try
			{
				// The conversion happens inside the try block so it is covered by the same handler
				// as the backend call.
				return Conversions.Convert(transaction.GetBundle(parsedProjectId, parsedBundleId));
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Renames a bundle; the name is passed to the backend unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Transaction_SetBundleName(Int64 sessionHandle, Int64 instanceHandle, string projectId, string bundleId, string name)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse(projectId);
			var parsedBundleId = Guid.Parse(bundleId);
			try
			{
				// No validation of the name happens at this layer.
				transaction.SetBundleName(parsedProjectId, parsedBundleId, name);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Returns all bundles of a project as a fully built list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public System.Collections.Generic.List<Bundle> Transaction_GetBundles(Int64 sessionHandle, Int64 instanceHandle, string projectId)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);
			var parsedProjectId = Guid.Parse(projectId);
			try
			{
				// ToList runs every conversion inside the try block; a project without bundles
				// yields an empty list.
				return transaction.GetBundles(parsedProjectId).Select(Conversions.Convert).ToList();
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Counts the bundles of a project.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public int Transaction_GetNumberOfBundlesInProject(Int64 sessionHandle, Int64 instanceHandle, string projectId)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);
			var parsedProjectId = Guid.Parse(projectId);
			try
			{
				// The count is returned as the backend reports it.
				return transaction.GetNumberOfBundlesInProject(parsedProjectId);
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}

		/// <summary>
		/// Lists the setups in one bundle through an enumerator handle rather than a list.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Int64 Transaction_GetSetupsInBundle(Int64 sessionHandle, Int64 instanceHandle, string projectId ,string bundleId)
		{

			LogEntry();

			ServerSideSession serverSideSession = GetSession(sessionHandle);

			ITransaction transaction = GetTransaction(serverSideSession, instanceHandle);

			var parsedProjectId = Guid.Parse (projectId);
			var parsedBundleId = Guid.Parse(bundleId);
			try
			{
				// The setup identifiers are requested as a sequence of strings for the given
				// bundle.
				IEnumerable<string> setupIds = transaction.GetSetupsInBundle(parsedProjectId, parsedBundleId);
				// Only the enumerator is registered, as with the other identifier listings, so
				// items are read when the client pages through the handle and errors raised then
				// do not pass through this handler.
				Int64 result = serverSideSession.StringEnumerators.Register(setupIds.GetEnumerator());
				return result;
			}
			catch (InvalidGuidException e)
			{
				Tracer.TraceEvent(TraceEventType.Verbose, 0, "{0}: {1}. Session {2}", MethodName(), e.Message, sessionHandle);
				var error = new InvalidParameterException();
				error.InvalidParameterDescription = e.Message;
				throw error;
			}
		}
	}
}

/*
 * Holds the four request parameters of the scanned-line count call and moves them to and from the
 * Thrift wire as fields 1 to 4: session handle, instance handle, project id and result id. Each
 * property setter raises its flag in __isset, and Write and ToString emit only flagged members. A
 * parameter that was never assigned is therefore left out of the message rather than sent as a
 * default. Read goes through the same setters, so a decoded object has flags for exactly the
 * fields that arrived.
 */
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc
{

	public partial class TransactionService
	{
		[System.Serializable]
		public class Transaction_GetScanNumScannedLines_args : Thrift.Protocol.TBase
		{

			/// <summary>
			/// Presence flags, one per parameter; all are false on a new object.
			/// </summary>
			[System.Serializable]
			public struct Isset
			{
				public bool sessionHandle;
				public bool instanceHandle;
				public bool projectId;
				public bool resultId;
			};
			private long _sessionHandle;

			public long SessionHandle
			{
				get
				{
					return _sessionHandle;
				}
				// Assigning any value, 0 included, marks the handle as present, so it will be
				// written.
				set
				{
					__isset.sessionHandle = true;
					this._sessionHandle = value;
				}
			}

			private long _instanceHandle;

			public long InstanceHandle
			{
				get
				{
					return _instanceHandle;
				}
				set
				{
					__isset.instanceHandle = true;
					this._instanceHandle = value;
				}
			}

			private string _projectId;

			public string ProjectId
			{
				get
				{
					return _projectId;
				}
				set
				{
					__isset.projectId = true;
					this._projectId = value;
				}
			}

			private string _resultId;

			public string ResultId
			{
				get
				{
					return _resultId;
				}
				set
				{
					__isset.resultId = true;
					this._resultId = value;
				}
			}

			/// <summary>
			/// The field is public and mutable, so a caller can clear a flag to drop a parameter
			/// from the next Write without touching its value.
			/// </summary>
			public Isset __isset;

			/// <summary>
			/// Reads fields until Stop; unknown IDs and wrong wire types are skipped, so an extra
			/// or retyped field from the peer does not break decoding and just leaves that
			/// parameter unflagged.
			/// </summary>
			public void Read(Thrift.Protocol.TProtocol iprot)
			{
				// Balanced by the decrement in finally, even when reading throws.
				iprot.IncrementRecursionDepth();
				try
				{
					TField field;
					iprot.ReadStructBegin();
					while (true)
					{
						field = iprot.ReadFieldBegin();
						if (field.Type == TType.Stop)
						{ 
							break;
						}
						switch (field.ID)
						{
							case 1:
							// Handles must arrive as I64; an I32 sent here would be skipped, not
							// widened.
							if (field.Type == TType.I64)
							{
								SessionHandle = iprot.ReadI64();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							case 2:
							if (field.Type == TType.I64)
							{
								InstanceHandle = iprot.ReadI64();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							case 3:
							if (field.Type == TType.String)
							{
								ProjectId = iprot.ReadString();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							case 4:
							if (field.Type == TType.String)
							{
								ResultId = iprot.ReadString();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							// Skip consumes the whole value of the unknown field, so the next
							// ReadFieldBegin starts at a field boundary.
							default: 
							Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							break;
						}
						iprot.ReadFieldEnd();
					}
					iprot.ReadStructEnd();
				}
				finally
				{
					iprot.DecrementRecursionDepth();
				}
			}

			public void Write(Thrift.Protocol.TProtocol oprot) {
				oprot.IncrementRecursionDepth();
				try
				{
					TStruct struc = new TStruct("Transaction_GetScanNumScannedLines_args");
					oprot.WriteStructBegin(struc);
					TField field = new TField();
					// The handles need only their flag, so an explicitly set 0 is still written.
					if (__isset.sessionHandle) {
						field.Name = "sessionHandle";
						field.Type = TType.I64;
						field.ID = 1;
						oprot.WriteFieldBegin(field);
						oprot.WriteI64(SessionHandle);
						oprot.WriteFieldEnd();
					}
					if (__isset.instanceHandle) {
						field.Name = "instanceHandle";
						field.Type = TType.I64;
						field.ID = 2;
						oprot.WriteFieldBegin(field);
						oprot.WriteI64(InstanceHandle);
						oprot.WriteFieldEnd();
					}
					// Strings need both a raised flag and a non-null value; assigning null to
					// ProjectId raises the flag yet writes nothing.
					if (ProjectId != null && __isset.projectId) {
						field.Name = "projectId";
						field.Type = TType.String;
						field.ID = 3;
						oprot.WriteFieldBegin(field);
						oprot.WriteString(ProjectId);
						oprot.WriteFieldEnd();
					}
					if (ResultId != null && __isset.resultId) {
						field.Name = "resultId";
						field.Type = TType.String;
						field.ID = 4;
						oprot.WriteFieldBegin(field);
						oprot.WriteString(ResultId);
						oprot.WriteFieldEnd();
					}
					// The Stop marker ends the struct; the receiving Read loop relies on it to
					// finish.
					oprot.WriteFieldStop();
					oprot.WriteStructEnd();
				}
				finally
				{
					oprot.DecrementRecursionDepth();
				}
			}

			/// <summary>
			/// Builds text such as Transaction_GetScanNumScannedLines_args(SessionHandle: 5,
			/// ResultId: r1), with a comma only before the second and later present members.
			/// </summary>
			public override string ToString() {
				StringBuilder __sb = new StringBuilder("Transaction_GetScanNumScannedLines_args(");
				bool __first = true;
				if (__isset.sessionHandle) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("SessionHandle: ");
					__sb.Append(SessionHandle);
				}
				if (__isset.instanceHandle) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("InstanceHandle: ");
					__sb.Append(InstanceHandle);
				}
				if (ProjectId != null && __isset.projectId) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("ProjectId: ");
					__sb.Append(ProjectId);
				}
				if (ResultId != null && __isset.resultId) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("ResultId: ");
					__sb.Append(ResultId);
				}
				__sb.Append(")");
				return __sb.ToString();
			}
		}
	}
}

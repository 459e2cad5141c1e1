/*
 * Packs the request for the elevation scan-count call and unpacks it from the wire. The request
 * has session and instance handles as I64 fields 1 and 2, and project and result ids as string
 * fields 3 and 4. Setters record presence in __isset, and Write and ToString consult those flags,
 * so only assigned parameters travel. Read mirrors Write and uses the same setters, leaving flags
 * raised for exactly the fields that were decoded.
 */
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc
{

	public partial class TransactionService
	{
		[System.Serializable]
		public class Transaction_GetScanNumEl_args : Thrift.Protocol.TBase
		{

			/// <summary>
			/// All flags start false; assignment through a property is the only thing in this class
			/// that raises them.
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
				// A handle value of 0 is treated as present once assigned here; presence is not
				// inferred from the value.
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
			/// A public field, so copying or clearing it directly changes which parameters the next
			/// Write emits.
			/// </summary>
			public Isset __isset;

			/// <summary>
			/// Consumes fields up to Stop in any order; a field whose type does not match its ID,
			/// or whose ID is not 1 to 4, is skipped whole, and a duplicate ID keeps the last
			/// value.
			/// </summary>
			public void Read(Thrift.Protocol.TProtocol iprot)
			{
				// The finally block undoes this increment, so an exception mid-read does not leave
				// the protocol's depth counter raised.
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
							// A string that arrives here sets ProjectId and its flag even when it
							// is empty.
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
							// Skipping rather than failing lets the message carry fields this
							// class does not know.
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
					TStruct struc = new TStruct("Transaction_GetScanNumEl_args");
					oprot.WriteStructBegin(struc);
					TField field = new TField();
					// The handles are written whenever flagged, so an assigned 0 still goes out.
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
					// Both checks are needed: a flagged but null string would have nothing to
					// write, so it is silently left out.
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
					// Ends the struct so the reading side's field loop stops.
					oprot.WriteFieldStop();
					oprot.WriteStructEnd();
				}
				finally
				{
					oprot.DecrementRecursionDepth();
				}
			}

			/// <summary>
			/// Produces, for example, Transaction_GetScanNumEl_args(SessionHandle: 7,
			/// InstanceHandle: 2), with the __first flag placing the separator before all but the
			/// first present member.
			/// </summary>
			public override string ToString() {
				StringBuilder __sb = new StringBuilder("Transaction_GetScanNumEl_args(");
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

/*
 * Models the reply to the elevation scan-count call as a Thrift struct. It holds either an int
 * count in field 0 or an error struct for a bad handle in field 1 or a bad parameter in field 2.
 * Property setters raise __isset flags, and Read goes through those setters. Write sends a single
 * member, chosen in a fixed priority order, so one flagged member per reply is the expected use.
 */
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc
{

	public partial class TransactionService
	{
		[System.Serializable]
		public class Transaction_GetScanNumEl_result : Thrift.Protocol.TBase
		{

			/// <summary>
			/// Presence flags; without them a count of 0 and an absent count would look the same.
			/// </summary>
			[System.Serializable]
			public struct Isset
			{
				public bool success;
				public bool invalidHandle;
				public bool invalidParameter;
			};
			private int _success;

			public int Success
			{
				get
				{
					return _success;
				}
				set
				{
					__isset.success = true;
					this._success = value;
				}
			}

			/// <summary>
			/// Null by default; assigning through the setter flags it even if the value is null.
			/// </summary>
			private InvalidHandleException _invalidHandle;

			public InvalidHandleException InvalidHandle
			{
				get
				{
					return _invalidHandle;
				}
				set
				{
					__isset.invalidHandle = true;
					this._invalidHandle = value;
				}
			}
			private InvalidParameterException _invalidParameter;

			public InvalidParameterException InvalidParameter
			{
				get
				{
					return _invalidParameter;
				}
				set
				{
					__isset.invalidParameter = true;
					this._invalidParameter = value;
				}
			}

			public Isset __isset;

			/// <summary>
			/// Field 0 is read only as I32 and fields 1 and 2 only as structs; other types and
			/// unknown IDs are skipped. Receiving several fields leaves several flags raised.
			/// </summary>
			public void Read(Thrift.Protocol.TProtocol iprot)
			{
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
							case 0:
							if (field.Type == TType.I32)
							{
								Success = iprot.ReadI32();
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							case 1:
							if (field.Type == TType.Struct)
							{
								InvalidHandle = new InvalidHandleException();
								InvalidHandle.Read(iprot);
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
							case 2:
							if (field.Type == TType.Struct)
							{
								// Allocated before its own Read so the nested error struct is
								// decoded into it, one level deeper.
								InvalidParameter = new InvalidParameterException();
								InvalidParameter.Read(iprot);
							}
							else
							{
								Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
							}
							break;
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

			/// <summary>
			/// Emits only the first flagged member in the order success, invalidHandle,
			/// invalidParameter. For example, with success and invalidParameter both flagged, only
			/// the count is written.
			/// </summary>
			public void Write(Thrift.Protocol.TProtocol oprot) {
				oprot.IncrementRecursionDepth();
				try
				{
					TStruct struc = new TStruct("Transaction_GetScanNumEl_result");
					oprot.WriteStructBegin(struc);
					TField field = new TField();
					
					if (this.__isset.success == true)
					{
						field.Name = "Success";
						field.Type = TType.I32;
						field.ID = 0;
						oprot.WriteFieldBegin(field);
						oprot.WriteI32(Success);
						oprot.WriteFieldEnd();
					}
					else if (this.__isset.invalidHandle == true)
					{
						// If this error is flagged but null, the struct ends with no fields,
						// because the else-if chain does not go on to invalidParameter.
						if (InvalidHandle != null)
						{
							field.Name = "InvalidHandle";
							field.Type = TType.Struct;
							field.ID = 1;
							oprot.WriteFieldBegin(field);
							InvalidHandle.Write(oprot);
							oprot.WriteFieldEnd();
						}
					}
					else if (this.__isset.invalidParameter == true)
					{
						if (this.InvalidParameter != null) {
							field.Name = "InvalidParameter";
							field.Type = TType.Struct;
							field.ID = 2;
							oprot.WriteFieldBegin(field);
							InvalidParameter.Write(oprot);
							oprot.WriteFieldEnd();
						}     
					}   
					// The Stop marker is written in every case, so even an empty reply is a
					// well-formed struct.
					oprot.WriteFieldStop();
					oprot.WriteStructEnd();
				}
				finally
				{
					oprot.DecrementRecursionDepth();
				}
			}

			/// <summary>
			/// Shows every flagged non-null member, so its output can differ from what Write would
			/// send.
			/// </summary>
			public override string ToString() {
				StringBuilder __sb = new StringBuilder("Transaction_GetScanNumEl_result(");
				bool __first = true;
				if (__isset.success) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("Success: ");
					__sb.Append(Success);
				}
				if (InvalidHandle != null && __isset.invalidHandle) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("InvalidHandle: ");
					__sb.Append(InvalidHandle== null ? "<null>" : InvalidHandle.ToString());
				}
				if (InvalidParameter != null && __isset.invalidParameter) {
					if(!__first) { __sb.Append(", "); }
					__first = false;
					__sb.Append("InvalidParameter: ");
					__sb.Append(InvalidParameter== null ? "<null>" : InvalidParameter.ToString());
				}
				__sb.Append(")");
				return __sb.ToString();
			}
		}
	}
}

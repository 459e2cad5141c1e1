/*
 * Carries the reply to an azimuth scan-count request over Thrift. The reply is an int count in
 * field 0 or one of two error structs in fields 1 and 2. Read fills Success, InvalidHandle and
 * InvalidParameter from the wire. Write emits at most one of them, picked by the __isset flags, so
 * the sender sets exactly one member before writing.
 */
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc
{

	public partial class TransactionService
	{
		[System.Serializable]
		public partial class Transaction_GetScanNumAz_result : Thrift.Protocol.TBase
		{

			/// <summary>
			/// One flag per member; Write and ToString consult these rather than the values, so an
			/// unset count is never mistaken for a real result of 0.
			/// </summary>
			[System.Serializable]
			public struct Isset
			{
				public bool success;
				public bool invalidHandle;
				public bool invalidParameter;
			};

			/// <summary>
			/// Loops over fields until the Stop marker, so fields may arrive in any order; a field
			/// with an unknown ID or a mismatched wire type is skipped rather than rejected, and a
			/// repeated ID overwrites the earlier value.
			/// </summary>
			public void Read(Thrift.Protocol.TProtocol iprot)
			{
				// The matching decrement sits in the finally block, which keeps the protocol's
				// depth counter balanced when a nested read throws.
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
								// A fresh exception object is created first and then fills itself
								// from the stream, one nesting level deeper.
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

			public void Write(Thrift.Protocol.TProtocol oprot) {
				oprot.IncrementRecursionDepth();
				try
				{
					TStruct struc = new TStruct("Transaction_GetScanNumAz_result");
					oprot.WriteStructBegin(struc);
					TField field = new TField();
					
					// The branches form a priority chain: a set success flag wins over both error
					// flags. For example, with success unset, invalidHandle set and InvalidHandle
					// null, no field is written and the invalidParameter branch is not tried.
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
					oprot.WriteFieldStop();
					oprot.WriteStructEnd();
				}
				finally
				{
					oprot.DecrementRecursionDepth();
				}
			}

			/// <summary>
			/// Lists every flagged member, so unlike Write it can show a count and an error
			/// together.
			/// </summary>
			public override string ToString() {
				StringBuilder __sb = new StringBuilder("Transaction_GetScanNumAz_result(");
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

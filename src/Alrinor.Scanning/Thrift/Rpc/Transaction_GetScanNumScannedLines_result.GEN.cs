/*
 * Represents the reply to the scanned-line count call. It holds either an int count as field 0, an
 * InvalidHandleException as field 1, or an InvalidParameterException as field 2. Setters raise the
 * matching __isset flag, and Read decodes through those setters. Write sends a single member
 * chosen by flag priority, so the client inspects the flags to tell a count from an error.
 */
using System.Text;
using Thrift.Protocol;

namespace Thrift.Rpc
{

	public partial class TransactionService
	{
		[System.Serializable]
		public class Transaction_GetScanNumScannedLines_result : Thrift.Protocol.TBase
		{

			/// <summary>
			/// The flags are what tell a real count of 0 apart from an unset Success, whose getter
			/// also returns 0.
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
			/// Stays null until it is set or decoded; the setter flags presence even when it is
			/// given null.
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
			/// Field 0 must be I32, and fields 1 and 2 must be structs; anything else, and any
			/// unknown ID, is skipped. If both a count and an error arrive, both end up flagged,
			/// and a later Write keeps just the count.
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
								// The exception object is allocated before its own Read, so the
								// nested struct can be decoded into it.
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
					// Runs whether the loop ends at Stop or by an exception, so the depth counter
					// stays balanced.
					iprot.DecrementRecursionDepth();
				}
			}

			/// <summary>
			/// Walks success, then invalidHandle, then invalidParameter, and writes only the first
			/// flagged one. A flagged error whose object is null produces a struct with no fields,
			/// because the later branches are not tried.
			/// </summary>
			public void Write(Thrift.Protocol.TProtocol oprot) {
				oprot.IncrementRecursionDepth();
				try
				{
					TStruct struc = new TStruct("Transaction_GetScanNumScannedLines_result");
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
			/// Unlike Write, this lists every flagged non-null member, so it can show a count and
			/// an error together.
			/// </summary>
			public override string ToString() {
				StringBuilder __sb = new StringBuilder("Transaction_GetScanNumScannedLines_result(");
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

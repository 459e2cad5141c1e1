#pragma warning disable 1591
namespace Thrift.Rpc {

    public partial class TransactionService {
	/// <summary>
	/// Argument class for Transaction_GetProjectDescription
	/// </summary>
	public partial class Transaction_GetProjectDescription_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// Fills the properties from the stream, where fields may arrive in any order, each tagged
	    /// with an ID and a wire type, until the Stop marker. An absent field keeps its default and
	    /// its Isset flag stays false, so a caller can tell an omitted handle from a handle of 0.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Read (Thrift.Protocol.TProtocol iprot)
	    {
		// Raising the depth first lets the protocol reject nesting past its limit. The finally
		// block lowers it again even when a read throws, so a failed message does not leave the
		// counter raised for the next one.
		iprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TField field;
		    iprot.ReadStructBegin();
		    while (true)
		    {
			// Each pass consumes one field header. Stop carries no ID or payload, which is why it
			// is tested before the switch.
			field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
			  // ID 1 is the session handle. The value is taken only when the wire type is I64, so
			  // a peer sending a string under ID 1 has it skipped, and SessionHandle stays unset
			  // with its flag false.
			  case 1:
			    if (field.Type == Thrift.Protocol.TType.I64) {
				SessionHandle = iprot.ReadI64();
			    } else { 
				// Skip consumes the whole mismatched value, including any nested containers, so
				// the stream stays aligned on the next field header.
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
			  // ID 3 is the project id, accepted only as a string.
			  case 3:
			    if (field.Type == Thrift.Protocol.TType.String) {
				ProjectId = iprot.ReadString();
			    } else { 
				Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    }
			    break;
			  // Unknown IDs, such as a field added by a newer peer, are skipped rather than
			  // treated as errors.
			  default: 
			    Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    break;
			}
			// ReadFieldEnd closes every field, whether it was read or skipped, before the next
			// header is requested.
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
	    /// One flag per field, raised by the property setters. Long fields have no null, so these
	    /// flags are the only record of whether a value was supplied.
	    /// </summary>
	    [System.Serializable]
	    public struct Isset {
		public bool sessionHandle;
		public bool instanceHandle;
		public bool projectId;
	    }
	    
	    /// <summary>
	    /// Emits only flagged fields, in ascending ID order, then the Stop marker that the matching
	    /// Read loop waits for. The attribute keeps the JIT from inlining this method, so it keeps
	    /// its own stack frame.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Write (Thrift.Protocol.TProtocol oprot) {
		oprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetProjectDescription_args");
		    oprot.WriteStructBegin(struc);
		    // One TField is reused for every field. Name, Type and ID are all overwritten before
		    // each WriteFieldBegin, so nothing carries over from one field to the next.
		    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		    if (__isset.sessionHandle) {
			field.Name = "sessionHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(SessionHandle);
			oprot.WriteFieldEnd();
		    }
		    if (__isset.instanceHandle) {
			field.Name = "instanceHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(InstanceHandle);
			oprot.WriteFieldEnd();
		    }
		    // A string goes out only when it is both flagged and non-null. Assigning null through
		    // the setter raises the flag, yet the field is then left off the wire as if it had
		    // never been set.
		    if (ProjectId != null && __isset.projectId) {
			field.Name = "projectId";
			field.Type = Thrift.Protocol.TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(ProjectId);
			oprot.WriteFieldEnd();
		    }
		    // The Stop marker ends the field list. Without it, the reader's loop would go on into
		    // whatever follows in the stream.
		    oprot.WriteFieldStop();
		    oprot.WriteStructEnd();
		}
		finally
		{
		    oprot.DecrementRecursionDepth();
		}
	    }
	    
	    /// <summary>
	    /// Lists the flagged fields in ID order. For example, with SessionHandle 5 and ProjectId
	    /// "p" set and InstanceHandle unset, it returns
	    /// "Transaction_GetProjectDescription_args(SessionHandle: 5, ProjectId: p)".
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetProjectDescription_args(");
		// __first suppresses the separator before the first printed field, so no leading comma
		// appears whichever fields are missing.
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
		// A null ProjectId is omitted even when flagged, matching what Write sends.
		if (ProjectId != null && __isset.projectId) {
		    if(!__first) { __sb.Append(", "); }
		    __first = false;
		    __sb.Append("ProjectId: ");
		    __sb.Append(ProjectId);
		}
		__sb.Append(")");
		return __sb.ToString();
	    }

	}


	/// <summary>
	/// Result class for Transaction_GetProjectDescription
	/// </summary>
	[System.Serializable]
	public class Transaction_GetProjectDescription_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// Field 0 holds the string return value, and fields 1 and 2 hold the two declared
	    /// exceptions. Each exception is a nested struct that reads itself from the same protocol,
	    /// so the depth raised here also covers its nesting.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Read (Thrift.Protocol.TProtocol iprot)
	    {
		iprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TField field;
		    iprot.ReadStructBegin();
		    while (true)
		    {
			field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
			  // ID 0 carries the description on success. A reply reporting an error sends one of
			  // the exception fields instead.
			  case 0:
			    if (field.Type == Thrift.Protocol.TType.String) {
				Success = iprot.ReadString();
			    } else { 
				Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    }
			    break;
			  case 1:
			    if (field.Type == Thrift.Protocol.TType.Struct) {
				// A fresh exception object is created for each reply before its body is read.
				// Assigning it through the property raises the invalidHandle flag.
				InvalidHandle = new InvalidHandleException();
				InvalidHandle.Read(iprot);
			    } else { 
				Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    }
			    break;
			  case 2:
			    if (field.Type == Thrift.Protocol.TType.Struct) {
				InvalidParameter = new InvalidParameterException();
				InvalidParameter.Read(iprot);
			    } else { 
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
	    /// Tracks which of the three alternative outcomes has been assigned.
	    /// </summary>
	    [System.Serializable]
	    public struct Isset {
		public bool success;
		public bool invalidHandle;
		public bool invalidParameter;
	    }

	    /// <summary>
	    /// The backing fields start as null. They are reached through the properties below so that
	    /// every assignment also raises its flag.
	    /// </summary>
	    private string _success;
	    private InvalidHandleException _invalidHandle;
	    private InvalidParameterException _invalidParameter;
	    
	    /// <summary>
	    /// Setting Success raises its flag even when the value is null.
	    /// </summary>
	    public string Success {
		get {
		    return _success;
		}
		set {
		    __isset.success = true;
		    this._success = value;
		}
	    }
	    
	    public InvalidHandleException InvalidHandle {
		get {
		    return _invalidHandle;
		}
		set {
		    __isset.invalidHandle = true;
		    this._invalidHandle = value;
		}
	    }
	    
	    public InvalidParameterException InvalidParameter {
		get {
		    return _invalidParameter;
		}
		set {
		    __isset.invalidParameter = true;
		    this._invalidParameter = value;
		}
	    }
	    
	    /// <summary>
	    /// The flags are a public field, so callers can also clear or set them directly without
	    /// touching the values.
	    /// </summary>
	    public Isset __isset;
	    
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public Transaction_GetProjectDescription_result() {
	    }
	    
	    /// <summary>
	    /// The else-if chain writes at most one field, trying Success first, then InvalidHandle,
	    /// then InvalidParameter. If both Success and InvalidHandle are flagged, only Success goes
	    /// out.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Write(Thrift.Protocol.TProtocol oprot) {
		oprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetProjectDescription_result");
		    oprot.WriteStructBegin(struc);
		    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		    
		    if (this.__isset.success) {
			if (Success != null) {
			    field.Name = "Success";
			    field.Type = Thrift.Protocol.TType.String;
			    field.ID = 0;
			    oprot.WriteFieldBegin(field);
			    oprot.WriteString(Success);
			    oprot.WriteFieldEnd();
			}
		    } else if (this.__isset.invalidHandle){
			if (InvalidHandle != null) {
			    field.Name = "InvalidHandle";
			    field.Type = Thrift.Protocol.TType.Struct;
			    field.ID = 1;
			    oprot.WriteFieldBegin(field);
			    // The exception writes its own struct body between this field's begin and end
			    // markers.
			    InvalidHandle.Write(oprot);
			    oprot.WriteFieldEnd();
			}
		    } else if (this.__isset.invalidParameter){
			if (InvalidParameter != null) {
			    field.Name = "InvalidParameter";
			    field.Type = Thrift.Protocol.TType.Struct;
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
	    /// Unlike Write, this lists every flagged non-null member. A result with both Success and
	    /// InvalidHandle set therefore shows both, separated by a comma.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetProjectDescription_result(");
		bool __first = true;
		if (Success != null && __isset.success) {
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


	/// <summary>
	/// Argument class for Transaction_SetProjectDescription
	/// </summary>
	[System.Serializable]
	public class Transaction_SetProjectDescription_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// Follows the same loop as the other argument readers, with a fourth field, ID 4, that
	    /// holds the new description as a string.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Read (Thrift.Protocol.TProtocol iprot)
	    {
		iprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TField field;
		    iprot.ReadStructBegin();
		    while (true)
		    {
			field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
			  case 1:
			    if (field.Type == Thrift.Protocol.TType.I64) {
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
			  case 3:
			    if (field.Type == Thrift.Protocol.TType.String) {
				ProjectId = iprot.ReadString();
			    } else { 
				Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    }
			    break;
			  // ID 4 is the description. A non-string value under this ID is skipped, and the
			  // description stays unset.
			  case 4:
			    if (field.Type == Thrift.Protocol.TType.String) {
				Description = iprot.ReadString();
			    } else { 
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
	    /// Four flags, one per argument, each raised only by its setter.
	    /// </summary>
	    [System.Serializable]
	    public struct Isset {
		public bool sessionHandle;
		public bool instanceHandle;
		public bool projectId;
		public bool description;
	    }

	    /// <summary>
	    /// The backing fields default to 0 and null. Assigning them directly from inside the class
	    /// would bypass the flags and leave the values off the wire.
	    /// </summary>
	    private long _sessionHandle;
	    private long _instanceHandle;
	    private string _projectId;
	    private string _description;
	    
	    
	    public Isset __isset;
	    
	    /// <summary>
	    /// Any assignment, including 0, marks the handle as supplied, so Write then sends it.
	    /// </summary>
	    public long SessionHandle {
		get {
		    return _sessionHandle;
		}
		set {
		    __isset.sessionHandle = true;
		    this._sessionHandle = value;
		}
	    }
	    
	    public long InstanceHandle {
		get {
		    return _instanceHandle;
		}
		set {
		    __isset.instanceHandle = true;
		    this._instanceHandle = value;
		}
	    }
	    
	    public string ProjectId {
		get {
		    return _projectId;
		}
		set {
		    __isset.projectId = true;
		    this._projectId = value;
		}
	    }
	    
	    public string Description {
		get {
		    return _description;
		}
		set {
		    __isset.description = true;
		    this._description = value;
		}
	    }
	    
	    /// <summary>
	    /// The constructor sets nothing. A new instance has every flag false, and Write emits only
	    /// the Stop marker until properties are assigned.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public Transaction_SetProjectDescription_args() {
	    }
	    
	    /// <summary>
	    /// Writes up to four fields in ID order, each only when flagged. A reader that receives
	    /// fewer fields simply leaves the rest unset.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Write (Thrift.Protocol.TProtocol oprot) {
		oprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_SetProjectDescription_args");
		    oprot.WriteStructBegin(struc);
		    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		    if (__isset.sessionHandle) {
			field.Name = "sessionHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(SessionHandle);
			oprot.WriteFieldEnd();
		    }
		    if (__isset.instanceHandle) {
			field.Name = "instanceHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(InstanceHandle);
			oprot.WriteFieldEnd();
		    }
		    if (ProjectId != null && __isset.projectId) {
			field.Name = "projectId";
			field.Type = Thrift.Protocol.TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(ProjectId);
			oprot.WriteFieldEnd();
		    }
		    // Only null is dropped. An empty description is flagged and non-null, so it is sent
		    // and can replace an existing description with an empty one.
		    if (Description != null && __isset.description) {
			field.Name = "description";
			field.Type = Thrift.Protocol.TType.String;
			field.ID = 4;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(Description);
			oprot.WriteFieldEnd();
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
	    /// Prints the flagged arguments in ID order. With all four set, for example to 1, 2, "p"
	    /// and "d", it yields "Transaction_SetProjectDescription_args(SessionHandle: 1,
	    /// InstanceHandle: 2, ProjectId: p, Description: d)".
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_SetProjectDescription_args(");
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
		if (Description != null && __isset.description) {
		    if(!__first) { __sb.Append(", "); }
		    __first = false;
		    __sb.Append("Description: ");
		    __sb.Append(Description);
		}
		__sb.Append(")");
		return __sb.ToString();
	    }

	}


	/// <summary>
	/// Result class for Transaction_SetProjectDescription
	/// </summary>
	[System.Serializable]
	public class Transaction_SetProjectDescription_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// No ID 0 is handled, because this call returns no value. A successful reply is an empty
	    /// struct, and only IDs 1 and 2 carry exceptions. Anything else is skipped.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Read (Thrift.Protocol.TProtocol iprot)
	    {
		iprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TField field;
		    iprot.ReadStructBegin();
		    while (true)
		    {
			field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
			  // ID 1 reads an InvalidHandleException struct in place, and its setter raises the
			  // matching flag.
			  case 1:
			    if (field.Type == Thrift.Protocol.TType.Struct) {
				InvalidHandle = new InvalidHandleException();
				InvalidHandle.Read(iprot);
			    } else { 
				Thrift.Protocol.TProtocolUtil.Skip(iprot, field.Type);
			    }
			    break;
			  case 2:
			    if (field.Type == Thrift.Protocol.TType.Struct) {
				InvalidParameter = new InvalidParameterException();
				InvalidParameter.Read(iprot);
			    } else { 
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
	    /// Two flags only. A result with both false stands for success.
	    /// </summary>
	    [System.Serializable]
	    public struct Isset {
		public bool invalidHandle;
		public bool invalidParameter;
	    }

	    private InvalidHandleException _invalidHandle;
	    private InvalidParameterException _invalidParameter;
	    
	    public InvalidHandleException InvalidHandle {
		get {
		    return _invalidHandle;
		}
		set {
		    __isset.invalidHandle = true;
		    this._invalidHandle = value;
		}
	    }
	    
	    public InvalidParameterException InvalidParameter {
		get {
		    return _invalidParameter;
		}
		set {
		    __isset.invalidParameter = true;
		    this._invalidParameter = value;
		}
	    }
	    
	    public Isset __isset;
	    
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public Transaction_SetProjectDescription_result() {
	    }
	    
	    /// <summary>
	    /// When neither flag is set, the struct holds only Stop, and that is how a completed update
	    /// is reported. InvalidHandle takes precedence over InvalidParameter when both are flagged.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Write(Thrift.Protocol.TProtocol oprot) {
		oprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_SetProjectDescription_result");
		    oprot.WriteStructBegin(struc);
		    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		    
		    if (this.__isset.invalidHandle){
			if (InvalidHandle != null) {
			    field.Name = "InvalidHandle";
			    field.Type = Thrift.Protocol.TType.Struct;
			    field.ID = 1;
			    oprot.WriteFieldBegin(field);
			    InvalidHandle.Write(oprot);
			    oprot.WriteFieldEnd();
			}
		    } else if (this.__isset.invalidParameter){
			if (InvalidParameter != null) {
			    field.Name = "InvalidParameter";
			    field.Type = Thrift.Protocol.TType.Struct;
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
	    /// A successful result prints as "Transaction_SetProjectDescription_result()", since
	    /// neither exception is set.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_SetProjectDescription_result(");
		bool __first = true;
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


	/// <summary>
	/// Argument class for Transaction_GetProjectCreationTime
	/// </summary>
	[System.Serializable]
	public class Transaction_GetProjectCreationTime_args : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// Reads the same three arguments as the description query, with ID 1 and ID 2 as I64
	    /// handles and ID 3 as a string. Mismatched or unknown fields are skipped.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Read (Thrift.Protocol.TProtocol iprot)
	    {
		iprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TField field;
		    iprot.ReadStructBegin();
		    while (true)
		    {
			field = iprot.ReadFieldBegin();
			if (field.Type == Thrift.Protocol.TType.Stop) { 
				break;
			}
			switch (field.ID)
			{
			  case 1:
			    if (field.Type == Thrift.Protocol.TType.I64) {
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
			  case 3:
			    if (field.Type == Thrift.Protocol.TType.String) {
				ProjectId = iprot.ReadString();
			    } else { 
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
	    /// Flags for the three arguments. Both handles are longs and need these flags to show they
	    /// were supplied.
	    /// </summary>
	    [System.Serializable]
	    public struct Isset {
		public bool sessionHandle;
		public bool instanceHandle;
		public bool projectId;
	    }

	    /// <summary>
	    /// The handles default to 0 and the project id to null until a setter or Read assigns them.
	    /// </summary>
	    private long _sessionHandle;
	    private long _instanceHandle;
	    private string _projectId;
	    
	    
	    public Isset __isset;
	    
	    public long SessionHandle {
		get {
		    return _sessionHandle;
		}
		set {
		    __isset.sessionHandle = true;
		    this._sessionHandle = value;
		}
	    }
	    
	    public long InstanceHandle {
		get {
		    return _instanceHandle;
		}
		set {
		    __isset.instanceHandle = true;
		    this._instanceHandle = value;
		}
	    }
	    
	    public string ProjectId {
		get {
		    return _projectId;
		}
		set {
		    __isset.projectId = true;
		    this._projectId = value;
		}
	    }
	    
	    /// <summary>
	    /// The constructor leaves all flags false, so an unfilled instance serializes as an empty
	    /// struct.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public Transaction_GetProjectCreationTime_args() {
	    }
	    
	    /// <summary>
	    /// Sends each flagged argument in ID order, with the project id also requiring a non-null
	    /// value, and then the Stop marker.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public void Write (Thrift.Protocol.TProtocol oprot) {
		oprot.IncrementRecursionDepth();
		try {
		    Thrift.Protocol.TStruct struc = new Thrift.Protocol.TStruct("Transaction_GetProjectCreationTime_args");
		    oprot.WriteStructBegin(struc);
		    Thrift.Protocol.TField field = new Thrift.Protocol.TField();
		    if (__isset.sessionHandle) {
			field.Name = "sessionHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 1;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(SessionHandle);
			oprot.WriteFieldEnd();
		    }
		    if (__isset.instanceHandle) {
			field.Name = "instanceHandle";
			field.Type = Thrift.Protocol.TType.I64;
			field.ID = 2;
			oprot.WriteFieldBegin(field);
			oprot.WriteI64(InstanceHandle);
			oprot.WriteFieldEnd();
		    }
		    if (ProjectId != null && __isset.projectId) {
			field.Name = "projectId";
			field.Type = Thrift.Protocol.TType.String;
			field.ID = 3;
			oprot.WriteFieldBegin(field);
			oprot.WriteString(ProjectId);
			oprot.WriteFieldEnd();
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
	    /// Prints only flagged fields. With nothing set, the result is
	    /// "Transaction_GetProjectCreationTime_args()".
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public override string ToString() {
		System.Text.StringBuilder __sb = new System.Text.StringBuilder("Transaction_GetProjectCreationTime_args(");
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
		__sb.Append(")");
		return __sb.ToString();
	    }
	    
	}


	/// <summary>
	/// Result class for Transaction_GetProjectCreationTime
	/// </summary>
	[System.Serializable]
	public partial class Transaction_GetProjectCreationTime_result : Thrift.Protocol.TBase, Thrift.Protocol.TAbstractBase
	{
	    /// <summary>
	    /// _success is the Thrift DateTime struct. Callers check __isset.success to know whether a
	    /// time was returned.
	    /// </summary>
	    private DateTime _success;
	    private InvalidHandleException _invalidHandle;
	    private InvalidParameterException _invalidParameter;
	    
	    /// <summary>
	    /// Assigning any time raises the success flag. That flag alone marks the time as returned.
	    /// </summary>
	    public DateTime Success {
		get {
		    return _success;
		}
		set {
		    __isset.success = true;
		    this._success = value;
		}
	    }
	    
	    /// <summary>
	    /// Setting an exception raises its flag. A reply normally carries either this,
	    /// InvalidParameter, or a Success time.
	    /// </summary>
	    public InvalidHandleException InvalidHandle {
		get {
		    return _invalidHandle;
		}
		set {
		    __isset.invalidHandle = true;
		    this._invalidHandle = value;
		}
	    }
	    
	    public InvalidParameterException InvalidParameter {
		get {
		    return _invalidParameter;
		}
		set {
		    __isset.invalidParameter = true;
		    this._invalidParameter = value;
		}
	    }
	    
	    /// <summary>
	    /// Public flags shared by the three properties above. They report which outcome the result
	    /// holds.
	    /// </summary>
	    public Isset __isset;
	    
	    /// <summary>
	    /// Starts with every flag false and Success null until the result is read or assigned.
	    /// </summary>
	    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    public Transaction_GetProjectCreationTime_result() {
	    }
	    
	}

    
    }

}

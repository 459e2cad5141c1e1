// The generated files import ms706 (the former C# namespace of the Thrift IDL output, now Thrift.Rpc) and
// the runtime's Thrift.Collections, from which they use nothing; declaring both lets those imports resolve.
namespace ms706 { }
namespace Thrift.Collections { }

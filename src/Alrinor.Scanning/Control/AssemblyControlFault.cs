/*
 * Carries an exception's message and stack trace as a data contract so both strings can be
 * serialized. Its private setters are filled only by the constructor and by deserialization.
 */
using Alrinor.Scanning.GeoAssembly;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace Alrinor.Scanning.Control
{
    [DataContract]
    public class AssemblyControlFault
    {
        [DataMember]
        public string Message { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [DataMember]
        public string StackTrace { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AssemblyControlFault(string message, string stackTrace)
        {
            this.Message = message;
            this.StackTrace = stackTrace;
        }
    }
}

/*
 * Exception that carries an integer ErrorCode beside its message; the setter is private, so only
 * the constructor sets the code.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    public class KinModuleException : Exception
    {
        public int ErrorCode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KinModuleException(int errorCode, string message)
            : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}

/*
 * An exception that carries an integer error code and repeats that code in its message text.
 */
using System;
using System.Runtime.CompilerServices;

namespace ModuleErrors
{
    class ModuleException : Exception
    {
        /// <summary>
        /// Holds the same number as the message, so code 42 gives the message "ModuleError: 42".
        /// </summary>
        public readonly int ErrorCode;

        /// <summary>
        /// Stops the JIT from inlining this constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleException(int errorCode) : base(string.Format("ModuleError: {0}", errorCode))
        {
            ErrorCode = errorCode;
        }
    }    
}

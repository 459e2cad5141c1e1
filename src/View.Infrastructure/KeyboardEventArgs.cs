/*
 * Carries the single character produced by a key press, including the control characters 8 for
 * backspace and 10 for return.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Contains all event informations on a keyboard event.
    /// </summary>
    public class KeyboardEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="KeyboardEventArgs"/> class.
        /// </summary>
        /// <param name="key">The Key of the event.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyboardEventArgs(char key)
        {
            // The character is stored as given, with no mapping or validation.
            this.Key = key;
        }

        /// <summary>
        /// Gets or sets the key of the event.
        /// </summary>
        /// <value>A value that specifies the key of the event.</value>
        public char Key
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            // The setter is public, and all handlers share one args instance, so a handler that
            // changes Key changes what later handlers see.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}

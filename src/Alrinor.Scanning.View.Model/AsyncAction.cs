/*
 * Runs a parameterless command on a background task through the queue in AsyncActionBase, and
 * offers static Create factories for the variants with zero to four parameters. Create and the
 * constructor only store the command and pass the return and exception callbacks to the base, so
 * nothing runs until Call. Call offers the command to AddCommand, which applies the pending-call
 * policy, and starts queue processing only when the command was accepted.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
	public class AsyncAction
        : AsyncActionBase
    {
        private readonly Action command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncAction Create(Action command, Action onReturn = null, Action <Exception> onException = null)
        {
            return new AsyncAction(command, onReturn, onException);
        }

        /// <summary>
        /// From one parameter upward the factories have no default for onReturn, though null may
        /// still be passed; only onException defaults to null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncAction<TParam1> Create<TParam1>(Action<TParam1> command, Action onReturn, Action<Exception> onException = null)
        {
            return new AsyncAction<TParam1>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncAction<TParam1, TParam2> Create<TParam1, TParam2>(Action<TParam1, TParam2> command, Action onReturn, Action<Exception> onException = null)
        {
            return new AsyncAction<TParam1, TParam2>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncAction<TParam1, TParam2, TParam3> Create<TParam1, TParam2, TParam3>(Action<TParam1, TParam2, TParam3> command, Action onReturn, Action<Exception> onException = null)
        {
            return new AsyncAction<TParam1, TParam2, TParam3>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncAction<TParam1, TParam2, TParam3, TParam4> Create<TParam1, TParam2, TParam3, TParam4>(Action<TParam1, TParam2, TParam3, TParam4> command, Action onReturn, Action<Exception> onException = null)
        {
            return new AsyncAction<TParam1, TParam2, TParam3, TParam4>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncAction(Action command, Action onReturn = null, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        /// <summary>
        /// Each Call queues the same stored command again; a rejected call returns CallRejected
        /// without starting anything.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call()
        {
            CallAcceptance callAcceptance = AddCommand(command);

            // process when we don't already have a valid callAcceptance for a previously executed method
            if (callAcceptance == CallAcceptance.CallQueued || callAcceptance == CallAcceptance.PreviousCallOverwritten)
            {
                ProcessCommandQueue();
            }

            return callAcceptance;
        }
    }
}

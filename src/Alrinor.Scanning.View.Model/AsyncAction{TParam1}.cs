/*
 * Queues a command that takes one argument. Call binds the argument into a closure for
 * AsyncActionBase, which runs accepted calls one after another on a background task.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    public class AsyncAction<TParam1>
        : AsyncActionBase

    {
        private readonly Action<TParam1> command;

        /// <summary>
        /// Unlike the other parameterised variants, this constructor gives onReturn a default of
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncAction(Action<TParam1> command, Action onReturn = null, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1)
        {
            // The argument is captured at call time, not when the command runs.
            CallAcceptance callAcceptance = AddCommand(() => command(param1));

            // process when we don't already have a valid callAcceptance for a previously executed method
            if (callAcceptance == CallAcceptance.CallQueued || callAcceptance == CallAcceptance.PreviousCallOverwritten)
            {
                 ProcessCommandQueue();
            }

            return callAcceptance;
        }
    }
}

/*
 * Queues a command that takes two arguments. Call closes over them and passes the closure to
 * AsyncActionBase, which runs accepted calls in order on a background task.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
    public class AsyncAction<TParam1, TParam2>
        : AsyncActionBase
    {
        private readonly Action<TParam1, TParam2> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncAction(Action<TParam1, TParam2> command, Action onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1, TParam2 param2)
        {
            // Both arguments are bound here, so a call that waits in the queue still runs with
            // these values.
            CallAcceptance callAcceptance = AddCommand(() => command(param1, param2));

            // process when we don't already have a valid callAcceptance for a previously executed method
            if (callAcceptance == CallAcceptance.CallQueued || callAcceptance == CallAcceptance.PreviousCallOverwritten)
            {
                ProcessCommandQueue();
            }

            return callAcceptance;
        }
    }
}

/*
 * Runs a delegate on a thread-pool task and hands its result or exception to callbacks, one call
 * at a time per instance. Each Call wraps the command and its arguments into a Func<TReturn> and
 * passes it to AddCommand, which applies the Policy to the shared queue. ProcessCommandQueue then
 * starts a task for ExecuteCallback unless one is already running. The queue head stays queued
 * while it runs and is removed only when it finishes, after which the next entry is started. All
 * access to the queue and the running flag happens under a lock on the instance, and WaitForIdle
 * waits on that same monitor.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Holds the settings shared by the asynchronous wrappers: the running flag, the invoker used
    /// to deliver callbacks, and the policy for calls made while the queue is busy.
    /// </summary>
    public abstract class AsyncActionFuncBase
    {
        /// <summary>
        /// True from when ProcessCommandQueue starts a task until ExecuteCallback finishes; it is
        /// read and written under the instance lock and keeps at most one task running per
        /// instance.
        /// </summary>
        protected bool TaskIsRunning;

        /// <summary>
        /// Process-wide default invoker, copied into ThreadInvoker at construction, so changing it
        /// later does not affect instances that already exist.
        /// </summary>
        public static ISynchronizeInvoke MmiThreadInvoker { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public ISynchronizeInvoke ThreadInvoker { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public PendingCallPolicy Policy { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AsyncActionFuncBase()
        {
            // Because the static value is read here, it must be set before wrappers are created; a
            // null makes ExecuteCallback call the callbacks directly on the worker thread.
            this.ThreadInvoker = MmiThreadInvoker;
            this.Policy = PendingCallPolicy.QueuePendingCalls;
        }
    }

    public abstract class AsyncFuncBase<TReturn> : AsyncActionFuncBase
    {
        private readonly Action<TReturn> onReturn;
        private readonly Action<Exception> onException;
        /// <summary>
        /// Commands in call order. The head is the one running, since ExecuteCallback only peeks it
        /// and dequeues it when done, so Count includes the running command.
        /// </summary>
        private readonly Queue<Func<TReturn>> callQueue = new Queue<Func<TReturn>>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AsyncFuncBase(Action<TReturn> onReturn, Action<Exception> onException)
        {
            this.onReturn = onReturn;
            this.onException = onException;
        }

        #region Public Members

        /// <summary>
        /// Blocks the caller until the queue is empty; Monitor.Wait releases the lock so the worker
        /// can dequeue, and the PulseAll in ExecuteCallback wakes it to test again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitForIdle()
        {
            lock (this)
            {
                // A loop rather than a single wait, because a pulse comes after each finished
                // command and more may still be queued.
                while (this.callQueue.Count > 0)
                {
                    Monitor.Wait(this);
                }
            }
        }

        /// <summary>
        /// True while a command is running or waiting, because the running one stays at the head of
        /// the queue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsRunning()
        {
            lock (this)
            {
                return this.callQueue.Count > 0;
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// Applies Policy under the lock. NoPendingCalls rejects whenever anything is queued, even
        /// a command that is only running. OnePendingCallWithOverwrite keeps the head and drops
        /// every waiting entry once two or more are queued: with [A running, B waiting], adding C
        /// leaves [A, C] and returns PreviousCallOverwritten, while with only [A] the command is
        /// simply queued. Any other policy queues without limit.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CallAcceptance AddCommand(Func<TReturn> command)
        {
            lock (this)
            {
                if (this.Policy == PendingCallPolicy.NoPendingCalls && this.callQueue.Count > 0)
                {
                    return CallAcceptance.CallRejected;
                }

                if (this.Policy == PendingCallPolicy.OnePendingCallWithOverwrite && this.callQueue.Count >= 2)
                {
                    // The head is kept because ExecuteCallback dequeues it when it finishes;
                    // without it that Dequeue would remove the new command instead.
                    var first = this.callQueue.Dequeue();

                    this.callQueue.Clear();
                    this.callQueue.Enqueue(first);
                    this.callQueue.Enqueue(command);

                    return CallAcceptance.PreviousCallOverwritten;
                }
                
                this.callQueue.Enqueue(command);
            }

            return CallAcceptance.CallQueued;
        }

        /// <summary>
        /// Starts a worker only when there is work and none is running; the flag is set inside the
        /// same lock so two callers cannot both start a task.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ProcessCommandQueue()
        {
            lock (this)
            {
                if (this.callQueue.Count == 0 || this.TaskIsRunning)
                {
                    return;
                }

                Task.Factory.StartNew(this.ExecuteCallback);

                this.TaskIsRunning = true;
            }
        }

        /// <summary>
        /// Peeks the head under the lock, then runs it outside the lock so Call can keep queuing
        /// while it runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteCallback()
        {
            Func<TReturn> function;

            lock (this)
            {
                function = this.callQueue.Peek();
            }

            try
            {
                var returnValue = function();

                if (this.onReturn == null)
                {
                    return;
                }

                // BeginInvoke passes the result to the invoker's thread without waiting for the
                // callback to run.
                if (this.ThreadInvoker != null)
                {
                    this.ThreadInvoker.BeginInvoke(this.onReturn, new object[] { returnValue });
                }
                else
                {
                    // Called directly, an exception thrown by onReturn lands in the catch below
                    // and goes to onException like one from the command.
                    this.onReturn(returnValue);
                }
            }
            catch (Exception ex)
            {
                // With no exception callback the exception is dropped; the finally block still
                // advances the queue.
                if (this.onException == null)
                {
                    return;
                }

                if (this.ThreadInvoker != null)
                {
                    this.ThreadInvoker.BeginInvoke(this.onException, new object[] { ex });
                }
                else
                {
                    this.onException(ex);
                }
            }
            finally
            {
                // Clearing the flag, removing the finished head and pulsing share one lock, so
                // WaitForIdle and AddCommand see a consistent count.
                lock (this)
                {
                    this.TaskIsRunning = false;

                    this.callQueue.Dequeue();

                    Monitor.PulseAll(this);
                }

                // Starts the next queued command on a new task, if there is one; this chaining is
                // what drains the queue after the first Call.
                this.ProcessCommandQueue();
            }
        }

        #endregion
    }

    /// <summary>
    /// Factory overloads that let the compiler infer the type arguments from the delegates passed
    /// in.
    /// </summary>
    public static class AsyncFunc
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncFunc<TReturn> Create<TReturn>(Func<TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
        {
            return new AsyncFunc<TReturn>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncFunc<TParam1, TReturn> Create<TParam1, TReturn>(Func<TParam1, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
        {
            return new AsyncFunc<TParam1, TReturn>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncFunc<TParam1, TParam2, TReturn> Create<TParam1, TParam2, TReturn>(Func<TParam1, TParam2, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
        {
            return new AsyncFunc<TParam1, TParam2, TReturn>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncFunc<TParam1, TParam2, TParam3, TReturn> Create<TParam1, TParam2, TParam3, TReturn>(Func<TParam1, TParam2, TParam3, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
        {
            return new AsyncFunc<TParam1, TParam2, TParam3, TReturn>(command, onReturn, onException);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static AsyncFunc<TParam1, TParam2, TParam3, TParam4, TReturn> Create<TParam1, TParam2, TParam3, TParam4, TReturn>(Func<TParam1, TParam2, TParam3, TParam4, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
        {
            return new AsyncFunc<TParam1, TParam2, TParam3, TParam4, TReturn>(command, onReturn, onException);
        }
    }

    public class AsyncFunc<TReturn> : AsyncFuncBase<TReturn>
    {
        private readonly Func<TReturn> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncFunc(Func<TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call()
        {
            var result = this.AddCommand(this.command);

            // A rejected call added nothing, so processing is only started for a queued or
            // overwriting call.
            if (result == CallAcceptance.CallQueued || result == CallAcceptance.PreviousCallOverwritten)
            {
                this.ProcessCommandQueue();
            }

            return result;
        }

        #endregion
    }

    public class AsyncFunc<TParam1, TReturn> : AsyncFuncBase<TReturn>
    {
        private readonly Func<TParam1, TReturn> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncFunc(Func<TParam1, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1)
        {
            // The lambda captures param1 at call time, so each queued entry keeps its own argument
            // even if Call is made again before it runs.
            var result = this.AddCommand(() => this.command(param1));

            if (result == CallAcceptance.CallQueued || result == CallAcceptance.PreviousCallOverwritten)
            {
                this.ProcessCommandQueue();
            }

            return result;
        }

        #endregion
    }

    public class AsyncFunc<TParam1, TParam2, TReturn> : AsyncFuncBase<TReturn>
    {
        private readonly Func<TParam1, TParam2, TReturn> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncFunc(Func<TParam1, TParam2, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1, TParam2 param2)
        {
            var result = this.AddCommand(() => this.command(param1, param2));

            if (result == CallAcceptance.CallQueued || result == CallAcceptance.PreviousCallOverwritten)
            {
                this.ProcessCommandQueue();
            }

            return result;
        }

        #endregion
    }

    public class AsyncFunc<TParam1, TParam2, TParam3, TReturn> : AsyncFuncBase<TReturn>
    {
        private readonly Func<TParam1, TParam2, TParam3, TReturn> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncFunc(Func<TParam1, TParam2, TParam3, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1, TParam2 param2, TParam3 param3)
        {
            var result = this.AddCommand(() => this.command(param1, param2, param3));

            if (result == CallAcceptance.CallQueued || result == CallAcceptance.PreviousCallOverwritten)
            {
                this.ProcessCommandQueue();
            }

            return result;
        }

        #endregion
    }

    public class AsyncFunc<TParam1, TParam2, TParam3, TParam4, TReturn> : AsyncFuncBase<TReturn>
    {
        private readonly Func<TParam1, TParam2, TParam3, TParam4, TReturn> command;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AsyncFunc(Func<TParam1, TParam2, TParam3, TParam4, TReturn> command, Action<TReturn> onReturn, Action<Exception> onException = null)
            : base(onReturn, onException)
        {
            this.command = command;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CallAcceptance Call(TParam1 param1, TParam2 param2, TParam3 param3, TParam4 param4)
        {
            var result = this.AddCommand(() => this.command(param1, param2, param3, param4));

            if (result == CallAcceptance.CallQueued || result == CallAcceptance.PreviousCallOverwritten)
            {
                this.ProcessCommandQueue();
            }

            return result;
        }

        #endregion
    }

}

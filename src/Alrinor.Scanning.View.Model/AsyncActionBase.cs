/*
 * Runs queued commands one at a time on tasks from Task.Factory, in the order they were accepted,
 * and reports each outcome through the return or exception callback. All queue state is guarded by
 * a lock on the instance, while Policy, TaskIsRunning and ThreadInvoker come from
 * AsyncActionFuncBase. A subclass calls AddCommand and then ProcessCommandQueue. Each finished
 * task removes its command and calls ProcessCommandQueue again, which chains the next command
 * until the queue is empty.
 */
namespace Alrinor.Scanning.View.Model
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;

    public abstract class AsyncActionBase : AsyncActionFuncBase
    {
        private readonly Action onReturn;
        private readonly Action<Exception> onException;
        /// <summary>
        /// The head of the queue is the command being executed and is removed only after it
        /// finishes, so Count &gt; 0 means a command is running or pending.
        /// </summary>
        private readonly Queue<Action> callQueue = new Queue<Action>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected AsyncActionBase(Action onReturn, Action<Exception> onException)
        {
            this.onReturn = onReturn;
            this.onException = onException;
        }

        #region Public Members

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WaitForIdle()
        {
            lock (this)
            {
                while (this.callQueue.Count > 0)
                {
                    // Woken by PulseAll after each finished command; the loop rechecks because
                    // further commands may have been queued meanwhile.
                    Monitor.Wait(this);
                }
            }
        }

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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected CallAcceptance AddCommand(Action command)
        {
            lock (this)
            {
                if (this.Policy == PendingCallPolicy.NoPendingCalls && this.callQueue.Count > 0)
                {
                    return CallAcceptance.CallRejected;
                }

                // With A executing and B pending, a new C leaves the queue as [A, C]; the head is
                // kept because ExecuteCallback dequeues it when A finishes.
                if (this.Policy == PendingCallPolicy.OnePendingCallWithOverwrite && this.callQueue.Count >= 2)
                {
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ProcessCommandQueue()
        {
            lock (this)
            {
                if (this.callQueue.Count == 0 || this.TaskIsRunning)
                {
                    return;
                }

                // TaskIsRunning is set inside the same lock, so a second caller cannot start
                // another task for the same queue.
                Task.Factory.StartNew(this.ExecuteCallback);

                this.TaskIsRunning = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ExecuteCallback()
        {
            Action action;

            lock (this)
            {
                // Only the peek is locked; the command runs outside the lock, so new calls can be
                // queued while it executes.
                action = this.callQueue.Peek();
            }

            try
            {
                action();

                if (this.onReturn == null)
                {
                    return;
                }

                // With a ThreadInvoker the callback is posted through BeginInvoke and not awaited;
                // otherwise it runs on this task's thread, where an exception it throws reaches
                // the catch below.
                if (this.ThreadInvoker != null)
                {
                    this.ThreadInvoker.BeginInvoke(this.onReturn, null);
                }
                else
                {
                    this.onReturn();
                }
            }
            catch (Exception ex)
            {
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
                lock (this)
                {
                    this.TaskIsRunning = false;

                    // Removes the finished command, still at the head, and wakes WaitForIdle
                    // callers; the ProcessCommandQueue below then starts the next pending command,
                    // if any.
                    this.callQueue.Dequeue();

                    Monitor.PulseAll(this);
                }

                this.ProcessCommandQueue();
            }
        }

        #endregion
    }
}

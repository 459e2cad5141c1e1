using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Alrinor.Scanning
{
    /// <summary>
    /// Base class for properties.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class NotifyProperty<T> : INotifyProperty<T>
    {
        #region Private Members

        private Action<T, T> m_ValueChanged;
        private TraceSource m_Tracer;
        private string m_Name;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="System.Diagnostics.TraceSource"/> object used to get debug messages for the current instance.
        /// </summary>
        /// <value>The <see cref="System.Diagnostics.TraceSource"/> object used to get debug messages for the current instance.</value>
        public TraceSource Tracer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_Tracer; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_Tracer = value; }
        }

        /// <summary>
        /// Gets or sets the name to better identify the property in the debug output.
        /// </summary>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_Name; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_Name = value; }
        }

        #endregion

        #region INotifyProperty<T> Members

        /// <summary>
        /// Occurs when [value changed].
        /// </summary>
        public event Action<T, T> ValueChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                Action<T, T> action;
                Action<T, T> action1;
                action1 = this.m_ValueChanged;
                do
                {
                    action = action1;
                    action1 = Interlocked.CompareExchange<Action<T, T>>(ref this.m_ValueChanged, (Action<T, T>)Delegate.Combine(action, value), action);
                }
                while ((object)action1 != (object)action);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                Action<T, T> action;
                Action<T, T> action1;
                action1 = this.m_ValueChanged;
                do
                {
                    action = action1;
                    action1 = Interlocked.CompareExchange<Action<T, T>>(ref this.m_ValueChanged, (Action<T, T>)Delegate.Remove(action, value), action);
                }
                while ((object)action1 != (object)action);
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Fires the ValueChanged event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void NotifyValueChanged(T oldValue, T newValue)
        {
            Action action = null;
            Action<Task> action1 = null;
            Action<T, T> handler = this.m_ValueChanged;
            if (handler != null)
            {
                if (action == null)
                {
                    action = () => handler(oldValue, newValue);
                }
                Task task = new Task(action);
                Task task1 = task;
                if (action1 == null)
                {
                    action1 = delegate(Task t)
                    {
                        if (task.Exception != null && this.Tracer != null)
                        {
                            this.Tracer.TraceInformation("Task aborded because of {0}", new object[] { task.Exception.InnerException });
                        }
                    };
                }
                task1.ContinueWith(action1, TaskContinuationOptions.OnlyOnFaulted);
                task.Start();
            }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public virtual T Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { throw new NotSupportedException(); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { throw new NotSupportedException(); }
        }

        #endregion
    }
}

using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A property that caches its value until it is refreshed.
    /// </summary>
    /// <typeparam name="T">The corresponding value type.</typeparam>
    public class ComputedProperty<T> : NotifyProperty<T>
    {
        private readonly System.Threading.ReaderWriterLockSlim rwLockSlim = new System.Threading.ReaderWriterLockSlim();
        #region Protected Members

        /// <summary>
        /// The method used to determine the value.
        /// </summary>
        protected readonly Func<T, T> ValueMethod;

        /// <summary>
        /// The value.
        /// </summary>
        protected T ValueVariable;

        #endregion

        /// <summary>
        /// Initializes a new instance of the ComputedProperty class.
        /// </summary>
        /// <param name="valueMethod">The method used to determine the value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComputedProperty(Func<T, T> valueMethod)
        {
            ValueMethod = valueMethod;
            EqualityComparerMethod = (first, second) =>
                                     first != null &&
                                     first.Equals(second);
        }

        /// <summary>
        /// Initializes a new instance of the ComputedProperty class.
        /// </summary>
        /// <param name="valueMethod">The method used to determine the value.</param>
        /// <param name="initialValue">The initial value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ComputedProperty(Func<T, T> valueMethod, T initialValue)
            : this(valueMethod)
        {
            ValueVariable = initialValue;
        }

        #region Public Members

        /// <summary>
        /// Gets or sets a value indicating whether [force refresh on each get].
        /// </summary>
        /// <value>
        /// <c>true</c> if [force refresh on each get]; otherwise, <c>false</c>.
        /// </value>
        public bool ForceRefreshOnEachGet
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Forces a refresh of the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ForceRefresh()
        {
            lock (this)
            {
                this.Refresh();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Refreshes the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void Refresh()
        {
            T oldValue = ValueVariable;
            T newValue = ValueMethod(oldValue);

            rwLockSlim.EnterWriteLock();
            ValueVariable = newValue;
            rwLockSlim.ExitWriteLock();

            if (this.EqualityComparerMethod != null && !this.EqualityComparerMethod(oldValue, newValue))
            {
                this.NotifyValueChanged(oldValue, newValue);
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets the method used to determine whether two values are the same.
        /// </summary>
        /// <value>The method used to determine whether two values are the same.</value>
        public Func<T, T, bool> EqualityComparerMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public override T Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (ForceRefreshOnEachGet) ForceRefresh();

                try
                {
                    this.rwLockSlim.EnterReadLock();

                    return ValueVariable;
                }
                finally
                {
                    this.rwLockSlim.ExitReadLock();
                }
            }
        }
    }
}

using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A property that is refreshed after its value validity interval expires.
    /// </summary>
    /// <typeparam name="T">The corresponding value type.</typeparam>
    public class LazyProperty<T> : ComputedProperty<T>
    {
        #region Private Members

        private readonly TimeSpan m_ValueValidityInterval;
        private DateTime m_ValueTimestamp = DateTime.MinValue;

        #endregion

        /// <summary>
        /// Initializes a new instance of the LazyProperty class.
        /// </summary>
        /// <param name="valueValidityInterval">The value validity interval.</param>
        /// <param name="valueSetterMethod">The method used to determine the new value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LazyProperty(TimeSpan valueValidityInterval, Func<T, T> valueSetterMethod)
            : base(valueSetterMethod)
        {
            this.m_ValueValidityInterval = valueValidityInterval;
        }

        /// <summary>
        /// Initializes a new instance of the LazyProperty class.
        /// </summary>
        /// <param name="valueValidityInterval">The value validity interval.</param>
        /// <param name="valueSetterMethod">The method used to determine the new value.</param>
        /// <param name="initialValue">The initial value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LazyProperty(TimeSpan valueValidityInterval, Func<T, T> valueSetterMethod, T initialValue)
            : base(valueSetterMethod, initialValue)
        {
            this.m_ValueValidityInterval = valueValidityInterval;
        }

        #region Protected Methods

        /// <summary>
        /// Refreshes the value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Refresh()
        {
            T oldValue = ValueVariable;
            T newValue = ValueMethod(oldValue);
            ValueVariable = newValue;
            if (EqualityComparerMethod != null && !EqualityComparerMethod(oldValue, newValue))
            {
                NotifyValueChanged(oldValue, newValue);
            }
            m_ValueTimestamp = DateTime.Now;
        }

        #endregion

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public override T Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                lock (this)
                {
                    if (DateTime.Now - this.m_ValueTimestamp > this.m_ValueValidityInterval) Refresh();
                    return ValueVariable;
                }
            }
        }
    }
}

using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Linq;

namespace Alrinor.Scanning
{
    /// <summary>
    /// A property that can be manipulated manually.
    /// </summary>
    /// <typeparam name="T">The value type of the property.</typeparam>
    public class ManualProperty<T> : NotifyProperty<T>
    {
        private T m_Value;
        private Func<T, T, bool> m_EqualityComparerMethod;
        private Func<T, T, bool> m_ValueVerificationMethod;

        private readonly ReaderWriterLockSlim m_RwLock = new ReaderWriterLockSlim();

        /// <summary>
        /// Initializes a new instance of the ManualProperty class.
        /// </summary>
        /// <param name="initialValue">The initial value of the property.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManualProperty(T initialValue)
            : this()
        {
            m_Value = initialValue;
        }

        /// <summary>
        /// Initializes a new instance of the ManualProperty class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ManualProperty()
        {
            EqualityComparerMethod = (first, second) =>
                first != null &&
                    first.Equals(second);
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
                try
                {
                    this.m_RwLock.EnterReadLock();
                    return m_Value;
                }
                finally
                {
                    this.m_RwLock.ExitReadLock();
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this)
                {
                    var oldValue = m_Value;
                    var newValue = value;

                    if (this.ValueVerificationMethod != null)
                    {
                        var valueVerificationMethods = this.ValueVerificationMethod.GetInvocationList();
                        bool valueValid = valueVerificationMethods.All(a => ((Func<T, T, bool>)a)(oldValue, newValue));
                        if (valueValid == false)
                            return;
                    }

                    this.m_RwLock.EnterWriteLock();
                    m_Value = newValue;
                    this.m_RwLock.ExitWriteLock();

                    if (this.EqualityComparerMethod != null && !this.EqualityComparerMethod(oldValue, newValue))
                    {
                        this.NotifyValueChanged(oldValue, newValue);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the method used to determine whether two values are the same.
        /// </summary>
        /// <value>The method used to determine whether two values are the same.</value>
        public Func<T, T, bool> EqualityComparerMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_EqualityComparerMethod; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_EqualityComparerMethod = value; }
        }

        /// <summary>
        /// Gets or sets the value verification method.
        /// </summary>
        /// <value>The value verification method.</value>
        public Func<T, T, bool> ValueVerificationMethod
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.m_ValueVerificationMethod; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.m_ValueVerificationMethod = value; }
        }
    }
}

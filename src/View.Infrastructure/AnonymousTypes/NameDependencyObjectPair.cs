/*
 * Holds an immutable pair of a name and a dependency object, with equality, hashing and a readable
 * text form based on content. The constructor stores both values in readonly fields, and the two
 * properties only return them, so an instance never changes after construction. Equals and
 * GetHashCode both use the default equality comparers for the two type arguments, so two separate
 * instances with equal contents match as dictionary keys or in set operations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AnonymousTypes
{
    internal sealed class NameDependencyObjectPair<TName, TDependencyObject>
    {
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly TName nameValue;
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly TDependencyObject dependencyObjectValue;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Diagnostics.DebuggerHidden]
        public NameDependencyObjectPair(TName name, TDependencyObject dependencyObject)
        {
            this.nameValue = name;
            this.dependencyObjectValue = dependencyObject;
        }

        public TName name
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return nameValue;
            }
        }

        public TDependencyObject dependencyObject
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return dependencyObjectValue;
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Diagnostics.DebuggerHidden]
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            var text = builder;
            text.Append("{ name = ");
            // StringBuilder.Append writes nothing for a null value, so a null name gives text such
            // as "{ name = , dependencyObject = ... }".
            text.Append(nameValue);
            text.Append(", dependencyObject = ");
            text.Append(dependencyObjectValue);
            text.Append(" }");
            return builder.ToString();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Diagnostics.DebuggerHidden]
        public override bool Equals(object obj)
        {
            // The as cast yields null for a null argument or for any other type, including a pair
            // with different type arguments, so Equals returns false in those cases instead of
            // throwing.
            NameDependencyObjectPair<TName, TDependencyObject> other = obj as NameDependencyObjectPair<TName, TDependencyObject>;
            return other != null && EqualityComparer<TName>.Default.Equals(nameValue, other.nameValue) && EqualityComparer<TDependencyObject>.Default.Equals(dependencyObjectValue, other.dependencyObjectValue);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::System.Diagnostics.DebuggerHidden]
        public override int GetHashCode()
        {
            // Each field's hash is added after the running value is multiplied by a fixed
            // constant, so swapping the name and the dependency object usually changes the result.
            // Equal pairs hash alike because the same default comparers are used as in Equals.
            int hash = -1340335341;
            hash = -1521134295 * hash + EqualityComparer<TName>.Default.GetHashCode(nameValue);
            hash = -1521134295 * hash + EqualityComparer<TDependencyObject>.Default.GetHashCode(dependencyObjectValue);
            return hash;
        }
    }
}

/*
 * Wraps a value behind separate setter and getter objects. Reading Value delegates to the getter
 * and writing it delegates to the setter. Either direction throws InvalidOperationException when
 * its object is null, so passing null for one makes the property write-only or read-only.
 */
using System;

namespace Alrinor.Scanning.FlexProperty
{
    public class FlexProperty<T>
    {
        public FlexProperty(ISetter<T> setter, IGetter<T> getter)
        {
            Setter = setter;
            Getter = getter;
        }

        public ISetter<T> Setter { get; private set; }

        public IGetter<T> Getter { get; private set; }

        public T Value
        {
            get
            {
                if (Getter == null) 
                    throw new InvalidOperationException();
                return Getter.Get();
            }

            set
            {
                if (Setter == null) 
                    throw new InvalidOperationException();
                Setter.Set(value);
            }
        }
    }
}

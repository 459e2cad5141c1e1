/*
 * Declares the exception types the back end throws for specific failures. Three of them only carry
 * a message supplied by the caller. InvalidGuidException and InvalidResourceException instead
 * store types or an id and build their Message from them on each read. They ignore the base
 * message, which is left at its default.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.BackendAdapter
{
#region InvalidGuidException class

    public class InvalidGuidException : Exception
    {
        /// <summary>
        /// These back the read-only properties, and the private setters mean only the constructor
        /// assigns them.
        /// </summary>
        private Type _objectType;
        private Guid _id;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidGuidException(Type objectType, Guid objectId)
        {
            ObjectType = objectType;
            Id = objectId;
        }

        public Type ObjectType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _objectType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _objectType = value; }
        }

        public Guid Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _id; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _id = value; }
        }

        /// <summary>
        /// The text is built at each read from the stored type and id, with the Type shown as its
        /// full name. For example, typeof(string) gives text beginning "Invalid Guid: System.String
        /// with Id" followed by the hyphenated Guid.
        /// </summary>
        public override string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.Format("Invalid Guid: {0} with Id {1} does not exist.", ObjectType, Id); }
        }
    }
#endregion

#region ResourceMissingException class

    public class ResourceMissingException : Exception
    {
        /// <summary>
        /// The message is passed to the base constructor, so Message returns it unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ResourceMissingException(string message) : base(message)
        {
        }
    }
#endregion

#region LocationUnavailableException class

    public class LocationUnavailableException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LocationUnavailableException(string message) : base(message)
        {
        }
    }
#endregion

#region InvalidResourceException class

    public class InvalidResourceException : Exception
    {
        private Type _parentType;
        private Type _expectedType;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidResourceException(Type parentType, Type expectedType)
        {
            // Both types are stored as given, with no check on either.
            ParentType = parentType;
            ExpectedType = expectedType;
        }

        public Type ParentType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parentType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _parentType = value; }
        }

        public Type ExpectedType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _expectedType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set { _expectedType = value; }
        }

        /// <summary>
        /// With typeof(int) and typeof(long) this reads "System.Int32 is not of type System.Int64".
        /// </summary>
        public override string Message
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return string.Format("{0} is not of type {1}", ParentType, ExpectedType); }
        }
    }
#endregion

#region InvalidArgumentException

    public class InvalidArgumentException : Exception
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidArgumentException(string message) : base(message)
        {
        }
    }
#endregion
}

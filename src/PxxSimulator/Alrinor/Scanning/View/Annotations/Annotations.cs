using System;

namespace Alrinor.Scanning.View.Annotations
{
    /// <summary>
    ///   Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        ///   Implicit access, assignment and instantiation with fixed constructor signature.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        ///   Indicates implicit access to a member.
        /// </summary>
        Access = 1,
        /// <summary>
        ///   Indicates implicit assignment to a member.
        /// </summary>
        Assign = 2,
        /// <summary>
        ///   Indicates implicit instantiation of a type with fixed constructor signature.
        ///   That means any unused constructor parameters will
        ///   not be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        ///   Indicates implicit instantiation of a type.
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }

    /// <summary>
    ///   Specify what is considered to be used implicitly.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        ///   Same as <see cref="Itself" />.
        /// </summary>
        Default = Itself,
        /// <summary>
        ///   Entity marked with attribute is considered used.
        /// </summary>
        Itself = 1,
        /// <summary>
        ///   Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,
        /// <summary>
        ///   Entity marked with attribute and all its members considered used.
        /// </summary>
        WithMembers = Itself | Members
    }
}

using System;

namespace Alrinor.Scanning.View.Infrastructure.Annotations
{
    /// <summary>
    ///   Only entity marked with any of these flags will be considered as "used".
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>Only entity marked with attribute considered used.</summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>Indicates implicit assignment or usage of the entity.</summary>
        Access = 1,

        /// <summary>Indicates implicit assignment to the entity.</summary>
        Assign = 2,

        /// <summary>Indicates implicit instantiation of a type with fixed constructor signature.
        /// That is, any unused constructor parameters won't be reported as such.</summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>Indicates implicit instantiation of a type.</summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}

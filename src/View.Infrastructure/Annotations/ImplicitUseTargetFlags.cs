using System;

namespace Alrinor.Scanning.View.Infrastructure.Annotations
{
    /// <summary>
    /// Provides <see cref="ImplicitUseKindFlags"/> with appropriate scopes.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>The attributed type itself only.</summary>
        Default = Itself,

        /// <summary>The entity itself.</summary>
        Itself = 1,

        /// <summary>Members of entity marked with the attribute.</summary>
        Members = 2,

        /// <summary>The entity itself and its members.</summary>
        WithMembers = Itself | Members
    }
}

using System;

namespace Alrinor.Scanning.View.Infrastructure.Annotations
{
    /// <summary>
    /// Indicates that the marked symbol is used implicitly (e.g. via reflection or data binding),
    /// so it shall not be marked as unused
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute { }
}

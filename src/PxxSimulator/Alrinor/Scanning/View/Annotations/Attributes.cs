#pragma warning disable

namespace Alrinor.Scanning.View.Annotations
{
    using System;
    using System.Runtime.CompilerServices;

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter,
                    Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public RazorSectionAttribute() { }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
                    Inherited = true)]
    public sealed class HtmlAttributeValueAttribute : Attribute
    {
        /// <summary>
        /// Name is assigned only here, because its setter is private, so it stays fixed once the
        /// attribute is constructed.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public HtmlAttributeValueAttribute([NotNull] string name) { Name = name; }
        [NotNull]
        public string Name { 
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get; 
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            private set; }
    }
}

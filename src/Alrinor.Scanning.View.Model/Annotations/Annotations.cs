/*
 * Declares marker attributes that tag methods, parameters, properties and fields as ASP.NET MVC
 * actions, areas, controllers, views, templates and Razor sections, or as HTML element attribute
 * names and values. None of the types contains logic beyond storing an optional name. Their whole
 * effect comes from code-analysis tools or reflection reading the metadata they leave on the
 * tagged member. AttributeUsage on each type limits where the compiler lets it be applied, so
 * putting one on a target it does not allow is a compile error. The string-carrying types store
 * their argument in a property with a private setter, so the value is fixed once the attribute
 * instance is built.
 */
using System;

namespace Alrinor.Scanning.View.Model.Annotations
{
    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC action. 
    /// If applied to a method, the MVC action name is calculated implicitly from the context. 
    /// Use this attribute for custom wrappers similar to
    /// <c>Html.ActionLink(..., <paramref name="actionName"/>)</c>. 
    /// </summary>
    /// <example><code>
    ///  public ActionResult Foo()
    ///  {
    ///    return RedirectToAction("MyAction");
    ///  }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcActionAttribute : Attribute
    {
        /// <summary>
        /// Initializes new instance of AspMvcActionAttribute
        /// </summary>
        public AspMvcActionAttribute()
        { }

        /// <summary>
        /// Initializes new instance of AspMvcActionAttribute
        /// </summary>
        /// <param name="anonymousProperty">Specifies which anonymous property of the method's return type should be used as action name</param>
        public AspMvcActionAttribute([NotNull] string anonymousProperty)
        {
            // Only this overload assigns AnonymousProperty. Attribute arguments must be
            // compile-time constants, so the property name is written as a string constant where
            // the attribute is applied.
            AnonymousProperty = anonymousProperty;
        }

        /// <summary>
        /// Property specifying which anonymous property of the method's return type should be used as action name
        /// </summary>
        [NotNull]
        public String AnonymousProperty { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC area. 
    /// Use this attribute for custom wrappers similar to
    /// <c>Html.ActionLink(..., <paramref name="areaName"/>)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute
    {
        /// <summary>
        /// Initializes new instance of AspMvcAreaAttribute
        /// </summary>
        public AspMvcAreaAttribute()
        { }

        /// <summary>
        /// Initializes new instance of AspMvcAreaAttribute
        /// </summary>
        /// <param name="anonymousProperty">Specifies which anonymous property of the method's return type should be used as area name</param>
        public AspMvcAreaAttribute([NotNull] string anonymousProperty)
        {
            // Only the string overload sets AnonymousProperty. The class derives from
            // PathReferenceAttribute, but its own AttributeUsage (parameters only) decides where
            // it may be placed, because a derived attribute's usage declaration takes precedence
            // over the base's.
            AnonymousProperty = anonymousProperty;
        }

        /// <summary>
        /// Property specifying which anonymous property of the method's return type should be used as area name
        /// </summary>
        [NotNull]
        public String AnonymousProperty { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC controller.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcControllerAttribute : Attribute
    {
        /// <summary>
        /// Initializes new instance of AspMvcControllerAttribute
        /// </summary>
        public AspMvcControllerAttribute()
        { }

        /// <summary>
        /// Initializes new instance of AspMvcControllerAttribute
        /// </summary>
        /// <param name="anonymousProperty">Specifies which anonymous property of the method's return type should be used as controller name</param>
        public AspMvcControllerAttribute([NotNull] string anonymousProperty)
        {
            // Unlike the area attribute, the controller attribute also allows methods, so a
            // wrapper method can itself be tagged. The string is stored unchanged, with no check
            // for null or empty.
            AnonymousProperty = anonymousProperty;
        }

        /// <summary>
        /// Property specifying which anonymous property of the method's return type should be used as controller name
        /// </summary>
        [NotNull]
        public String AnonymousProperty { get; private set; }
    }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC Master. Use this attribute 
    /// for custom wrappers similar to <c>System.Web.Mvc.Controller.View(String, String)</c> 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcMasterAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC model type. Use this attribute 
    /// for custom wrappers similar to <c>System.Web.Mvc.Controller.View(String, Object)</c>
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcModelTypeAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC partial view. 
    /// Use this attribute for custom wrappers similar to
    /// <c>System.Web.Mvc.Html.RenderPartialExtensions.RenderPartial(HtmlHelper, String)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcPartialViewAttribute : PathReferenceAttribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Allows disabling inspections for MVC views within a class or a method.
    /// </summary>    
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC display template. Use this attribute 
    /// for custom wrappers similar to 
    /// <c>System.Web.Mvc.Html.DisplayExtensions.DisplayForModel(HtmlHelper, String)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcDisplayTemplateAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC editor template. Use this attribute 
    /// for custom wrappers similar to 
    /// <c>System.Web.Mvc.Html.EditorExtensions.EditorForModel(HtmlHelper, String)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcEditorTemplateAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC template. Use this attribute 
    /// for custom wrappers similar to 
    /// <c>System.ComponentModel.DataAnnotations.UIHintAttribute(System.String)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcTemplateAttribute : Attribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. Indicates that a parameter is an MVC view. Use this attribute 
    /// for custom wrappers similar to
    /// <c>System.Web.Mvc.Controller.View(Object)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute
    { }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
    /// indicates that this parameter is an MVC action name
    /// </summary>
    /// <example><code>
    ///   [ActionName("Foo")]
    ///   public ActionResult Login(string returnUrl) {
    ///     ViewBag.ReturnUrl = Url.Action("Foo"); // OK
    ///     return RedirectToAction("Bar"); // Error: Cannot resolve action
    ///   }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute
    { }

    /// <summary>
    /// Inherited = true is already the AttributeUsage default, so writing it out changes nothing.
    /// When reflection is asked to include inherited attributes, a tag on an overridden property is
    /// also reported for the override.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
    public sealed class HtmlElementAttributesAttribute : Attribute
    {
        /// <summary>
        /// Tags the member without naming an element; Name is then never assigned.
        /// </summary>
        public HtmlElementAttributesAttribute()
        { }

        /// <summary>
        /// Stores the element name given at the use site unchanged; no check is made for null or an
        /// empty string.
        /// </summary>
        public HtmlElementAttributesAttribute([NotNull] string name)
        {
            Name = name;
        }

        /// <summary>
        /// The private setter makes Name read-only to consumers, so the constructor is the single
        /// place it is set.
        /// </summary>
        [NotNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// This type has no parameterless constructor, so every use must pass a name string. The same
    /// targets and inheritance rules apply as for HtmlElementAttributesAttribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = true)]
    public sealed class HtmlAttributeValueAttribute : Attribute
    {
        public HtmlAttributeValueAttribute([NotNull] string name)
        {
            // Assigned once here and never changed afterwards, because the setter is private and
            // nothing else in the class writes it.
            Name = name;
        }

        [NotNull]
        public string Name { get; private set; }
    }

    /// <summary>
    /// Razor attribute. Indicates that a parameter or a method is a Razor section.
    /// Use this attribute for custom wrappers similar to
    /// <c>System.Web.WebPages.WebPageBase.RenderSection(String)</c>. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute
    { }
}

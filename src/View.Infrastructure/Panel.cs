/*
 * Supplies attached properties that hang a PanelInfo and up to four toolbar lists of Function
 * items on a control. Each toolbar getter creates an empty list the first time it finds none and
 * stores it back. Callers can therefore add items to the returned list straight away, and later
 * reads return that same instance. Only the first toolbar is registered with Inherits, so a
 * descendant with no local value reads its ancestor's list, while the second to fourth lists
 * belong to each element alone. All properties are registered with UserControl as owner, and the
 * toolbar ones use names ending in Internal.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Exposes attached properties to define a panel.
    /// </summary>
    public static class Panel
    {
        /// <summary>
        /// Identifies the <c>Info</c> attached property.
        /// </summary>
        public static readonly DependencyProperty InfoProperty = DependencyProperty.RegisterAttached("Info", typeof(PanelInfo), typeof(UserControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <c>ToolBar</c> attached property.
        /// </summary>
        public static readonly DependencyProperty ToolBarProperty = DependencyProperty.RegisterAttached("ToolBarInternal", typeof(List<Function>), typeof(UserControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Identifies the <c>ToolBar2</c> attached property.
        /// </summary>
        public static readonly DependencyProperty ToolBar2Property = DependencyProperty.RegisterAttached("ToolBar2Internal", typeof(List<Function>), typeof(UserControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <c>ToolBar3</c> attached property.
        /// </summary>
        public static readonly DependencyProperty ToolBar3Property = DependencyProperty.RegisterAttached("ToolBar3Internal", typeof(List<Function>), typeof(UserControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <c>ToolBar4</c> attached property.
        /// </summary>
        public static readonly DependencyProperty ToolBar4Property = DependencyProperty.RegisterAttached("ToolBar4Internal", typeof(List<Function>), typeof(UserControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Gets the setting of the <see cref="InfoProperty"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The value of the attached property.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static PanelInfo GetInfo(DependencyObject obj)
        {
            // Returns null when no PanelInfo was attached, because the registered default is null.
            // A null obj throws when GetValue is called on it.
            return (PanelInfo)obj.GetValue(InfoProperty);
        }

        /// <summary>
        /// Sets the value of the <see cref="InfoProperty"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetInfo(DependencyObject obj, PanelInfo value)
        {
            // Stores the PanelInfo as a local value on obj. If value is null, GetInfo returns
            // null, the same as when nothing was set.
            obj.SetValue(InfoProperty, value);
        }

        /// <summary>
        /// Gets the setting of the <see cref="ToolBarProperty"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The value of the attached property.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Function> GetToolBar(DependencyObject obj)
        {
            // Because Inherits is set, GetValue can return a list set on an ancestor element. That
            // list is returned as it is, so items the caller adds land in the ancestor's list.
            List<Function> l = (List<Function>)obj.GetValue(ToolBarProperty);
            // The default is null rather than a list, because a list in the metadata would be one
            // object shared by every element. Creating the list here gives each element its own.
            if (l == null)
            {
                l = new List<Function>();
                // There is no SetToolBar method, so the new list is stored with SetValue directly.
                // From then on this local value hides any list the element would otherwise
                // inherit.
                obj.SetValue(ToolBarProperty, l);
            }

            // Never returns null: it returns the existing list, the inherited list, or the one
            // just created.
            return l;
        }

        /// <summary>
        /// Gets the setting of the <see cref="ToolBar2Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The value of the attached property.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Function> GetToolBar2(DependencyObject obj)
        {
            // Unlike the first toolbar, this property does not inherit, so only a value set on obj
            // itself is found.
            List<Function> l = (List<Function>)obj.GetValue(ToolBar2Property);
            if (l == null)
            {
                l = new List<Function>();
                // Storing the list makes the next call return the same instance, so items added to
                // it now are kept.
                SetToolBar2(obj, l);
            }

            return l;
        }

        /// <summary>
        /// Sets the value of the <see cref="ToolBar2Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetToolBar2(DependencyObject obj, List<Function> value)
        {
            // Replaces the whole list. If value is null, the next GetToolBar2 call creates a new
            // empty list.
            obj.SetValue(ToolBar2Property, value);
        }

        /// <summary>
        /// Gets the setting of the <see cref="ToolBar3Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The value of the attached property.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Function> GetToolBar3(DependencyObject obj)
        {
            // Works the same way as GetToolBar2: no inheritance, and an empty list is created and
            // stored on first read.
            List<Function> l = (List<Function>)obj.GetValue(ToolBar3Property);
            if (l == null)
            {
                l = new List<Function>();
                SetToolBar3(obj, l);
            }

            return l;
        }

        /// <summary>
        /// Sets the value of the <see cref="ToolBar3Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetToolBar3(DependencyObject obj, List<Function> value)
        {
            // Replaces the whole list. If value is null, the next GetToolBar3 call creates a new
            // empty list.
            obj.SetValue(ToolBar3Property, value);
        }

        /// <summary>
        /// Gets the setting of the <see cref="ToolBar4Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <returns>The value of the attached property.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Function> GetToolBar4(DependencyObject obj)
        {
            // Works the same way as GetToolBar2 and GetToolBar3, using the fourth property.
            List<Function> l = (List<Function>)obj.GetValue(ToolBar4Property);
            if (l == null)
            {
                l = new List<Function>();
                SetToolBar4(obj, l);
            }

            return l;
        }

        /// <summary>
        /// Sets the value of the <see cref="ToolBar4Property"/>.
        /// </summary>
        /// <param name="obj">The dependency object.</param>
        /// <param name="value">The value to set.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetToolBar4(DependencyObject obj, List<Function> value)
        {
            // Replaces the whole list. If value is null, the next GetToolBar4 call creates a new
            // empty list.
            obj.SetValue(ToolBar4Property, value);
        }
    }
}

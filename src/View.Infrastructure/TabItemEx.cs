/*
 * A TabItem that carries two lists of FuncItem groups, a main and an alternate toolbar, plus a
 * flag choosing the alternate and a TabEnabled switch that hides the tab. The toolbar lists are
 * inheritable attached properties, so elements inside the tab can read the tab's lists through
 * GetToolBar or GetAltToolBar, which create an empty list on first read when none is found.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class TabItemEx : TabItem
    {
        /// <summary>
        /// Inherits passes the value down the element tree, so any descendant sees its nearest
        /// ancestor's list unless it has its own.
        /// </summary>
        public static readonly DependencyProperty ToolBarProperty = DependencyProperty.RegisterAttached("ToolBarInternal", typeof(List<FuncItem>), typeof(TabItemEx), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty AltToolBarProperty = DependencyProperty.RegisterAttached("AltToolBarInternal", typeof(List<FuncItem>), typeof(TabItemEx), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        /// <summary>
        /// The default true keeps tabs visible; OnPropertyChanged turns this value into Visibility.
        /// </summary>
        public static readonly DependencyProperty TabEnabledProperty = DependencyProperty.RegisterAttached("TabEnabled", typeof(bool), typeof(TabItemEx), new FrameworkPropertyMetadata(defaultValue: true));
        public static readonly DependencyProperty UseAltToolBarProperty = DependencyProperty.RegisterAttached("UseAltToolBar", typeof(bool), typeof(TabItemEx), new FrameworkPropertyMetadata(false));

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.Property == TabEnabledProperty)
            {
                // False collapses the tab rather than disabling it, so it also takes no room in
                // the header row.
                Visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
            }
            base.OnPropertyChanged(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<FuncItem> GetToolBar(DependencyObject obj)
        {
            // Because the property inherits, a descendant usually gets the tab's list here and
            // nothing is created; only when no list exists up the tree is a new one stored locally
            // on obj.
            List<FuncItem> list = obj.GetValue(ToolBarProperty) as List<FuncItem>;
            if (list == null)
            {
                list = new List<FuncItem>();
                obj.SetValue(ToolBarProperty, list);
            }
            return (List<FuncItem>)obj.GetValue(ToolBarProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<FuncItem> GetAltToolBar(DependencyObject obj)
        {
            List<FuncItem> list = obj.GetValue(AltToolBarProperty) as List<FuncItem>;
            if (list == null)
            {
                list = new List<FuncItem>();
                obj.SetValue(AltToolBarProperty, list);
            }
            return (List<FuncItem>)obj.GetValue(AltToolBarProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetToolBar(DependencyObject obj, FuncItem value)
        {
            obj.SetValue(ToolBarProperty, new List<FuncItem> { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetAltToolBar(DependencyObject obj, FuncItem value)
        {
            obj.SetValue(AltToolBarProperty, new List<FuncItem> { value });
        }

        /// <summary>
        /// HasToolBar reads the raw value, so unlike ToolBar it never creates a list and stays
        /// false until a list exists on this tab or an ancestor.
        /// </summary>
        public bool HasToolBar { [MethodImpl(MethodImplOptions.NoInlining)]get { return GetValue(ToolBarProperty) != null; } }
        public List<FuncItem> ToolBar { [MethodImpl(MethodImplOptions.NoInlining)]get { return GetToolBar(this); } }
        public List<FuncItem> AltToolBar { [MethodImpl(MethodImplOptions.NoInlining)]get { return GetAltToolBar(this); } }
        public bool TabEnabled { [MethodImpl(MethodImplOptions.NoInlining)]get { return (bool)GetValue(TabEnabledProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(TabEnabledProperty, value); } }
        /// <summary>
        /// UseAltToolBar only stores the choice, false by default; nothing in this class switches
        /// between the lists.
        /// </summary>
        public bool UseAltToolBar { [MethodImpl(MethodImplOptions.NoInlining)]get { return (bool)GetValue(UseAltToolBarProperty); } [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(UseAltToolBarProperty, value); } }
    }
}

/*
 * A templated ContentControl for one settings row: header, separator, the content editor, optional
 * unit and appendix, and an enable switch. Header and Unit are inheritable attached properties
 * owned by FrameworkElement, so nested elements can read the row's header and unit. Enabled is
 * pushed into the content's IsEnabled, and the enable switch is shown only when Enabled has a
 * local value, which the class checks both when Enabled changes and once after initialization.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class Setting : ContentControl
    {
        public const string EnabledPropertyName = "Enabled";
        public const string EnableSwitchVisibilityPropertyName = "EnableSwitchVisibility";

        /// <summary>
        /// Owner type FrameworkElement and Inherits let Setting.Header be set on any element and
        /// flow down to its children; Unit below works the same way.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.RegisterAttached("Header", typeof(string), typeof(FrameworkElement), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty SeperatorProperty = DependencyProperty.Register("Seperator", typeof(string), typeof(Setting), new UIPropertyMetadata(":"));
        public static readonly DependencyProperty UnitProperty = DependencyProperty.RegisterAttached("Unit", typeof(object), typeof(FrameworkElement), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static readonly DependencyProperty AppendixProperty = DependencyProperty.Register("Appendix", typeof(object), typeof(Setting), new UIPropertyMetadata(null));
        /// <summary>
        /// HeaderWidth defaults to 240 and the separator to ":".
        /// </summary>
        public static readonly DependencyProperty HeaderWidthProperty = DependencyProperty.Register("HeaderWidth", typeof(int), typeof(Setting), new UIPropertyMetadata(240));
        /// <summary>
        /// Enabled defaults to true, binds two-way by default so a bound switch can write back, and
        /// runs EnabledChanged on each change.
        /// </summary>
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register(EnabledPropertyName, typeof(bool), typeof(Setting), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, EnabledChanged));

        /// <summary>
        /// The key stays private, so only this class can set EnableSwitchVisibility; templates and
        /// other code can only read it through the public property.
        /// </summary>
        private static readonly DependencyPropertyKey EnableSwitchVisibilityKey = DependencyProperty.RegisterReadOnly(EnableSwitchVisibilityPropertyName, typeof(Visibility), typeof(Setting), new PropertyMetadata(Visibility.Collapsed));
        public static readonly DependencyProperty EnableSwitchVisibilityProperty = EnableSwitchVisibilityKey.DependencyProperty;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Setting()
        {
            // Overriding DefaultStyleKey makes WPF look up the theme style keyed by the Setting
            // type, which supplies the row's template.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(Setting), new FrameworkPropertyMetadata(typeof(Setting)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Setting()
        {
            MinHeight = 20;
            // Initialized fires after markup properties are applied, which is when
            // EnableSwitch_Initialized can tell whether Enabled was set.
            Initialized += EnableSwitch_Initialized;
        }

        public string Header
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return GetHeader(this); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetHeader(this, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHeader(DependencyObject obj)
        {
            return (string)obj.GetValue(HeaderProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetHeader(DependencyObject obj, string value)
        {
            obj.SetValue(HeaderProperty, value);
        }

        public string Seperator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return (string)GetValue(SeperatorProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(SeperatorProperty, value); }
        }

        public object Unit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return GetUnit(this); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetUnit(this, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object GetUnit(DependencyObject obj)
        {
            return obj.GetValue(UnitProperty);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetUnit(DependencyObject obj, object value)
        {
            obj.SetValue(UnitProperty, value);
        }

        public object Appendix
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return GetValue(AppendixProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(AppendixProperty, value); }
        }

        public int HeaderWidth
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return (int)GetValue(HeaderWidthProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(HeaderWidthProperty, value); }
        }

        public bool Enabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return (bool)GetValue(EnabledProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]set { SetValue(EnabledProperty, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void EnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var st = (Setting)d;
            if (e.Property == EnabledProperty)
            {
                // A local value means markup or code set or bound Enabled; left at its default the
                // switch stays collapsed. E.g. Enabled="{Binding IsOn}" shows the switch, omitting
                // Enabled hides it.
                bool enabled = st.ReadLocalValue(Setting.EnabledProperty) != DependencyProperty.UnsetValue;
                var visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
                SetEnableSwitchVisibility(st, visibility);

                // Only UIElement content is disabled, and only when Enabled changes, so content
                // assigned later or non-UIElement content such as a plain string keeps its own
                // state.
                var uie = st.Content as UIElement;
                if (null != uie)
                {
                    uie.IsEnabled = (bool)e.NewValue;
                }
            }
        }

        public Visibility EnableSwitchVisibility { [MethodImpl(MethodImplOptions.NoInlining)]get { return (Visibility)GetValue(EnableSwitchVisibilityProperty); } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetEnableSwitchVisibility(DependencyObject element, object value)
        {
            element.SetValue(EnableSwitchVisibilityKey, value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnableSwitch_Initialized(object sender, EventArgs e)
        {
            // Needed because setting Enabled locally to its default true fires no change callback,
            // so without this check Enabled="True" would leave the switch hidden.
            var enabled = ReadLocalValue(Setting.EnabledProperty) != DependencyProperty.UnsetValue;
            var visibility = enabled ? Visibility.Visible : Visibility.Collapsed;
            SetEnableSwitchVisibility(this, visibility);
        }
   }
}

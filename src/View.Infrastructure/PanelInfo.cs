/*
 * Holds one panel's display settings as WPF dependency properties, so XAML, bindings and styles
 * can set them and code can read them back through plain CLR wrappers. Panel.InfoProperty is typed
 * to hold one of these objects, which ties a set of settings to a control. Title and Category
 * start as null. Every boolean flag starts as true, so a new instance enables back-navigation,
 * header, title, status, toolbar and state shortcuts until a flag is cleared. Because the class
 * derives from DependencyObject, reads and writes must happen on the thread that created the
 * instance.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Runtime.CompilerServices;
    using System.Windows;

    /// <summary>
    /// Defines the object that contains all information for a panel.
    /// </summary>
    public class PanelInfo : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="PanelInfo.Title"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(PanelInfo), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.Category"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CategoryProperty = DependencyProperty.Register("Category", typeof(string), typeof(PanelInfo), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.AllowBack"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AllowBackProperty = DependencyProperty.Register("AllowBack", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.ShowHeader"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowHeaderProperty = DependencyProperty.Register("ShowHeader", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.ShowTitle"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowTitleProperty = DependencyProperty.Register("ShowTitle", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.ShowStatus"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowStatusProperty = DependencyProperty.Register("ShowStatus", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.ShowToolbar"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowToolbarProperty = DependencyProperty.Register("ShowToolbar", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="PanelInfo.ShowStateShortCuts"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ShowStateShortCutsProperty = DependencyProperty.Register("ShowStateShortCuts", typeof(bool), typeof(PanelInfo), new UIPropertyMetadata(true));

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelInfo"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PanelInfo()
        {
        }

        /// <summary>
        /// Gets or sets the title of the panel.
        /// </summary>
        /// <value>A value that specifies the title of the panel.</value>
        public string Title
        {
            // The wrapper only forwards to GetValue, so it also returns a value set by a binding,
            // style or XAML, even though that value never went through the setter. Null is a legal
            // result because the registered default is null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (string)this.GetValue(TitleProperty); }
            // XAML and bindings write the dependency property directly rather than through this
            // setter, so any logic added here would not run for them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the category of the panel.
        /// </summary>
        /// <value>A value that specifies the category of the panel.</value>
        public string Category
        {
            // Returns null until a category is assigned. The cast to string is the only
            // conversion, and it passes a null value through unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (string)this.GetValue(CategoryProperty); }
            // Any string, including null, is accepted. Setting a value equal to the current one
            // raises no property change.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(CategoryProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel allows back-navigation.
        /// </summary>
        /// <value>A value that specifies wether the panel allows back-navigation.</value>
        public bool AllowBack
        {
            // Reads true unless cleared, because the registered default is true. The unboxing cast
            // never sees null, because a bool dependency property rejects null in SetValue.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(AllowBackProperty); }
            // Passing false overrides the default with a local value, and ClearValue on
            // AllowBackProperty returns it to true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(AllowBackProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel has a header.
        /// </summary>
        /// <value>A value that specifies wether the panel has a header.</value>
        public bool ShowHeader
        {
            // ShowHeader and ShowTitle are independent flags, so nothing here turns the title off
            // when the header is hidden.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ShowHeaderProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ShowHeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel shows the title.
        /// </summary>
        /// <value>A value that specifies wether the panel shows the title.</value>
        public bool ShowTitle
        {
            // Defaults to true. Like the other flags it is stored per instance, so changing it on
            // one PanelInfo does not affect any other.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ShowTitleProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ShowTitleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel shows the status.
        /// </summary>
        /// <value>A value that specifies wether the panel shows the status.</value>
        public bool ShowStatus
        {
            // Defaults to true, the same as the other display flags.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ShowStatusProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ShowStatusProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel has a toolbar.
        /// </summary>
        /// <value>A value that specifies wether the panel has a toolbar.</value>
        public bool ShowToolbar
        {
            // Only the on/off flag is stored here. The toolbar's contents are held in the ToolBar
            // attached properties of Panel.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ShowToolbarProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ShowToolbarProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the panel uses status shortcuts.
        /// </summary>
        /// <value>A value that specifies wether the panel uses status shortcuts.</value>
        public bool ShowStateShortCuts
        {
            // Defaults to true, so shortcuts stay enabled unless a panel clears this flag.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ShowStateShortCutsProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ShowStateShortCutsProperty, value); }
        }
    }
}

/*
 * Describes one toolbar entry as dependency properties: a header and a command with its parameter,
 * plus an alternative header, command and parameter, and a flag that chooses between the two sets.
 * Nothing here runs a command or picks a set; these objects only carry the values, and the toolbar
 * lists in Panel hold them. Activated starts as true and UseAlternative as false, so a new entry
 * is active and uses its main set. Every object-typed value starts as null. Being a
 * DependencyObject, an instance must be read and written on the thread that created it.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Represents a function with a toolbar representation.
    /// </summary>
    public class Function : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="Function.Header"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Function.Activated"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ActivatedProperty = DependencyProperty.Register("Activated", typeof(bool), typeof(Function), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifies the <see cref="Function.Command"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Function.CommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Function.AltHeader"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AltHeaderProperty = DependencyProperty.Register("AltHeader", typeof(object), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Function.UseAlternative"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty UseAlternativeProperty = DependencyProperty.Register("UseAlternative", typeof(bool), typeof(Function), new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="Function.AltCommand"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AltCommandProperty = DependencyProperty.Register("AltCommand", typeof(ICommand), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Function.AltCommandParameter"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty AltCommandParameterProperty = DependencyProperty.Register("AltCommandParameter", typeof(object), typeof(Function), new UIPropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="Function"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Function()
        {
        }

        /// <summary>
        /// Gets or sets the header for the function.
        /// </summary>
        /// <value>A value that specifies the header for the function.</value>
        public object Header
        {
            // Header is typed object, so it can hold a string or any other content, and the getter
            // returns it without a cast.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(HeaderProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wheter the function is activated.
        /// </summary>
        /// <value>A value that specifies wether the function is activated.</value>
        public bool Activated
        {
            // Defaults to true, so an entry counts as activated until it is set to false. Nothing
            // in this class links this flag to the command's CanExecute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(ActivatedProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(ActivatedProperty, value); }
        }

        /// <summary>
        /// Gets or sets the command to invoke when the function must be executed.
        /// </summary>
        /// <value>A value that specifies the command to invoke when the function must be executed.</value>
        public ICommand Command
        {
            // Null until a command is assigned. The cast to ICommand passes null through
            // unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ICommand)this.GetValue(CommandProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter for the <see cref="Function.Command"/>.
        /// </summary>
        /// <value>A value that specifies the parameter for the <see cref="Function.Command"/>.</value>
        public object CommandParameter
        {
            // Stored independently of Command, so a parameter can be set without a command, and a
            // command without a parameter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(CommandParameterProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alternative header for the function.
        /// </summary>
        /// <value>A value that specifies the alternative header for the function.</value>
        public object AltHeader
        {
            // AltHeader is never filled from Header, so it stays null unless it is set, even while
            // UseAlternative is true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(AltHeaderProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(AltHeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating wether the alternative representation should be used.
        /// </summary>
        /// <value>A value that specifies wether the alternative representation should be used.</value>
        public bool UseAlternative
        {
            // Defaults to false, so the main Header, Command and CommandParameter form the active
            // set. Changing this flag leaves the stored values of both sets as they are.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)this.GetValue(UseAlternativeProperty); }
            // Setting true does not check that AltHeader or AltCommand has been set, so the
            // alternative set may be entirely null.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(UseAlternativeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the alternative command to invoke when the function must be executed.
        /// </summary>
        /// <value>A value that specifies the alternative command to invoke when the function must be executed.</value>
        public ICommand AltCommand
        {
            // Stored separately from Command. Both can be set at once, and neither is cleared when
            // UseAlternative changes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (ICommand)this.GetValue(AltCommandProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(AltCommandProperty, value); }
        }

        /// <summary>
        /// Gets or sets the parameter for the <see cref="Function.AltCommand"/>.
        /// </summary>
        /// <value>A value that specifies the parameter for the <see cref="Function.AltCommand"/>.</value>
        public object AltCommandParameter
        {
            // Pairs with AltCommand the same way CommandParameter pairs with Command, and is null
            // by default.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.GetValue(AltCommandParameterProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(AltCommandParameterProperty, value); }
        }
    }
}

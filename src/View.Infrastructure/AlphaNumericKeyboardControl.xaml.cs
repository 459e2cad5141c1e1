/*
 * Turns clicks on the keyboard's buttons into character events and switches among four layout
 * grids. A single Button.Click handler on the root grid reads the clicked button's Uid. Control
 * Uids change Layout or send backspace (8) or line feed (10), and any other Uid sends its first
 * character. Setting Layout runs the property-changed callback, which makes exactly one of the
 * four grids visible. The capslock field makes a plain shift one-shot: it is false after a plain
 * shift, and the next character sent flips Layout back between Standard and StandardShift and sets
 * it true again.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a control that shows a keyboard.
    /// </summary>
    public partial class AlphaNumericKeyboardControl : UserControl
    {
        /// <summary>
        /// Identifies the <see cref="AlphaNumericKeyboardControl.Layout"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register("Layout", typeof(LayoutView), typeof(AlphaNumericKeyboardControl), new PropertyMetadata(LayoutView.Standard, LayoutProperty_PropertyChanged));

        /// <summary>
        /// Defines the standardized caps-lock behavior.
        /// </summary>
        private bool capslock = true;

        /// <summary>
        /// Defines the key-event.
        /// </summary>
        private EventHandler<KeyboardEventArgs> keyboardEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="AlphaNumericKeyboardControl"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AlphaNumericKeyboardControl()
        {
            // InitializeComponent must run before anything sets Layout, because the change
            // callback uses the named grids, which are null until the XAML is loaded.
            this.InitializeComponent();
            // The registered default is already Standard, and the XAML already shows only the
            // standard grid, so the control starts in the standard letter layout either way.
            this.Layout = LayoutView.Standard;
        }

        /// <summary>
        /// Raises the key-event.
        /// </summary>
        /// <param name="c">The character of the key.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnKeyboardEvent(char c)
        {
            // handle event
            EventHandler<KeyboardEventArgs> handler = this.keyboardEvent;
            // The handler was copied to a local first, so an unsubscribe between this check and
            // the call cannot make the call on null.
            if (handler != null)
            {
                // The event fires before the layout toggle below, so handlers see the layout in
                // which the key was pressed.
                handler(this, new KeyboardEventArgs(c));
            }

            // handle caps lock
            if (this.capslock)
            {
                // While capslock is true (the initial state, and the state after any caps or
                // layout button), the layout stays the same after each key.
                return;
            }

            // The flag is reset first so that a plain shift affects only one key. Example:
            // bShift_Standard sets StandardShift and false; one typed key then sets true and
            // returns the layout to Standard, so the next key is unshifted.
            this.capslock = true;
            // Only the letter layouts toggle. If Layout is Numeric or NumericShift here, only the
            // flag is reset.
            switch (this.Layout)
            {
                case LayoutView.Standard:
                    this.Layout = LayoutView.StandardShift;
                    break;
                case LayoutView.StandardShift:
                    this.Layout = LayoutView.Standard;
                    break;
            }
        }

        /// <summary>
        /// Gets or sets the layouf of the keyboard.
        /// </summary>
        /// <value>A value that specifies the current keyboard layout.</value>
        public LayoutView Layout
        {
            // Reads the dependency value, which defaults to Standard.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (LayoutView)this.GetValue(LayoutProperty); }
            // Setting a different value runs LayoutProperty_PropertyChanged, which updates grid
            // visibility. Setting the current value again does not run it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.SetValue(LayoutProperty, value); }
        }

        /// <summary>
        /// Defines the key-event.
        /// </summary>
        public event EventHandler<KeyboardEventArgs> KeyboardEvent
        {
            // Subscribers are combined into the private delegate field that OnKeyboardEvent
            // invokes.
            [MethodImpl(MethodImplOptions.NoInlining)]
            add { this.keyboardEvent += value; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove { this.keyboardEvent -= value; }
        }

        /// <summary>
        /// Handles the <see cref="AlphaNumericKeyboardControl.Layout"/> dependency value has changed.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The dependency property has changed arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LayoutProperty_PropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it gets the instance from d and ignores any
            // other object.
            AlphaNumericKeyboardControl ctrl = d as AlphaNumericKeyboardControl;
            if (ctrl == null)
            {
                return;
            }

            // decide which layout to show
            LayoutView newLayout = (LayoutView)e.NewValue;
            // At most one of the four independent checks can match, and each leaves exactly one
            // grid visible. A value that matches none leaves visibility unchanged.
            if (newLayout == LayoutView.Standard)
            {
                ctrl.standard.Visibility = Visibility.Visible;
                ctrl.standardShift.Visibility = Visibility.Collapsed;
                ctrl.numeric.Visibility = Visibility.Collapsed;
                ctrl.numericShift.Visibility = Visibility.Collapsed;
            }

            if (newLayout == LayoutView.StandardShift)
            {
                ctrl.standard.Visibility = Visibility.Collapsed;
                ctrl.standardShift.Visibility = Visibility.Visible;
                ctrl.numeric.Visibility = Visibility.Collapsed;
                ctrl.numericShift.Visibility = Visibility.Collapsed;
            }

            // The numeric layouts use their own two grids, separate from the letter grids.
            if (newLayout == LayoutView.Numeric)
            {
                ctrl.standard.Visibility = Visibility.Collapsed;
                ctrl.standardShift.Visibility = Visibility.Collapsed;
                ctrl.numeric.Visibility = Visibility.Visible;
                ctrl.numericShift.Visibility = Visibility.Collapsed;
            }

            if (newLayout == LayoutView.NumericShift)
            {
                ctrl.standard.Visibility = Visibility.Collapsed;
                ctrl.standardShift.Visibility = Visibility.Collapsed;
                ctrl.numeric.Visibility = Visibility.Collapsed;
                ctrl.numericShift.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Handles the click event of the keyboard's buttons.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The event arguments.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeyboardEvent_Click(object sender, RoutedEventArgs e)
        {
            // convert source to element
            FrameworkElement e2 = e.Source as FrameworkElement;
            // Source is the element that raised Click, as seen at this grid. A source that is not
            // a FrameworkElement is ignored.
            if (e2 == null)
            {
                return;
            }

            // determine the semantic from the key's uid
            string uid = e2.Uid;
            // Dispatch goes by the button's Uid, which combines the key's role with the layout it
            // sits in, so each layout's copy of a control key has its own case.
            switch (uid)
            {
                //// ShiftLock Standard
                case "bCaps_Standard":
                    // Caps on the standard grid shows the shifted grid and keeps it, because
                    // capslock true stops OnKeyboardEvent from toggling back.
                    this.Layout = LayoutView.StandardShift;
                    this.capslock = true;
                    break;
                case "bCaps_StandardShift":
                    this.Layout = LayoutView.Standard;
                    this.capslock = true;
                    break;

                //// Shift Standard
                case "bShift_Standard":
                    // Plain shift sets capslock false, so the next character key switches Layout
                    // back once.
                    this.Layout = LayoutView.StandardShift;
                    this.capslock = false;
                    break;
                case "bShift_StandardShift":
                    this.Layout = LayoutView.Standard;
                    this.capslock = false;
                    break;

                //// Shift Numeric
                case "bShift_Numeric":
                    // Numeric shift always acts as a lock: capslock is true, so the shifted
                    // numeric grid stays until shift is pressed again.
                    this.Layout = LayoutView.NumericShift;
                    this.capslock = true;
                    break;
                case "bShift_NumericShift":
                    this.Layout = LayoutView.Numeric;
                    this.capslock = true;
                    break;

                //// ABC / 123 Standard
                case "bABC_Numeric":
                    // Switching between letter and numeric layouts clears any pending one-shot
                    // shift by setting capslock true, so the next key does not flip the new
                    // layout.
                    this.Layout = LayoutView.Standard;
                    this.capslock = true;
                    break;
                case "bABC_NumericShift":
                    this.Layout = LayoutView.Standard;
                    this.capslock = true;
                    break;
                case "b123_Standard":
                    this.Layout = LayoutView.Numeric;
                    this.capslock = true;
                    break;
                case "b123_StandardShift":
                    this.Layout = LayoutView.Numeric;
                    this.capslock = true;
                    break;

                //// Back Numeric
                case "bBackSpace_NumericShift":
                    // Backspace is sent as character 8 and, like any key, uses up a pending
                    // one-shot shift in the letter layouts.
                    this.OnKeyboardEvent((char)8);
                    break;
                case "bBackSpace_Numeric":
                    this.OnKeyboardEvent((char)8);
                    break;
                case "bBackSpace_StandardShift":
                    this.OnKeyboardEvent((char)8);
                    break;
                case "bBackSpace_Standard":
                    this.OnKeyboardEvent((char)8);
                    break;

                //// Return Numeric
                case "bReturn_NumericShift":
                    // Return is sent as line feed, character 10.
                    this.OnKeyboardEvent((char)10);
                    break;
                case "bReturn_Numeric":
                    this.OnKeyboardEvent((char)10);
                    break;
                case "bReturn_Standard":
                    this.OnKeyboardEvent((char)10);
                    break;
                case "bReturn_StandardShift":
                    this.OnKeyboardEvent((char)10);
                    break;

                //// Normal Key
                default:
                    // Any other Uid sends its first character, so a key's Uid must be non-empty
                    // and begin with the character it types. For example, a Uid starting with 'Q'
                    // sends 'Q'.
                    this.OnKeyboardEvent(uid[0]);
                    break;
            }

            //// raise to parent control to enable selection of this panel
            e.Handled = false;
        }
    }
}

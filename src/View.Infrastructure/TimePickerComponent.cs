/*
 * A TextBox that edits one number of at most two digits, such as one part of a time, held in the
 * integer Value and bounded by MinValue and MaxValue through TimePickerUtil. Text is bound two-way
 * to Value at initialization, so every edit passes through Value and is re-validated in
 * ValueChanged before it shows. Keyboard handling replaces normal text entry: typed digits
 * overwrite the character at the caret, Up and Down step the number, and arrow or Tab keys at the
 * edges raise Next or Previous. A host can chain several fields by handling those events and
 * moving focus.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class TimePickerComponent : TextBox
    {
        /// <summary>
        /// These names are used both to register the properties and as the binding path in
        /// OnInitialized, so they must match the property names.
        /// </summary>
        public const string TextFormatPropertyName = "TextFormat";
        public const string MinValuePropertyName = "MinValue";
        public const string MaxValuePropertyName = "MaxValue";
        public const string ValuePropertyName = "Value";

        /// <summary>
        /// TextFormat is read only once, in OnInitialized, as the binding's StringFormat; changing
        /// it later does not change the displayed text.
        /// </summary>
        public static readonly DependencyProperty TextFormatProperty =
            DependencyProperty.Register(TextFormatPropertyName, typeof(string), typeof(TimePickerComponent),
                                        new UIPropertyMetadata(null));

        public string TextFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (string)GetValue(TextFormatProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(TextFormatProperty, value); }
        }

        public static readonly DependencyProperty MinValueProperty =
            DependencyProperty.Register(MinValuePropertyName, typeof(int), typeof(TimePickerComponent),
                                        new UIPropertyMetadata(0));

        public int MinValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (int)GetValue(MinValueProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(MinValueProperty, value); }
        }

        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register(MaxValuePropertyName, typeof(int), typeof(TimePickerComponent),
                                        new UIPropertyMetadata(0));

        public int MaxValue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (int)GetValue(MaxValueProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(MaxValueProperty, value); }
        }

        /// <summary>
        /// Value binds two-way by default and every change runs ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(ValuePropertyName, typeof(int), typeof(TimePickerComponent),
                                        new FrameworkPropertyMetadata(0,
                                                                      FrameworkPropertyMetadataOptions.
                                                                          BindsTwoWayByDefault,
                                                                      ValueChanged));

        public int Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (int)GetValue(ValueProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ValueProperty, value); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var tp = (TimePickerComponent)d;
            var number = TimePickerUtil.ValidateNumber(tp.Value, tp.MinValue, tp.MaxValue);
            // Assigning the validated number raises this callback again only when it differs from
            // the current Value, so an unchanged result ends the cycle.
            tp.Value = number;
        }

        /// <summary>
        /// Next and Previous carry only the sender and empty arguments; nothing happens when no
        /// handler is attached.
        /// </summary>
        public event EventHandler Next;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FireNextEvent()
        {
            if (Next != null)
            {
                Next(this, EventArgs.Empty);
            }
        }

        public event EventHandler Previous;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void FirePreviousEvent()
        {
            if (Previous != null)
            {
                Previous(this, EventArgs.Empty);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnInitialized(EventArgs e)
        {
            // Source is this control and the path is Value, so Text always shows Value formatted
            // by TextFormat, and edits to Text flow back into Value.
            var txtb = new Binding(ValuePropertyName) { StringFormat = TextFormat, Source = this };
            txtb.Mode = BindingMode.TwoWay;
            SetBinding(TextProperty, txtb);

            base.OnInitialized(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnKeyUp(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Up:
                    Increment_Decrement_Number(true);
                    break;
                case Key.Down:
                    Increment_Decrement_Number(false);
                    break;
                // Any other key, such as Backspace or Delete after they changed Text, makes Value
                // re-read from Text so the number stays in step with what is shown.
                default:
                    Value = TimePickerUtil.ValidateNumber(Text, MinValue, MaxValue);
                    break;
            }
            base.OnKeyUp(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Left:
                    // Left leaves the field only from the first position; elsewhere it moves the
                    // caret normally.
                    if (CaretIndex == 0)
                    {
                        FirePreviousEvent();
                        e.Handled = true;
                    }
                    break;
                case Key.Right:
                    // Right leaves the field as soon as the caret is past the first digit, not
                    // only at the end.
                    if (CaretIndex > 0)
                    {
                        FireNextEvent();
                        e.Handled = true;
                    }
                    break;
                case Key.Tab:
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        FirePreviousEvent();
                    }
                    else
                    {
                        FireNextEvent();
                    }
                    // Tab is always marked handled, so WPF's own focus traversal never runs; focus
                    // moves only through Next or Previous handlers.
                    e.Handled = true;
                    break;
            }
            base.OnPreviewKeyDown(e);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            // delete previously selected text
            if (SelectionLength > 0)
            {
                // Removing the selection first means GetNewTextValue composes the number from the
                // characters that remain.
                Text = Text.Remove(SelectionStart, SelectionLength);
            }

            var txt = GetNewTextValue(e.Text);
            // "save" the index first            
            var idx = CaretIndex;

            // Assigning Value rewrites Text through the binding, which can move the caret, so the
            // caret was read before this step.
            var myNumber = TimePickerUtil.ValidateNumber(txt, MinValue, MaxValue);
            Value = myNumber;
            // The caret cycles 0, 1, 2, 0: e.g. Text "05" with caret 0 and input "3" becomes 35
            // with caret 1; then "7" gives 37, caret 2 and Next fires.
            CaretIndex = (idx + 1) % 3;
            // if we've hit the trailing zero, hop to next component
            if (CaretIndex == 2)
            {
                FireNextEvent();
            }
            // Handling the event stops TextBox from inserting the character itself, so only the
            // composed and validated number reaches Text.
            e.Handled = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnGotFocus(RoutedEventArgs e)
        {
            base.OnGotFocus(e);
            // A two-character value starts editing at its first digit; a shorter one puts the
            // caret at 1, after a single digit.
            CaretIndex = Text.Length == 2 ? 0 : 1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetNewTextValue(string input)
        {
            // With two characters the input replaces the one at the caret: caret 0 replaces the
            // first, any other caret the second. Shorter text grows by prepending at caret 0 or
            // appending otherwise, e.g. "5" with caret 1 and input "2" gives "52".
            if (Text.Length == 2)
            {
                if (CaretIndex == 0)
                {
                    return input + Text[1];
                }
                return Text[0] + input;
            }
            if (CaretIndex == 0)
            {
                return input + Text;
            }
            return Text + input;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Increment_Decrement_Number(bool increment)
        {
            // Stepping starts from the current Text rather than Value, with bounds and direction
            // passed on to TimePickerUtil.
            Value = TimePickerUtil.IncrementDecrementNumber(Text, MinValue, MaxValue, increment);
        }
    }
}

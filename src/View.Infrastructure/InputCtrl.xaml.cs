/*
 * Lets the user edit a value that is bound on another element, using this control's text box `tb`
 * and its on-screen keyboards. SetInputElement stores the element, the property and that
 * property's Binding. It then rebinds `tb` to the same path with an explicit update trigger and
 * chooses alphanumeric or numeric input, either from the forced attached value or from the current
 * value's type. OnKeyboardEvent turns keyboard-control keys into synthesized key or text input on
 * the focused `tb`. Enter pushes the text back to the source, drops the binding and raises
 * EnterClicked, so SetInputElement must run again before the next edit. InitUnit reads Unit to set
 * the metre and length flags that drive the numeric keyboard's conversion buttons and the 'm'/'f'
 * conversions.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Alrinor.Scanning.View.Infrastructure
{
    using static Converters;

    /// <summary>
    /// Interaction logic for InputCtrl.xaml
    /// </summary>
    public partial class InputCtrl 
    {

        #region fields

        /// <summary>
        /// used to store the input element.
        /// </summary>
        private FrameworkElement inputElement;

        /// <summary>
        /// used to store the corresponding dependency property of the input element.
        /// </summary>
        private DependencyProperty property;

        /// <summary>
        /// used to store the binding of the input element.
        /// </summary>
        private Binding binding;

        /// <summary>
        /// Attached nullable InputType with a null default; when it has a value on an input
        /// element, SetInputElement uses it instead of inferring the type from the bound value.
        /// </summary>
        public static readonly DependencyProperty ForcedInputTypeProperty = DependencyProperty.RegisterAttached("ForcedInputType", typeof(InputType?), typeof(FrameworkElement), new UIPropertyMetadata(null));

        /// <summary>
        /// Raised by the enter key only after the text has been written to the source and `tb` has
        /// been unbound, so handlers see the updated source value.
        /// </summary>
        public event EventHandler EnterClicked;
        #endregion

        public InputCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads the bound value without touching the input element: a throwaway element gets the
        /// same DataContext and a binding on Tag with only the path copied, so no converter runs
        /// and the raw source value (or null if the path does not resolve) is returned before the
        /// binding is removed.
        /// </summary>
        private object GetTagValue(FrameworkElement sourceElement, Binding b)
        {
            var f = new FrameworkElement();
            f.DataContext = sourceElement.DataContext;
            Binding newBinding = new Binding(b.Path.Path);
            BindingOperations.SetBinding(f, FrameworkElement.TagProperty, newBinding);
            var tmp = f.Tag;
            BindingOperations.ClearAllBindings(f);
            return tmp;
        }

        /// <summary>
        /// Binds the text box to the binding of the given input element.
        /// </summary>
        /// <returns>True, if the update was succeeded, false otherwise.</returns>
        public bool SetInputElement(FrameworkElement inputElement, DependencyProperty property)
        {
            // The fields are overwritten even when the new arguments are null, so a failed call
            // still forgets the previous element.
            this.inputElement = inputElement;
            this.property = property;

            if (this.inputElement == null || this.property == null)
            {
                binding = null;
            }
            else
            {
                // GetBinding yields only a plain Binding on this element and property; a missing
                // binding, or one of another kind, takes the false branch below.
                binding = BindingOperations.GetBinding(this.inputElement, this.property);
            }

            if (this.binding == null)
            {
                // Unbinding `tb` here keeps it from showing or writing back the value of a
                // previously set element.
                BindingOperations.ClearBinding(tb, TextBox.TextProperty);
                return false;
            }


            InputType? inputType = GetForcedInputType(inputElement);
            if (!inputType.HasValue || inputType == null)
            {
                // Inference from the raw value: null or string gives Alphanumeric, double or int
                // gives Numeric (a boxed int? arrives as int or null), and any other type leaves
                // inputType null so the method returns false; for example a bound int property
                // with no forced type becomes Numeric.
                var tagValue = GetTagValue(this.inputElement, this.binding);
                if (tagValue == null || tagValue is string)
                {
                    //textBox ist voreingestellt
                    inputType = InputType.Alphanumeric;
                    // The keyboard layout is reset only on the inferred alphanumeric path; a
                    // forced type leaves the layout as it was.
                    alphaNumericKbd.Layout = LayoutView.Standard;
                }
                else if (tagValue is double || tagValue is double? ||
                         tagValue is int || tagValue is int?)
                {
                    inputType = InputType.Numeric;
                }
            }

            if (!inputType.HasValue || inputType == null)
            {
                //something went terrible wrong ...
                return false;
            }
            // The stored InputType is what the ',' and '.' handling checks later.
            this.InputType = inputType.Value;

            // Only Path, Converter, ConverterParameter and StringFormat are copied, and the path
            // is resolved against this DataContext. TextBox.Text binds two-way by default. With
            // the Explicit trigger, typed text reaches the source only when the enter key calls
            // UpdateSource.
            this.tb.DataContext = inputElement.DataContext;
            Binding tmpBinding = new Binding()
            {
                Path = this.binding.Path,
                UpdateSourceTrigger = UpdateSourceTrigger.Explicit,
                Converter = this.binding.Converter,                
                ConverterParameter = this.binding.ConverterParameter,
                StringFormat = this.binding.StringFormat
            };
            BindingOperations.SetBinding(tb, TextBox.TextProperty, tmpBinding);
            BindingExpression exp = BindingOperations.GetBindingExpression(tb, TextBox.TextProperty);
            if (exp != null)
            {
                // UpdateTarget loads the current source value into `tb` before the text is
                // selected.
                exp.UpdateTarget();
            }
            // Selecting all text means the first typed character replaces the old value instead of
            // appending to it.
            this.tb.Select(0,tb.Text.Length);

            return true;
        }

        public void SetMaxLength(int maxLength)
        {
            this.tb.MaxLength = maxLength;
        }

        public void InitUnit()
        {
            // Unit is matched by its ToString text against "Meter", "FeetUS" and "FeetInt". For
            // example, "FeetUS" gives current and initial in metres false and IsLengthUnit true,
            // so the conversion buttons show; "Meter" gives IsLengthUnit true but hides them; a
            // null Unit clears all flags.
            bool _isCurrentUnitInMeters = false;
            bool _isLengthUnit = false;
            string _unit = "";
            if (Unit != null)
            {
                _unit = Unit.ToString();
                _isCurrentUnitInMeters = "Meter".Equals(Unit.ToString());
                _isLengthUnit = "FeetUS".Equals(Unit.ToString()) || "FeetInt".Equals(Unit.ToString());
            }
            IsCurrentUnitInMeters = _isCurrentUnitInMeters;
            // The initial flag is fixed here, while IsCurrentUnitInMeters is later changed by the
            // 'm' and 'f' keys.
            IsInitialUnitInMeters = IsCurrentUnitInMeters;
            IsLengthUnit = _isCurrentUnitInMeters ? true : _isLengthUnit;
            // Called after the flags are set because button visibility reads IsLengthUnit and
            // IsInitialUnitInMeters.
            SetNumericKbdButtons(_unit);
        }

        #region event handlers

        /// <summary>
        /// Handles the keys of the on-screen keyboards.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyboardEvent(object sender, KeyboardEventArgs e)
        {
            switch (e.Key)
            {
                    case (char)08://backspace
                         // Focusing first lets the synthesized Back key-down reach `tb` through
                         // the input manager.
                         tb.Focus();
                        InputManager.Current.ProcessInput(
                            new KeyEventArgs(
                                Keyboard.PrimaryDevice,
                                Keyboard.PrimaryDevice.ActiveSource, // This is the input source, but you could specify a custom one
                                0,
                                Key.Back)
                            { RoutedEvent = Keyboard.KeyDownEvent });
                        break;
                    case (char)10://enter
                        {                           
                            var bindingExpression = BindingOperations.GetBindingExpression(tb, TextBox.TextProperty);
                            if (bindingExpression != null)
                            {
                                // Writes the text through the copied converter and string format
                                // to the source property.
                                bindingExpression.UpdateSource();
                            }

                            // After unbinding, later keys no longer reach the source until
                            // SetInputElement binds `tb` again.
                            BindingOperations.ClearBinding(tb, TextBox.TextProperty);
                            if (EnterClicked != null)
                                EnterClicked(this, EventArgs.Empty);
                            break;
                        }
                    case (char)44:
                    case (char)46:
                        // In numeric mode a second separator is blocked: if the text already holds
                        // ',' or '.', the key becomes '\0' before being passed on, so "3,5"
                        // followed by '.' does not add a separator.
                        if ((this.InputType == InputType.Numeric))
                        {
                            if ((tb.Text.Contains('.')) || (tb.Text.Contains(',')))
                            {
                                e.Key = '\0';
                            }
                        }
                        handleFocusAndInput(e);
                        break;
                    case (char)177: // ± Key on Keyboard (toggle sign)
                        {                           
                            tb.Focus();

                            // The caret is saved because Home moves it to the start. After the
                            // sign is inserted or deleted, it is put back one place right or left
                            // so it stays next to the same digit: with "12|3" at 2, the result is
                            // "-12|3" at 3. A caret at 0 is left where Home and the edit put it.
                            int selectStart = tb.SelectionStart;
                            if (!tb.Text.StartsWith("-"))
                            {
                                //go to first character
                                InputManager.Current.ProcessInput(
                     new KeyEventArgs(
                        Keyboard.PrimaryDevice,
                        Keyboard.PrimaryDevice.ActiveSource, // This is the input source, but you could specify a custom one
                        0,
                        Key.Home)
                     { RoutedEvent = Keyboard.KeyDownEvent });

                                InputManager.Current.ProcessInput(
                                     new TextCompositionEventArgs(Keyboard.PrimaryDevice,
                                        new TextComposition(InputManager.Current, Keyboard.FocusedElement, "-"))
                                     { RoutedEvent = UIElement.TextInputEvent });

                                if (selectStart > 0)
                                {
                                    this.tb.SelectionStart = selectStart + 1;
                                }

                                return;
                            }
                            else
                            {
                                //go to first character
                                InputManager.Current.ProcessInput(
                     new KeyEventArgs(
                        Keyboard.PrimaryDevice,
                        Keyboard.PrimaryDevice.ActiveSource, // This is the input source, but you could specify a custom one
                        0,
                        Key.Home)
                     { RoutedEvent = Keyboard.KeyDownEvent });

                                InputManager.Current.ProcessInput(
                                     new KeyEventArgs(Keyboard.PrimaryDevice,
                                        Keyboard.PrimaryDevice.ActiveSource, // This is the input source, but you could specify a custom one
                                        0,
                                        Key.Delete)
                                     { RoutedEvent = Keyboard.KeyDownEvent });

                                if (selectStart > 0)
                                {
                                    this.tb.SelectionStart = selectStart - 1;
                                }

                                return;
                            }
                        }
                    case 'm':
                        // Only a press from the numeric keyboard converts the whole text through
                        // TransfromToMeters and marks the current unit as metres; from any other
                        // keyboard 'm' is typed as a letter.
                        if (sender is NumericKeyboardControl)
                        {
                            this.tb.Text = TransfromToMeters(this.tb.Text);
                            IsCurrentUnitInMeters = true;
                        }
                        else
                        {
                            handleFocusAndInput(e);
                        }
                        break;
                    case 'f':
                        // Mirror of the 'm' case: the numeric keyboard converts through
                        // TransformFromMeters and clears the metre flag; other keyboards type 'f'.
                        if (sender is NumericKeyboardControl)
                        {
                            this.tb.Text = TransformFromMeters(this.tb.Text);
                            IsCurrentUnitInMeters = false;
                        }
                        else
                        {
                            handleFocusAndInput(e);
                        }
                        break;
                    default:
                        handleFocusAndInput(e);
                        break;
            }
        }

        private void tb_PreviewMouseDown(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                //workaround for catching LeftButton.Click event and ensure that the caret (insert point "|") should not set
                //inside of the text (this is not wanted by end-user and this config cause problems during keeyboard event handling)
                this.tb.SelectionStart = tb.Text.Length;
            }
        }

        /// <summary>
        /// Every typed character goes through here: `tb` is focused, then the key is injected as
        /// text input at the focused element, so it lands at the caret or replaces the selection.
        /// </summary>
        private void handleFocusAndInput(KeyboardEventArgs e)
        {
            this.tb.Focus();

            string key = e.Key.ToString();

            if ((key == ",") || (key == "."))
            {
                if (this.InputType == InputType.Numeric)
                {
                    // Numeric input always uses the UI culture's decimal separator, whichever of
                    // ',' or '.' was pressed; under a culture with "," as separator, '.' types
                    // ','.
                    key =
                        System.Globalization.CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator;
                }
            }

            InputManager.Current.ProcessInput(
                                new TextCompositionEventArgs(Keyboard.PrimaryDevice,
                                    new TextComposition(InputManager.Current, Keyboard.FocusedElement, key))
                                { RoutedEvent = UIElement.TextInputEvent });
        }
        #endregion

        #region methods

        /// <summary>
        /// Text that Double.TryParse rejects comes back unchanged; otherwise the parsed number is
        /// converted with Distance.TransfromFromSI and formatted to Distance.Decimals places.
        /// </summary>
        public static string TransformFromMeters(String Meters)
        {
            double result;
            if (Double.TryParse(Meters, out result))
            {
                result = Distance.TransfromFromSI(result);
            }
            else
            {
                return Meters;
            }

            return result.ToString(GetNumericStringFormat(Meters));
        }

        /// <summary>
        /// Same steps as TransformFromMeters, but the conversion uses Distance.TransfromToSI.
        /// </summary>
        public static String TransfromToMeters(String Feets)
        {
            double result;
            if (Double.TryParse(Feets, out result))
            {
                result = Distance.TransfromToSI(result);
            }
            else
            {
                return Feets;
            }

            return result.ToString(GetNumericStringFormat(Feets));
        }

        private static string GetNumericStringFormat(string number)
        {
            int decimals = Distance.Decimals;
            // The format depends only on Distance.Decimals: 3 gives "0.000", and 0 or less gives
            // "0", which rounds to a whole number.
            string format = decimals > 0 ? "0." + string.Join(string.Empty, Enumerable.Repeat("0", decimals)) : "0";

            return format;
        }

        private static int GetDecimalsFromString(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                return 0;

            int index = number.IndexOf('.');
            if (index <= 0)
                return 0;

            var decimals = number.Length - 1 - index;
            return decimals;
        }

        #region properties

        public bool IsCurrentUnitInMeters { get; set; }

        public bool IsInitialUnitInMeters { get; set; }

        public bool IsLengthUnit { get; set; }

        /// <summary>
        /// Does nothing when the numeric keyboard is absent. Labels follow the unit ("FeetUS" shows
        /// ft-&gt;m and m-&gt;ft, "FeetInt" shows fi-&gt;m and m-&gt;fi, anything else is blank).
        /// Both buttons share one visibility rule, and Hidden keeps their layout space.
        /// </summary>
        private void SetNumericKbdButtons(string unit)
        {
            if (this.numericKbd != null)
            {
                switch (unit)
                {
                    case "Meter":
                        {
                            this.numericKbd.BtnFeetsToMeters.Content = "";
                            this.numericKbd.BtnMetersToFeets.Content = "";
                            break;
                        }
                    case "FeetUS":
                        {
                            this.numericKbd.BtnFeetsToMeters.Content = "ft->m";
                            this.numericKbd.BtnMetersToFeets.Content = "m->ft";
                            break;
                        }
                    case "FeetInt":
                        {
                            this.numericKbd.BtnFeetsToMeters.Content = "fi->m";
                            this.numericKbd.BtnMetersToFeets.Content = "m->fi";
                            break;
                        }
                    default:
                        {
                            this.numericKbd.BtnFeetsToMeters.Content = "";
                            this.numericKbd.BtnMetersToFeets.Content = "";
                            break;
                        }
                }
                this.numericKbd.BtnFeetsToMeters.Visibility =
                    (this.IsLengthUnit && !this.IsInitialUnitInMeters)
                        ? Visibility.Visible
                        : Visibility.Hidden;
                this.numericKbd.BtnMetersToFeets.Visibility =
                    (this.IsLengthUnit && !this.IsInitialUnitInMeters)
                        ? Visibility.Visible
                        : Visibility.Hidden;
            }
        }

        public static InputType? GetForcedInputType(DependencyObject obj)
        {
            // Throws an invalid cast if something other than an InputType or null was stored under
            // this key.
            return (InputType?)obj.GetValue(ForcedInputTypeProperty);
        }

        public static void SetForcedInputType(DependencyObject obj, InputType? value)
        {
            obj.SetValue(ForcedInputTypeProperty, value);
        }

        /// <summary>
        /// Gets or sets the InputType.   
        /// </summary>
        public InputType InputType
        {
            // Defaults to Numeric until SetInputElement assigns a type.
            get { return (InputType)GetValue(InputTypeProperty); }
            set { SetValue(InputTypeProperty, value); }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for InputType.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty InputTypeProperty =
            DependencyProperty.Register("InputType", typeof(InputType), typeof(InputCtrl),
            new UIPropertyMetadata(InputType.Numeric));

        /// <summary>
        /// Gets or sets the Header.   
        /// </summary>
        public Object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Unit.
        /// </summary>
        public object Unit
        {
            // Any object works here, since only its ToString text is compared. No change callback
            // is registered in its metadata, so InitUnit must be called to apply a new unit.
            get { return GetValue(UnitProperty); }
            set { SetValue(UnitProperty, value); }
        }

        /// <summary>
        /// Using a DependencyProperty as the backing store for Header.  This enables animation, styling, binding, etc...
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(Object), typeof(InputCtrl),
            new UIPropertyMetadata(null));

        /// <summary>
        /// Header Property for the UnitCtrl dependency property Unit
        /// </summary>
        public static readonly DependencyProperty UnitProperty =
            DependencyProperty.Register("Unit", typeof(Object), typeof(InputCtrl),
            new UIPropertyMetadata(null));
        #endregion
        #endregion
    }
}

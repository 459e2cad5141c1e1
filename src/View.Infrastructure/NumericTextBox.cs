/*
 * Restricts typed input in a WPF text box to digits and the culture's group separator. Depending
 * on its properties, it also allows a leading negative sign, the decimal separator and spaces.
 * Typed text is checked in the preview text stage and rejected by marking the event handled. The
 * space key is blocked separately in the preview key stage.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Globalization;

namespace Alrinor.Scanning.View.Infrastructure
{
	/// <summary>
	/// A textbox that permits numeric values (0-9) only.
	/// </summary>
	public class NumericTextBox : TextBox
	{
		/// <summary>
		/// Identifies the AllowSpace property
		/// </summary>
		public static readonly DependencyProperty AllowSpaceProperty = DependencyProperty.Register("AllowSpace", typeof(Boolean), typeof(NumericTextBox), new UIPropertyMetadata(false));

		/// <summary>
		/// Identifies the AllowDecimalProperty property
		/// </summary>
		public static readonly DependencyProperty AllowDecimalsProperty = DependencyProperty.Register("AllowDecimals", typeof(Boolean), typeof(NumericTextBox), new UIPropertyMetadata(false));

		/// <summary>
		/// Identifies the AllowNegative property
		/// </summary>
		public static readonly DependencyProperty AllowNegativeProperty = DependencyProperty.Register("AllowNegative", typeof(Boolean), typeof(NumericTextBox), new UIPropertyMetadata(true));

        /// <summary>
        /// PropertyName
        /// </summary>
        public const string AllowSpacePropertyName = "AllowSpace";

        /// <summary>
        /// PropertyName
        /// </summary>
        public const string AllowDecimalsPropertyName = "AllowDecimals";

        /// <summary>
        /// PropertyName
        /// </summary>
        public const string AllowNegativePropertyName = "AllowNegative";

		/// <summary>
		/// OnPreviewTextInput event
		/// </summary>
		protected override void OnPreviewTextInput(TextCompositionEventArgs e)
		{
			// A handled preview event keeps the character from being inserted; the base handler
			// still runs either way.
			e.Handled = !ProcessTextInput(e);
			base.OnPreviewTextInput(e);
		}

		/// <summary>
		/// Determines wether the input is acceptable.
		/// </summary>
		/// <param name="e">Event args</param>
		/// <returns>True or false depending upon wether the text is numeric</returns>
		private bool ProcessTextInput(TextCompositionEventArgs e)
		{
			// Separators come from the current culture. For en-US the decimal separator is "." and
			// the group separator is ","; de-DE swaps them.
			NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat;
			string decimalSeparator = nfi.NumberDecimalSeparator;
			string groupSeparator = nfi.NumberGroupSeparator;
			string negativeSign = nfi.NegativeSign;

			// char.IsNumber accepts any Unicode numeric character, not only 0 to 9.
			char ch = e.Text.Length == 1 ? e.Text[0] : '\0';
			//Allow digits
			if (char.IsNumber(ch))
				return true;

			// The group separator is accepted regardless of AllowDecimals.
			if (e.Text.Equals(groupSeparator))
				return true;

			// The sign is accepted only while the box is empty. Typed first, "-" is accepted;
			// typed after "12", it is rejected.
			if (AllowNegative && this.Text.Length == 0 && e.Text.Equals(negativeSign))
				return true;

			if (AllowDecimals && e.Text.Equals(decimalSeparator)) //Allow separator if required
				return true;

			return false;
		}

		/// <summary>
		/// Preview keydown event
		/// </summary>
		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			if (!AllowSpace)
			{
				// When AllowSpace is true, Handled is left as it arrived, so space keys pass
				// through this step.
				e.Handled = e.Key == Key.Space;
			}

			base.OnPreviewKeyDown(e);
		}

		/// <summary>
		/// Decides wether the space character may be permitted in the input.
		/// </summary>
		public bool AllowSpace
		{
			get { return (Boolean)GetValue(AllowSpaceProperty); }
			set { SetValue(AllowSpaceProperty, value); }
		}

		/// <summary>
		/// Decides wether a decimal entry is permissable.
		/// </summary>
		public bool AllowDecimals
		{
			get { return (Boolean)GetValue(AllowDecimalsProperty); }
			set { SetValue(AllowDecimalsProperty, value); }
		}

		/// <summary>
		/// Decides wether a negative value is permissable.
		/// </summary>
		public bool AllowNegative
		{
			// Registered with a default of true, while AllowSpace and AllowDecimals default to
			// false.
			get { return (Boolean)GetValue(AllowNegativeProperty); }
			set { SetValue(AllowNegativeProperty, value); }
		}
	}
}

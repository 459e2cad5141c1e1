/*
 * Holds one entry for a list: display text, the underlying value and a selectable flag, each
 * stored as a dependency property so bindings can read and change them. EnumComboBox fills Text
 * and Value and reads them back through DisplayMemberPath and SelectedValuePath.
 */
using System.Windows;

namespace Alrinor.Scanning.View.Infrastructure
{
  /// <summary>
  /// As a DependencyObject, an instance is tied to the thread that created it, so its properties
  /// must be read and set on that thread.
  /// </summary>
  public class ComboBoxItemEx : DependencyObject
  {
    #region Text
    /// <summary>
    /// The text property of the <see cref="ComboBoxItemEx"/>.
    /// </summary>
    public static readonly DependencyProperty TextProperty = DependencyProperty
      .Register("Text",typeof(string),typeof(ComboBoxItemEx),new UIPropertyMetadata(null));

    /// <summary>
    /// Gets or sets the text displayed inside the <see cref="System.Windows.Controls.ComboBoxItem"/>.
    /// </summary>
    public string Text
    {
      get { return (string) GetValue(TextProperty); }
      set { SetValue(TextProperty, value); }
    }
    #endregion

    #region Value

    /// <summary>
    /// The value property of the <see cref="ComboBoxItemEx"/>.
    /// </summary>
    public static readonly DependencyProperty ValueProperty = DependencyProperty
      .Register("Value",typeof(object),typeof(ComboBoxItemEx),new UIPropertyMetadata(null));

    /// <summary>
    /// Gets or sets the value of the item.
    /// </summary>
    public object Value
    {
      get { return GetValue(ValueProperty); }
      set { SetValue(ValueProperty, value); }
    }
    #endregion
    #region IsSelectable

    /// <summary>
    /// The IsSelectable property of the <see cref="ComboBoxItemEx"/>.
    /// </summary>
    public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register("IsSelectable",
      typeof(bool), typeof(ComboBoxItemEx),new UIPropertyMetadata(true));

    /// <summary>
    /// Gets or sets the IsSelectable of the item.
    /// </summary>
    public bool IsSelectable
    {
      get { return (bool)GetValue(IsSelectableProperty); }
      set { SetValue(IsSelectableProperty, value); }
    }
    #endregion

  }
}

/*
 * Lists every value of the enum in EnumType as a ComboBoxItemEx, pairing the value with the text
 * that EnumConverter produces for it. Both dependency properties share one change callback, which
 * rebuilds ItemsSource whenever either changes, but only while EnumType is an enum.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System;
using System.Windows.Data;
using System.Globalization;

namespace Alrinor.Scanning.View.Infrastructure
{
  public class EnumComboBox : ComboBox
  {
    public EnumComboBox()
    {
      // Shows the converter's text in the list, while SelectedValue yields the raw enum value
      // stored in each item.
      this.DisplayMemberPath = "Text";
      this.SelectedValuePath = "Value";
    }

    public const string EnumTypePropertyName = "EnumType";
    public static readonly DependencyProperty EnumTypeProperty = DependencyProperty
      .Register(EnumTypePropertyName, 
      typeof(Type),typeof(EnumComboBox), new UIPropertyMetadata(default(Type), OnEnumTypeChanged));

    public Type EnumType
    {
      get { return (Type)GetValue(EnumTypeProperty); }
      set { SetValue(EnumTypeProperty, value); }
    }

    public const string EnumConverterPropertyName = "EnumConverter";
    /// <summary>
    /// The default converter in this metadata is one instance, shared by every EnumComboBox that
    /// does not set its own.
    /// </summary>
    public static readonly DependencyProperty EnumConverterProperty = DependencyProperty
      .RegisterAttached(EnumConverterPropertyName, 
      typeof(EnumToTextConverter),typeof(EnumComboBox),new UIPropertyMetadata(new EnumToTextConverter(), OnEnumTypeChanged));

    /// <summary>
    /// The first parameter is the control whose property changed. A null or non-enum EnumType, or a
    /// null converter, returns early and leaves the previous ItemsSource in place.
    /// </summary>
    private static void OnEnumTypeChanged(DependencyObject dependencyPropertyChangedEventArgs, DependencyPropertyChangedEventArgs args)
    {
      var control = dependencyPropertyChangedEventArgs as EnumComboBox;
      if (control == null)
        return;

      if (args.Property == EnumTypeProperty)
      {
        var enumType = args.NewValue as Type;
        if (enumType == null)
          return;
        if (!enumType.IsEnum)
          return;

        control.ItemsSource = GetContentForType(enumType, control.EnumConverter);
      }
      else if (args.Property == EnumConverterProperty)
      {
        var converter = args.NewValue as EnumToTextConverter;
        if (converter == null)
          return;
        if (control.EnumType == null || !control.EnumType.IsEnum)
          return;

        control.ItemsSource = GetContentForType(control.EnumType,converter);
      }
    }

    /// <summary>
    /// Builds a new list on every call, in the order Enum.GetValues returns. The converter's result
    /// is cast to string, so a converter that returns another type throws here.
    /// </summary>
    private static IEnumerable<ComboBoxItemEx> GetContentForType(Type enumType, IValueConverter converter)
    {
      var list = new List<ComboBoxItemEx>();
      foreach (var value in Enum.GetValues(enumType))
      {
        var elem = new ComboBoxItemEx
                     {
                       Value = value,
                       Text = (string)converter
                       .Convert(value, typeof(string), null, CultureInfo.CurrentCulture)
                     };

        list.Add(elem);
      }

      return list;
    }
    public EnumToTextConverter EnumConverter
    {
      get { return (EnumToTextConverter)GetValue(EnumConverterProperty); }
      set { SetValue(EnumConverterProperty, value); }
    }
    
  }
}

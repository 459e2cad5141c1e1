/*
 * The numeric on-screen keyboard that InputCtrl shows for InputType.Numeric. Each button's Uid is
 * the character it sends; "bBackSpace" and "bReturn" send 8 and 10. BtnFeetsToMeters sends 'm' and
 * BtnMetersToFeets 'f', which InputCtrl turns into a unit conversion of the edited value.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public partial class NumericKeyboardControl : UserControl
    {
        public event EventHandler<KeyboardEventArgs> KeyboardEvent;

        public NumericKeyboardControl()
        {
            InitializeComponent();
        }

        private void OnKeybClick(object sender, RoutedEventArgs e)
        {
            var src = e.Source as FrameworkElement;
            if (src == null || string.IsNullOrEmpty(src.Uid))
            {
                return;
            }
            char c = src.Uid == "bBackSpace" ? '\b' : src.Uid == "bReturn" ? '\n' : src.Uid[0];
            KeyboardEvent?.Invoke(this, new KeyboardEventArgs(c));
        }
    }
}

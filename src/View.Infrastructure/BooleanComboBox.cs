/*
 * A combo box that fills itself with true then false on construction, for yes/no choices.
 */
using System.Windows;
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class BooleanComboBox : ComboBox
    {
        public BooleanComboBox()
        {
            var items = new[] { true, false };
            ItemsSource = items;
        }
    }
}

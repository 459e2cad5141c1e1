/*
 * Shows the child whose position in Children equals SelectedItem.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;


namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Der Container kümmert sich nur darum, das je nach der ausgewählten id die entsprechenden Children angezeigt werden.
    /// Er kümmert sich aber nicht um die Prüfung der ids, um die Vorgehensweise bei nicht zulässigen ids
    /// und er kümmert sich auch nicht um Databinding.
    /// </summary>
    public class CaseCntr : CaseCntrBase
    {
        /// <summary>
        /// Registered without metadata, so the default is 0 and the first child is shown at the
        /// start.
        /// </summary>
        public static DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(int), typeof(CaseCntr));

        public int SelectedItem
        {
            get
            {
                return (int)(GetValue(SelectedItemProperty));
            }
            set
            {
                SetValue(SelectedItemProperty, value);
            }
        }

        protected override UIElement GetCurrentChild()
        {
            ObservableCollection<UIElement> childs = Children;
            // An index at or beyond Count shows nothing. A negative index passes this check, and
            // the indexer then throws.
            return (childs.Count > SelectedItem) ? childs[SelectedItem] : null;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // Only a change of SelectedItem refreshes the display here. Changes to Children
            // refresh it through the base class.
            if (object.ReferenceEquals(e.Property, SelectedItemProperty))
            {
                /* Bei geänderter Auswahl muss dieses sofort angezeigt werden */
                ShowValue();
            }

            base.OnPropertyChanged(e);
        }
    }
}

/*
 * Chooses between two children by a boolean, and Revert swaps which child belongs to which state.
 * SelectedId turns the two flags into index 0 or 1, and GetCurrentChild uses that index in
 * Children. A change of Selected or of the collection calls ShowValue in the base class, and a
 * third child is rejected.
 */
using System;
using System.Collections.Specialized;

namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Der Container kümmert sich nur darum, das je nach dem Zustand der Selected-Variable das entsprechende
    /// Children angezeigt wird. Er funktioniert wie eine Checkbox. Bei Change startet CaseCntr die Methode ShowValue()
    /// (überschreibt OnPropertyChanged ()).
    /// </summary>
    public class CaseCntrBool : CaseCntrBase
    {

        #region Felder

        #region Abhängigkeitseigenschaften

        /// <summary>
        /// Defaults to true, so with Revert false the first child is shown at the start.
        /// </summary>
        public static System.Windows.DependencyProperty SelectedProperty =
          System.Windows.DependencyProperty.Register(
           "Selected",
           typeof(Boolean),
           typeof(CaseCntrBool),
           new System.Windows.PropertyMetadata(true)
           );

        /// <summary>
        /// No metadata is given, so it defaults to false.
        /// </summary>
        public static System.Windows.DependencyProperty RevertProperty =
          System.Windows.DependencyProperty.Register(
           "Revert",
           typeof(Boolean),
           typeof(CaseCntrBool)
           );

        #endregion

        #endregion

        #region Eigenschaften

        public Boolean Revert
        {
            get { return (Boolean)GetValue(RevertProperty); }
            set { SetValue(RevertProperty, value); }
        }

        public Boolean Selected
        {
            get { return (Boolean)GetValue(SelectedProperty); }
            set { SetValue(SelectedProperty, value); }
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Revert false: Selected true gives 0 and false gives 1. Revert true: Selected true gives
        /// 1 and false gives 0.
        /// </summary>
        private int SelectedId
        {
            get
            {
                /* einer der Werte muss 1 sein, der andere 0, das sieht man ganz einfach, wenn man's hinschreibt */
                return Revert ?
                    (!Selected ? 0 : 1) :
                    (!Selected ? 1 : 0);
            }
        }

        #endregion

        #region Methoden

        protected override System.Windows.UIElement GetCurrentChild()
        {
            System.Collections.ObjectModel.ObservableCollection<System.Windows.UIElement> childs = Children;
            int id = SelectedId;
            // With fewer children than id + 1, for example only one child and id 1, nothing is
            // shown.
            return (childs.Count > id) ? childs[id] : null;
        }

        #endregion

        #region überschriebene Methoden

        protected override void OnPropertyChanged(System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // Only Selected triggers a refresh here, so a change of Revert takes effect at the
            // next change of Selected or of Children.
            if (ReferenceEquals(e.Property, SelectedProperty))
            {
                /* Bei geänderter Auswahl muss dieses sofort angezeigt werden */
                ShowValue();
            }

            base.OnPropertyChanged(e);
        }

        protected override void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            /* Falls zu viele Kinder mit der falschen ID existieren, so liegt hier ein Designerfehler vor */
            if (Children.Count > 2)
                throw new ArgumentException("Only two elements are allowed", "Content Children");
            base.OnCollectionChanged(sender, e);
        }
        #endregion
    }
}

/*
 * Base control that keeps a Children collection and shows exactly one of its items, chosen by the
 * subclass through GetCurrentChild. Every item is added to the logical tree, but only the chosen
 * one is attached as the single visual child. ShowValue swaps that visual child when the choice
 * changes, and subclasses call it when their selection property changes. The Children getter
 * creates the collection on first use. Whichever collection Children holds, from the getter, the
 * setter or a binding, is subscribed to, and its changes add the new items to the logical tree and
 * refresh the display.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Alrinor.Scanning.View
{
    /// <summary>
    /// Der Container kümmert sich nur darum, das je nach der ausgewählten id die entsprechenden Children angezeigt werden.
    /// Er kümmert sich aber nicht um die Prüfung der ids, um die Vorgehensweise bei nicht zulässigen ids
    /// und er kümmert sich auch nicht um Databinding.
    /// </summary>
    [System.Windows.Markup.ContentProperty("Children")]
    public abstract class CaseCntrBase : System.Windows.Controls.Control
    {
        /// <summary>
        /// Registered with CaseCntr as owner, but all subclasses, CaseCntrBool included, read and
        /// write it through GetValue and SetValue.
        /// </summary>
        public static DependencyProperty ChildrenProperty =
            DependencyProperty.Register("Children", typeof(ObservableCollection<UIElement>), typeof(CaseCntr));

        private Visual curVisualChild;
        /// <summary>
        /// Number of items of the current collection already added to the logical tree. Only growth
        /// of the collection is tracked, and removed items neither leave the logical tree nor lower
        /// this counter.
        /// </summary>
        private int lastCountAdded;

        static CaseCntrBase()
        {
            // A CaseCntr looks up its default style by the key typeof(CaseCntrBase).
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CaseCntr), new FrameworkPropertyMetadata(typeof(CaseCntrBase)));
        }

        protected override System.Collections.IEnumerator LogicalChildren
        {
            get
            {
                // Reads the property directly and not through Children, so enumerating logical
                // children never creates an empty collection.
                ObservableCollection<UIElement> childs = (ObservableCollection<UIElement>)GetValue(CaseCntr.ChildrenProperty);
                if (childs == null)
                {
                    /* Wenn zurzeit keine Kinder vorhanden sind, wird die
                     * Standardimnplementierung aufgerufen */
                    return base.LogicalChildren;
                }
                else
                {
                    /* Die vorhandenen Kinder werden zurück gegeben */
                    return childs.GetEnumerator();
                }
            }
         }

        protected abstract UIElement GetCurrentChild();

        protected void ShowValue()
        {
            UIElement newChild = GetCurrentChild();

            // The reference check skips the work when the same child is still chosen, so its
            // visual is not removed and added again.
            if (!object.ReferenceEquals(curVisualChild, newChild))
            {
                if (curVisualChild != null)
                {
                    /* Dieses Visual-Element entfernen */
                    RemoveVisualChild(curVisualChild);
                }

                if (newChild != null)
                {
                    /* Dieses Visual-Element hinzufügen.
                     * Dabei wird es nicht in die logische Hierarchie eingehängt.
                     */
                    AddVisualChild(newChild);
                }

                curVisualChild = newChild;
                // Forces a new layout pass so the newly shown child is measured and the old one no
                // longer takes space.
                InvalidateMeasure();
            }
        }


        public ObservableCollection<UIElement> Children
        {
            get
            {
                ObservableCollection<UIElement> childs = (ObservableCollection<UIElement>)this.GetValue(CaseCntr.ChildrenProperty);
                if (childs == null)
                {
                    // The collection is created here on first access and stored in the property,
                    // and OnPropertyChanged subscribes to it.
                    childs = new ObservableCollection<UIElement>();

                    SetValue(CaseCntr.ChildrenProperty, childs);
                }
                return childs;
            }

            set
            {
                this.SetValue(CaseCntr.ChildrenProperty, value);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // A new collection, from the getter, the setter or a binding: the subscription moves to
            // it, and all its items are added to the logical tree and the chosen one is shown.
            if (object.ReferenceEquals(e.Property, CaseCntr.ChildrenProperty))
            {
                if (e.OldValue != null)
                {
                    ((ObservableCollection<UIElement>)e.OldValue).CollectionChanged -= OnCollectionChanged;
                }
                if (e.NewValue != null)
                {
                    ((ObservableCollection<UIElement>)e.NewValue).CollectionChanged += OnCollectionChanged;
                    lastCountAdded = 0;
                    OnCollectionChanged(e.NewValue, null);
                }
            }
        }

        protected virtual void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            /* Nur neu hinzugefügte Children müssen im logischen Baum eingehängt werden. */
            ObservableCollection<UIElement> childs = Children;
            // Items from lastCountAdded up to the current count are the new ones. For example,
            // going from 1 to 3 items adds indices 1 and 2.
            int newCountAdded = childs.Count;
            while (lastCountAdded < newCountAdded)
            {
                this.AddLogicalChild(childs[lastCountAdded]);
                lastCountAdded++;
            }

            ShowValue();
        }

        /// <summary>
        /// The index is not checked, because VisualChildrenCount is never more than 1.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            /* Wir legen niemals mehrere Childcontainer an */
            return curVisualChild;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                /* Immer nur maximal ein Child anlegen. Falls vorhanden, immer 1
                 */
                return (curVisualChild != null) ? 1 : 0;
            }
        }
    }
}

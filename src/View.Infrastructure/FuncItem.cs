/*
 * A markup element that holds one list of Function entries, a toolbar function group that
 * TabItemEx collects. ContentProperty makes child elements written inside it in XAML land in
 * Content.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Markup;

namespace Alrinor.Scanning.View.Infrastructure
{
    [ContentProperty("Content")]
    public class FuncItem : FrameworkElement
    {
        public static DependencyProperty ChildrenProperty = DependencyProperty.Register("Content", typeof(List<Function>), typeof(FuncItem));

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FuncItem()
        {
        }

        public List<Function> Content
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                var items = (List<Function>)GetValue(ChildrenProperty);
                // Creating and storing the list on first read gives each FuncItem its own list; no
                // default list is registered, so instances never share one.
                if (items == null)
                {
                    items = new List<Function>();
                    SetValue(ChildrenProperty, items);
                }
                return items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ChildrenProperty, value); }
        }
    }
}

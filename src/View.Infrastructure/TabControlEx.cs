/*
 * TabControl that steps through its tabs on the Page command and keeps two bindable values in step
 * with the selection: SelectedVIndex, which mirrors the selected index, and ItemName, the Name of
 * the selected tab. User selection, either property setter, binding changes and paging all end in
 * SetSelectedIndex. That method wraps around the item list and skips TabItemEx tabs whose
 * TabEnabled is false. The Page command is bound once for all FrameworkElements; it finds an
 * IGetToolBar inside a UserControl's content and calls its Page.
 */
#region using


using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Windows.Media;
using System.Runtime.CompilerServices;

#endregion

namespace Alrinor.Scanning.View.Infrastructure;

/// <summary>
/// TabControl where the tabbable view implements IGetToolBar as source for a ToolBar of TabItemWithToolBar
/// </summary>
public class TabControlEx : TabControl, IGetToolBar  // Referencing System.Windows.Controls
{
    /// <summary>
    /// Index of the selected tab (used for default to go back to after tab disabled)
    /// </summary>
    public static readonly DependencyProperty SelectedVIndexProperty = DependencyProperty.RegisterAttached(
        "SelectedVIndex", typeof(int), typeof(FrameworkElement),
        new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.Inherits));

    /// <summary>
    /// set/get the name of the selected tab
    /// </summary>
    public static readonly DependencyProperty ItemNameProperty = DependencyProperty.RegisterAttached(
        "ItemName", typeof(string), typeof(FrameworkElement));

    [MethodImpl(MethodImplOptions.NoInlining)]
    static TabControlEx()
    {
        // Registered for FrameworkElement as a class, so any element in the application routes
        // Commands.Page to OnPage; this happens once, when TabControlEx is first used.
        CommandBinding cb = new(Commands.Page, OnPage);

        CommandManager.RegisterClassCommandBinding(typeof(FrameworkElement), cb);
    }

    /// <summary>
    /// access the tab items 
    /// </summary>
    /// <param name="i">index into list of tab items</param>
    /// <returns>all functions of the selected tab</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<Function> ItemsEx(int i)
    {
        // i indexes only the TabItemEx items, so it differs from the Items index when other item
        // types are mixed in.
        TabItemEx[] tab = Items.OfType<TabItemEx>().ToArray();
        if (i >= 0 && i < tab.Length)
        {
            if (tab[i].HasToolBar)
            {
                // UseAltToolBar chooses the toolbar, and only the first entry's Content is
                // returned. The result is null for a missing index, a tab without toolbar, or an
                // empty toolbar.
                if (!tab[i].UseAltToolBar)
                    return tab[i].ToolBar.Count > 0 ? tab[i].ToolBar[0].Content : null;
                else
                    return tab[i].AltToolBar.Count > 0 ? tab[i].AltToolBar[0].Content : null;
            }
            else
                return null;
        }
        else
            return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TabControlEx()
        : base()
    {
        SelectionChanged += TabControlEx_SelectionChanged;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void OnPage(object sender, RoutedEventArgs e)
    {
        // Senders that are not UserControls give null, so the command stays unhandled and keeps
        // routing.
        IGetToolBar igtb = GetIGetToolBar(sender as UserControl);

        if (igtb != null)
        {
            igtb.Page();
            e.Handled = true;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IGetToolBar GetIGetToolBar(UserControl content)
    {
        if (content == null)
            return null;

        if (content.Content is IGetToolBar igtb)
            return igtb;

        // Content that is neither a Visual nor a Visual3D, such as a string or data object, has no
        // visual children to search.
        if (content.Content is not Visual and not System.Windows.Media.Media3D.Visual3D)
            return null;

        return GetIGetToolBarFromChildren(content.Content as DependencyObject);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static IGetToolBar GetIGetToolBarFromChildren(DependencyObject content)
    {
        // All direct children are tested before the search descends. It then recurses child by
        // child, and the lazy Select with FirstOrDefault stops at the first non-null result.
        var n = VisualTreeHelper.GetChildrenCount(content);
        var children = new List<DependencyObject>(n);

        for (var i = 0; i < n; i++)
        {
            var child = VisualTreeHelper.GetChild(content, i);
            if (child is IGetToolBar igtb)
                return igtb;

            children.Add(child);
        }

        var tbs = children.Select(GetIGetToolBarFromChildren);

        return tbs.FirstOrDefault(c => c != null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Page()
    {
        // Moves to the next enabled tab, wrapping: with 3 tabs and index 2, 3 % 3 selects tab 0;
        // from -1 it selects tab 0.
        SetSelectedIndex(SelectedVIndex + 1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void TabControlEx_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        int si = SelectedIndex;
        // Setting SelectedVIndex goes through SetSelectedIndex, which may move a disabled
        // TabItemEx selection to the next enabled tab. That change sets SelectedIndex and
        // re-raises this event, and the equality check then ends the loop.
        if (si != SelectedVIndex)
        {
            SelectedVIndex = si;
            SetValue(ItemNameProperty, ItemName);
        }
    }

    /// <summary>
    /// for XAML binding only, do not use
    /// </summary>
    public int SelectedVIndex
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return (int)GetValue(SelectedVIndexProperty); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // The setter never stores the value itself; SetSelectedIndex does, so disabled tabs
            // are skipped.
            int i = SelectedVIndex;
            if (i != value)
                SetSelectedIndex(value);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetSelectedIndex(int n)
    {
        // -1 means no selection; it is stored without touching SelectedIndex.
        if (n == -1)
        {
            SetValue(SelectedVIndexProperty, n);
        }
        else
        {
            int cnt = Items.Count;
            if (cnt > 0)
            {
                // n is reduced modulo the item count, so n = 5 with 3 items starts at 2.
                int i = n % cnt;
                // At most cnt attempts. The first item that is not a TabItemEx, or is an enabled
                // one, is selected; if all items are disabled TabItemEx tabs, nothing changes.
                for (int j = 0; j < cnt; j++)
                {
                    if (Items[i] is not TabItemEx tabEx || tabEx.TabEnabled)
                    {
                        int p = SelectedVIndex;
                        SetValue(SelectedVIndexProperty, i);
                        // Both SetValue and this explicit call reach the override below, which
                        // re-enters with i. On re-entry the stored value already equals i, so its
                        // notification has equal old and new values and the chain stops.
                        OnPropertyChanged(new DependencyPropertyChangedEventArgs(SelectedVIndexProperty, p, i));
                        SelectedIndex = i;
                        return;
                    }
                    i = (i + 1) % cnt;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private string GetName(object o)
    {
        // Items that are not FrameworkElements, such as plain data items, have no name and give
        // null.
        if (o is not FrameworkElement fe)
            return null;
        return fe.Name;
    }

    /// <summary>
    /// for XAML binding only, do not use
    /// </summary>
    public string ItemName
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return GetName(SelectedItem); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        set
        {
            // Blank names leave the selection as it is. Unknown names do the same, and among
            // duplicate names the first match wins.
            if (string.IsNullOrWhiteSpace(value))
                return;

            for (int i = 0; i < Items.Count; i++)
            {
                if (GetName(Items[i]) == value)
                {
                    SetSelectedIndex(i);
                    return;  // found
                }
            }
        }
    }

    /// <summary>
    /// for XAML binding only, do not use
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
    {
        base.OnPropertyChanged(e);

        // Funnels every change of SelectedVIndex, including one made through a binding rather than
        // the setter, into SetSelectedIndex.
        if (e.Property.Name == "SelectedVIndex")
        {
            if (!e.NewValue.Equals(e.OldValue))
            {
                SetSelectedIndex((int)e.NewValue);
            }
        }

        if (e.Property == ItemNameProperty)
        {
            string name = (string)e.NewValue;
            // Only a name that differs from the current tab's triggers a lookup, so the value
            // written by SelectionChanged does not reselect the tab.
            if (name != ItemName)
                ItemName = name;
        }
    }
}

/*
 * Lays out menu entries as a grid of content presenters and rebuilds the whole grid whenever
 * either item source changes. The XAML-declared collection and the enumerable source are merged
 * and counted, and the count picks the shape. Up to three items share one row, four form a
 * two-by-two block, and more fill three columns with as many rows as needed. Content rows
 * alternate with fixed 15-unit spacer rows, so items sit only at even grid row indices.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Linq;
    using System;

    [ContentProperty("StaticMenuItems")]
    public class MenuGrid : Grid
    {
        public static readonly DependencyProperty StaticMenuItemsProperty = DependencyProperty.Register("StaticMenuItems", typeof(MenuItemCollection), typeof(MenuGrid), new UIPropertyMetadata(null));

        /// <summary>
        /// Can be set together with StaticMenuItems, in which case both lists are shown together.
        /// </summary>
        public static readonly DependencyProperty DynamicMenuItemsProperty = DependencyProperty.Register("DynamicMenuItems", typeof(IEnumerable<MenuItem>), typeof(MenuGrid), new UIPropertyMetadata(null));

        public MenuItemCollection StaticMenuItems
        {
            get { return (MenuItemCollection)this.GetValue(StaticMenuItemsProperty); }
            set { this.SetValue(StaticMenuItemsProperty, value); }
        }

        public IEnumerable<MenuItem> DynamicMenuItems
        {
            get { return (IEnumerable<MenuItem>)this.GetValue(DynamicMenuItemsProperty); }
            set { this.SetValue(DynamicMenuItemsProperty, value); }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {

            // Only these two properties trigger a rebuild, which runs before the change is passed
            // to the base class.
            if (e.Property == StaticMenuItemsProperty ||
                e.Property == DynamicMenuItemsProperty)
            {
                this.UpdateUI();
            }

            base.OnPropertyChanged(e);
        }

        private void UpdateUI()
        {
            this.SnapsToDevicePixels = true;

            // Clears everything first, so if both sources are null or empty the grid ends up with
            // no rows, columns or children.
            this.RowDefinitions.Clear();
            this.ColumnDefinitions.Clear();
            this.Children.Clear();

            IEnumerable<MenuItem> menuItems;

            if (this.StaticMenuItems != null && this.DynamicMenuItems == null)
            {
                menuItems = this.StaticMenuItems;
            }
            else if (this.StaticMenuItems == null && this.DynamicMenuItems != null)
            {
                menuItems = this.DynamicMenuItems;
            }
            else if (this.StaticMenuItems != null && this.DynamicMenuItems != null)
            {
                // Union drops entries that compare equal, so an item present in both lists is
                // placed once and counted once below.
                menuItems = this.StaticMenuItems.Union(this.DynamicMenuItems);
            }
            else
            {
                return;
            }

            int itemCount = menuItems.Count();
            if (itemCount == 0) { return; }

            // row and col count
            int rowCount = 0;
            int colCount = 0;
            switch (itemCount)
            {
                case 1:
                    rowCount = 1;
                    colCount = 1;
                    break;

                case 2:
                    rowCount = 1;
                    colCount = 2;
                    break;

                case 3:
                    rowCount = 1;
                    colCount = 3;
                    break;

                case 4:
                    rowCount = 2;
                    colCount = 2;
                    break;

                // For five or more items the row count is the ceiling of itemCount / 3. For
                // example, seven items give 7 / 3 + 1 = 3 rows, and the last row holds one item in
                // column 0.
                default:
                    // col count is always 3
                    colCount = 3;

                    // row count is variable
                    rowCount = itemCount % 3 == 0 ? (itemCount / 3) : (itemCount / 3) + 1;
                    break;
            }

            // create columns
            for (int i = 0; i < colCount; i++)
            {
                this.ColumnDefinitions.Add(new ColumnDefinition());
            }

            // create rows
            for (int i = 0; i < rowCount; i++)
            {
                // A spacer row follows every content row except the last, so three content rows
                // produce five row definitions.
                this.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                // add button spacing row
                if (i < rowCount - 1)
                {
                    this.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(15) });
                }
            }

            int rowCounter = 0;
            int colCounter = 0;

            // create buttons and place in grid
            foreach (var item in menuItems)
            {
                // special handling - single menu item with larger size + optional margin
                if (itemCount == 1 && item.SizeUp)
                {
                    // SizeUp is honoured only for a lone item. The Viewbox scales the item to fill
                    // the space, and no row or column is set, so it lands in the single 1x1 cell.
                    ContentPresenter bt = new ContentPresenter() { Content = item };
                    Viewbox vb = new Viewbox() { Child = bt };
                    Grid g = new Grid();
                    g.Children.Add(vb); // workaround: is used to access grid borders at Margin property below
                    g.Margin = new Thickness(item.SizeUpMargin);
                    this.Children.Add(g);
                }
                else
                {
                    // normal handling - place content in grid
                    ContentPresenter bt = new ContentPresenter() { Content = item };

                    Grid.SetColumn(bt, colCounter);
                    // Doubling the logical row skips the spacer rows. With three columns, the
                    // fifth item has rowCounter 1 and colCounter 1, so it lands in grid row 2,
                    // column 1.
                    Grid.SetRow(bt, rowCounter * 2);

                    colCounter++;
                    // Wraps after colCount items; the shape chosen above always has at least
                    // itemCount cells.
                    if (colCounter == colCount)
                    {
                        colCounter = 0;
                        rowCounter++;
                    }

                    this.Children.Add(bt);
                }
            }
        }
    }
}

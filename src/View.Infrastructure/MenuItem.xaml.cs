/*
 * Holds one menu entry as data in dependency properties: a header, an icon string, a command with
 * its parameter, and two sizing values. MenuGrid shows each entry as the content of a
 * ContentPresenter. It reads SizeUp and SizeUpMargin only when the entry is the only one shown,
 * stretching the entry and surrounding it with that margin.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    using System.Windows;
    using System.Windows.Input;

    public class MenuItem : DependencyObject
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(MenuItem), new UIPropertyMetadata(null));

        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(string), typeof(MenuItem), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(MenuItem), new UIPropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(MenuItem), new UIPropertyMetadata(null));

        /// <summary>
        /// Registered without metadata, so SizeUp defaults to false and entries are laid out
        /// normally unless it is set.
        /// </summary>
        public static readonly DependencyProperty SizeUpProperty = DependencyProperty.Register("SizeUp", typeof(bool), typeof(MenuItem));

        /// <summary>
        /// Defaults to 120; MenuGrid applies this one value to all four sides of the enlarged
        /// entry.
        /// </summary>
        public static readonly DependencyProperty SizeUpMarginProperty = DependencyProperty.Register("SizeUpMargin", typeof(double), typeof(MenuItem), new UIPropertyMetadata(120.0));

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public bool SizeUp
        {
            get { return (bool)GetValue(SizeUpProperty); }
            set { SetValue(SizeUpProperty, value); }
        }

        public double SizeUpMargin
        {
            get { return (double)GetValue(SizeUpMarginProperty); }
            set { SetValue(SizeUpMarginProperty, value); }
        }
    }
}

/*
 * The horizontal field-of-view part that DiamondPara.xaml places as HzFovParam; nothing reads it
 * from code. Its content comes with the screen XAML.
 */
using System.Windows.Controls;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class HorizontalFovParam : UserControl
    {
    }
}

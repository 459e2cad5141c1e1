/*
 * Handler signature that receives the sender and the arguments of a time-selection change.
 */
namespace Alrinor.Scanning.View.Infrastructure
{
    public delegate void TimeSelectedChangedEventHandler(object sender, TimeSelectedChangedRoutedEventArgs e);
}

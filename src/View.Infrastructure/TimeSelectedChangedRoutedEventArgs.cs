/*
 * Routed event data for a time-selection change; the constructor leaves both times unset, so
 * whoever raises the event assigns them.
 */
using System;
using System.Windows;

namespace Alrinor.Scanning.View.Infrastructure
{
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSpan NewTime { get; set; }
        public TimeSpan OldTime { get; set; }

        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent) : base(routedEvent)
        {}
    }
}

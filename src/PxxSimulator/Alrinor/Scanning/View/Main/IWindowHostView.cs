/*
 * Declares a window host that can ask to be closed.
 */
using System;
using Alrinor.Scanning.View.WindowService;

namespace Alrinor.Scanning.View.Main
{
    internal interface IWindowHostView
    {
        event EventHandler<RequestCloseEventArgs> RequestClose;
    }
}

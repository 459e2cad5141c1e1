/*
 * Callback signature that passes the sender, an ICommand and an argument array.
 */
using System;
using System.Windows.Input;

namespace Alrinor.Scanning.View.Infrastructure
{
    public delegate void DelegateCommandExecutedHandler(object sender, ICommand command, Object[] args);
}

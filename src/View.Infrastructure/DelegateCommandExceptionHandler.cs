/*
 * Callback signature that passes a handler the sender and an exception.
 */
using System;

namespace Alrinor.Scanning.View.Infrastructure
{
    public delegate void DelegateCommandExceptionHandler(object sender, Exception ex);
}

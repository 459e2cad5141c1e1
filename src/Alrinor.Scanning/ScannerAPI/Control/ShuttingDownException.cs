/*
 * Declares an exception type that callers can catch by type alone, with no custom message or data.
 */
#region

using System;
using System.Runtime.CompilerServices;

#endregion

namespace Alrinor.Scanning.ScannerAPI.Control
{
  public class ShuttingDownException
    : Exception
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ShuttingDownException()
    { }

  }
}

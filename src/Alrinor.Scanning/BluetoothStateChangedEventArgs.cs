using System;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning
{
  using Alrinor.Scanning.Control;

  /// <summary>
  /// Provides state information of bluetooth remote manager.
  /// </summary>
  public class BluetoothStateChangedEventArgs : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="BluetoothStateChangedEventArgs"/> class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BluetoothStateChangedEventArgs(BluetoothState state)
    {
      State = state;
    }

    /// <summary>
    /// Gets the state.
    /// </summary>
    /// <value>
    /// The state.
    /// </value>
    public BluetoothState State { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
  }
}

namespace Alrinor.Scanning.View.WindowService
  {
  using System;
  using System.Runtime.CompilerServices;

  /// <summary>
  /// A Request to close event argument
  /// </summary>
  public class RequestCloseEventArgs : EventArgs {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RequestCloseEventArgs(bool dialogResult) {
      DialogResult = dialogResult;
      }

    /// <summary>
    /// Gets or sets the dialog result.
    /// </summary>
    /// <value>The dialog result.</value>
    public bool DialogResult {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
      }
    }
  }

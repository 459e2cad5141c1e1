using System;
using System.Runtime.CompilerServices;


namespace Alrinor.Scanning.Hardware
{
  /// <summary>
  /// Contains the AngleRingBoardTypes.
  /// </summary>
  public class AngleRingBoardTypesMessage : EventArgs
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AngleRingBoardTypesMessage"/> class.
    /// </summary>
    /// <param name="angleRingBoardTypes">The angle ring board types.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public AngleRingBoardTypesMessage(AngleRingBoardTypes angleRingBoardTypes)
    {
      AngleRingBoardTypes = angleRingBoardTypes;
    }

    /// <summary>
    /// Gets the angle ring board types.
    /// </summary>
    /// <value>
    /// The angle ring board types.
    /// </value>
    public AngleRingBoardTypes AngleRingBoardTypes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
  }
}

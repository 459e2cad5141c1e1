using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// The set azimuth result view model.
  /// </summary>
  public class SetAzimuthResultVM : SingleBackSightResultVM
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SetAzimuthResultVM"/> class.
    /// </summary>
    /// <param name="context"> The context in which this view model is used. </param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SetAzimuthResultVM(IViewContext context) : base(context)
    {
    }
  }
}

/*
 * A configuration-menu view model that adds nothing of its own and only passes the view context to
 * its base class.
 */
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.View.Model
{
  public class ConfigMenuSimpleModeVM : ConfigMenuBaseVM
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConfigMenuSimpleModeVM(IViewContext context)
      : base(context)
    {
    }
  }
}

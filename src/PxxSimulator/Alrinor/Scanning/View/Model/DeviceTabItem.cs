/*
 * Holds one device tab's data: its header text and the frame controller shown in that tab.
 */
namespace Alrinor.Scanning.View.Model
{
 using System.Runtime.CompilerServices;
 using Alrinor.Scanning.View.Infrastructure.Annotations;

  public class DeviceTabItem {

    /// <summary>
    /// Set to the device serial number, and tabs and devices are matched by exact comparison with
    /// it.
    /// </summary>
    public string Header {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set; 
      }

    public FrameCtrl FrameController {
      [MethodImpl(MethodImplOptions.NoInlining)]
      [UsedImplicitly]
      get;
      [MethodImpl(MethodImplOptions.NoInlining)]
      set;
      }
    }
  }

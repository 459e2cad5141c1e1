using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Media;
using System.IO;

namespace Alrinor.Scanning.View.Model
{
  /// <summary>
  /// Helper class for sounds
  /// </summary>
  public static class SoundHelper
  {
    /// <summary>
    /// Gets the sound volume
    /// </summary>
    /// <param name="hwo">Device ID for output device</param>
    /// <param name="dwVolume">receives the volume from 0 to 0xFFFF</param>
    /// <returns>MMRESULT = see MSDN</returns>
    [DllImport("winmm.dll")]
    public static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);
    /// <summary>
    /// Sets the sound volume
    /// </summary>
    /// <param name="hwo">Device ID for output device</param>
    /// <param name="dwVolume">volume from 0 to 0xFFFF</param>
    /// <returns>MMRESULT = see MSDN</returns>
    [DllImport("winmm.dll")]
    public static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

    /// <summary>
    /// Plays a sound from a file in the given or default wav directory
    /// </summary>
    /// <param name="soundType">wav file to play</param>
    public static void PlaySync(SoundType soundType)
    {
      // first save the current volume in a helper variable
      uint oldVol;
      waveOutGetVolume(System.IntPtr.Zero, out oldVol);

      // set volume to max
      waveOutSetVolume(System.IntPtr.Zero, 0xffffffff);

      try
      {
        // ... play your sound here
        SoundPlayer oPlayer = new SoundPlayer(GetPath(soundType));
        oPlayer.PlaySync();
      }
      finally
      {
        // set back the volume
        waveOutSetVolume(System.IntPtr.Zero, oldVol);
      }
    }

    /// <summary>
    /// Gets path to the sound file
    /// </summary>
    /// <param name="e">Sound type</param>
    /// <returns>Path to the sound file</returns>
    private static string GetPath(SoundType e)
    {
      switch (e)
      {
        case SoundType.Notify:
          return Path.Combine(@"C:\Windows\media", "notify.wav");
        case SoundType.Chimes:
          return Path.Combine(@"C:\Windows\media", "chimes.wav");
        default:
          return string.Empty;
      }
    }
  }
}

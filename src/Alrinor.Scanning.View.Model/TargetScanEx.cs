/*
 * Wraps a TargetScan so that a view can show it by name. Name reads the target's Id and Text reads
 * its TypeName. The second constructor builds the TargetScan from a target, face, guessed center
 * and environmental correction.
 */
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Measurement;

namespace Alrinor.Scanning.View.Model
{
  public class TargetScanEx
  {
    private Alrinor.Scanning.Data.TargetScan scan;

    public Alrinor.Scanning.Data.TargetScan Value
    {
      get
      {
        return scan;
      }
      set
      {
        scan = value;
      }
    }

    public TargetScanEx(Alrinor.Scanning.Data.TargetScan targetScan)
    {
      Value = targetScan;
    }

    public TargetScanEx(Target target, Face face, Vector guessCenter, EnvironmentalCorrection environmentalCorrection)
      : this(new Alrinor.Scanning.Data.TargetScan(target, face, guessCenter, environmentalCorrection))
    {
    }

    public string Name
    {
      get
      {
        // Reads through Value on each call, so a replaced scan is reflected here at once.
        return Value.Target.Id;
      }
    }

    public string Text
    {
      get
      {
        return Value.Target.TypeName;
      }
    }
  }
}

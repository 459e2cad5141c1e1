using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.View.Model {
  /// <summary>
  /// Internal, wrapper for TargetType class. In the past this is a UI-Thread
  /// only class. Because it is only used by the UI, we are safe with this decision.
  /// </summary>
  public class TargetTypeH
  {
    public TargetType Tt;

    public TargetTypeH( TargetType tt )
    {
      Tt = tt;
    }

    public string Name
    {
      get { return Tt.Name; }
    }

    public string NameTranslate
    {
      get { return Tt.Class == TargetClass.User ? Tt.Name : StringTable.Translate(Tt.Name + "@TargetType"); }
    }

    public TargetClass Class
    {
      get { return Tt.Class; }
    }

    public TargetFitType FitType
    {
      get { return Tt.FitType; }
    }

    public double TargetOffset
    {
      get { return Tt.TargetOffset; }
    }

    public double Diameter
    {
      get { return Tt.Diameter; }
    }

    public System.Guid Id
    {
      get { return Tt.Id; }
    }

    public double DefaultHeight {
      get { return Tt.DefaultHeight; }
    }

    public static implicit operator TargetType( TargetTypeH targetTypH )
    {
      return targetTypH.Tt;
    }

    public static implicit operator TargetTypeH( TargetType targetTyp )
    {
      return new TargetTypeH(targetTyp);
    }
  }
}

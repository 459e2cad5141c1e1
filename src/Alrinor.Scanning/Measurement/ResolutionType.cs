/*
 * Ways a scan setting's resolution is given; QualityCalculations.GetResolution maps FocusPoint,
 * Angular and Res…At10m members to table spacings, others to 0.0125 m.
 */
namespace Alrinor.Scanning.Measurement
{
  public enum ResolutionType
  {
    UserDefined,
    Standard,
    Fast,
    Angular,
    Delta,
    MaximumNumberPoints,
    ResolutionAngleBased,
    FocusPoint,
    Applied1mm,
    Angular5mm,
    Angular8mm,
    Angular10mm,
    Angular20mm,
    Angular30mm,
    Res0mm8At10m,
    Res1mm6At10m,
    Res3mm1At10m,
    Res6mm3At10m,
    Res12mm5At10m,
    Rest25mmAt10m,
    Res50mmAt10m,
  }
}

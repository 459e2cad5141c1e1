namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
  /// <summary>
  /// Give new names away to not apply conflicts within administration
  /// </summary>
  public interface INewTempName
  {
    /// <summary>
    /// Return a new temporary name of the form "Resection_XYZ" where XYZ 
    /// is a number starting from zero.
    /// </summary>
    /// <returns>A guaranteed new temporary name</returns>
    string GetNewTempName();
  }
}

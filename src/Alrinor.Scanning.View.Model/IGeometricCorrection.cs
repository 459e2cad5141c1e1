namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks a view model that edits the geometric ppm correction (ScaleFactorVM).
    /// </summary>
    public interface IGeometricCorrection
    {
    }
}

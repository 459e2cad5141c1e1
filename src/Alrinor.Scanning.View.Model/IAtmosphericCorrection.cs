namespace Alrinor.Scanning.View.Model
{
    /// <summary>
    /// Marks a view model that edits the atmospheric ppm correction (ScaleFactorVM).
    /// </summary>
    public interface IAtmosphericCorrection
    {
    }
}

namespace Alrinor.Scanning.Data
{
    /// <summary>
    /// How strictly points mixing two surfaces are found when scan lines are read.
    /// </summary>
    public enum MixedPixelFilterSetting
    {
        Low,
        Medium,
        High
    }
}

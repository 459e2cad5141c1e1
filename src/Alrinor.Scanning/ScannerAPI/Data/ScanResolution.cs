/*
 * Lists the preset scan resolutions, from coarsest value 0 to finest value 6, with Custom as 7.
 */
namespace Alrinor.Scanning.ScannerAPI.Data
{
    /// <summary>
    /// Scan Resolution Enum
    /// </summary>
    public enum ScanResolution
    {
        Res50mmAt10m = 0,
        Res25mmAt10m = 1,
        Res12mm5At10m = 2,
        Res6mm3At10m = 3,
        Res3mm1At10m = 4,
        Res1mm6At10m = 5,
        Res0mm8At10m = 6,
        Custom = 7
    }
}

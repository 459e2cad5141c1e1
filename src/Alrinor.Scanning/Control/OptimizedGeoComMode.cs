/*
 * A three-state switch whose members take the values 0, 1 and 2.
 */
namespace Alrinor.Scanning.Control
{
    public enum OptimizedGeoComMode
    {
        Off,
        On,
        Always
    }
}

/*
 * Kinds of power source a PowerSourceInfo describes.
 */
namespace Alrinor.Scanning
{
    public enum PowerSourceType
    {
        Battery,
        External
    }
}

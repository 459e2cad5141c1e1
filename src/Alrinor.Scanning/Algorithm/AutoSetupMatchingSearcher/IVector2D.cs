/*
 * A read-only two-dimensional vector that exposes X and Y as doubles.
 */
namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public interface IVector2D
    {
        double X { get; }
        double Y { get; }
       
    }
}

/*
 * Adds Z to the 2D vector, giving read-only 3D coordinates.
 */
namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public interface IVector3D : IVector2D
    {
        double Z { get; }
    }
}

/*
 * Pairs one measurement with one control point, each given as an integer.
 */
namespace Alrinor.Scanning.Algorithm.AutoSetupMatchingSearcher
{
    public interface IMatch
    {
        int Measurement { get; }
        int ControlPoint { get; }

    }
}

/*
 * Pairs a TargetFitType with a TargetFit. The constructor stores both, and the setters are private
 * with nothing else in the class assigning them, so the pair stays fixed for the object's
 * lifetime.
 */
using System.Runtime.CompilerServices;

using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.Algorithm.ImageFitModule
{
    public class TargetForMatch
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetForMatch(TargetFitType targetFitType, TargetFit targetFit)
        {
            TargetFitType = targetFitType;
            TargetFit = targetFit;
        }

        public TargetFitType TargetFitType { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public TargetFit TargetFit { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
    }
}

/*
 * Holds a read-only ITargetType with a target's name, fit type and diameter, all set once by the
 * constructor.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.ScannerAPI.Data;

namespace ScannerAPI.Data
{
    public class TargetTypeImpl : ITargetType
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TargetTypeImpl(string name, FitType fitType, double diameter)
        {
            // Values are stored without checks, so a null name or a zero or negative diameter is
            // kept as passed.
            Diameter = diameter;
            FitType = fitType;
            Name = name;
        }

        #region Contract Implementation

        public string Name { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public FitType FitType { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double Diameter { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #endregion
    }
}

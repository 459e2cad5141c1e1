/*
 * Holds a read-only exterior orientation for IExtOrientation: a position given as easting,
 * northing and height, plus the three rotation angles omega, phi and kappa.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Data;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class ExtOrientationImpl : IExtOrientation
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtOrientationImpl(double locationEasting, double locationNorthing, double locationHeight, double rotationOmega, double rotationPhi, double rotationKappa)
        {
            LocationEasting = locationEasting;
            LocationNorthing = locationNorthing;
            LocationHeight = locationHeight;
            RotationOmega = rotationOmega;
            RotationPhi = rotationPhi;
            RotationKappa = rotationKappa;
        }
        /// <summary>
        /// Copies the six values out of an ExteriorOrientation; they are doubles, so later changes
        /// to the source do not reach this object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtOrientationImpl(ExteriorOrientation outer)
            : this(outer.LocationEasting, outer.LocationNorthing, outer.LocationHeight, outer.RotationOmega, outer.RotationPhi, outer.RotationKappa)
        { }
        #region Contract Implementation

        /// <summary>
        /// Private setters mean only the constructors assign these values, and no unit or angle
        /// conversion is applied to them.
        /// </summary>
        public double LocationEasting { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double LocationNorthing { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double LocationHeight { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double RotationOmega { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double RotationPhi { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public double RotationKappa { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        #endregion
    }
}

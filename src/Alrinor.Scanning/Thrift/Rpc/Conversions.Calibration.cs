/*
 * Translates calibration-related values between the scanner's control and measurement types and
 * the Thrift RPC types. The kinematic converter builds a new Thrift KinematicParameters from a
 * base temperature in Celsius plus eleven temperature-dependent parameters, each made of a base
 * value, a user value and a gradient. The enum converters match members by name or by a fixed
 * pairing, and throw ArgumentOutOfRangeException with the value attached for anything they do not
 * list. The two out-of-range handling converters are inverses, so a value survives a round trip in
 * either direction.
 */
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    partial class Conversions
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this conversion, so it always runs as a call of
        /// its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KinematicParameters Convert(Alrinor.Scanning.Control.KinematicParameters kinParams)
        {
            // The temperature is sent as a plain Celsius number. A null kinParams fails with
            // NullReferenceException here, before any part of the result is built.
            var newParams = new KinematicParameters
            {
                BaseTemperature = kinParams.BaseTemperature.Celsius
            };

            // Every block below has the same shape: the *AtBaseTemperature value goes to Base, the
            // *UserAtBaseTemperature value to User and the *DeltaP value to TemperatureGradient.
            // Adding a parameter therefore needs a new block on this side and all three source
            // properties on the control type.
            newParams.Lambda1 = new TemperatureDependentParameter()
            {
                Base = kinParams.Lam1AtBaseTemperature,
                User = kinParams.Lam1UserAtBaseTemperature,
                TemperatureGradient = kinParams.Lam1DeltaP
            };

            newParams.Lambda2 = new TemperatureDependentParameter()
            {
                Base = kinParams.Lam2AtBaseTemperature,
                User = kinParams.Lam2UserAtBaseTemperature,
                TemperatureGradient = kinParams.Lam2DeltaP
            };

            newParams.Mu = new TemperatureDependentParameter()
            {
                Base = kinParams.MuAtBaseTemperature,
                User = kinParams.MuUserAtBaseTemperature,
                TemperatureGradient = kinParams.MuDeltaP
            };

            newParams.Epsilon = new TemperatureDependentParameter()
            {
                Base = kinParams.EpsAtBaseTemperature,
                User = kinParams.EpsUserAtBaseTemperature,
                TemperatureGradient = kinParams.EpsDeltaP
            };

            newParams.DeltaEl = new TemperatureDependentParameter()
            {
                Base = kinParams.DelElAtBaseTemperature,
                User = kinParams.DelElUserAtBaseTemperature,
                TemperatureGradient = kinParams.DelElDeltaP
            };

            newParams.Soy = new TemperatureDependentParameter()
            {
                Base = kinParams.SoyAtBaseTemperature,
                User = kinParams.SoyUserAtBaseTemperature,
                TemperatureGradient = kinParams.SoyDeltaP
            };

            newParams.Mox = new TemperatureDependentParameter()
            {
                Base = kinParams.MoxAtBaseTemperature,
                User = kinParams.MoxUserAtBaseTemperature,
                TemperatureGradient = kinParams.MoxDeltaP
            };

            newParams.Ls2 = new TemperatureDependentParameter()
            {
                Base = kinParams.Ls2AtBaseTemperature,
                User = kinParams.Ls2UserAtBaseTemperature,
                TemperatureGradient = kinParams.Ls2DeltaP
            };

            newParams.Ls3 = new TemperatureDependentParameter()
            {
                Base = kinParams.Ls3AtBaseTemperature,
                User = kinParams.Ls3UserAtBaseTemperature,
                TemperatureGradient = kinParams.Ls3DeltaP
            };

            // The source properties for the two range parameters use the prefixes RngOff and
            // RngScl, while the Thrift fields spell out RangeOffset and RangeScale.
            newParams.RangeOffset = new TemperatureDependentParameter()
            {
                Base = kinParams.RngOffAtBaseTemperature,
                User = kinParams.RngOffUserAtBaseTemperature,
                TemperatureGradient = kinParams.RngOffDeltaP
            };

            newParams.RangeScale = new TemperatureDependentParameter()
            {
                Base = kinParams.RngSclAtBaseTemperature,
                User = kinParams.RngSclUserAtBaseTemperature,
                TemperatureGradient = kinParams.RngSclDeltaP
            };

            // The result is a new object; kinParams is only read, never changed.
            return newParams;
        }

        /// <summary>
        /// Maps the Thrift lookup-table temperature onto the measurement enum member with the same
        /// name. Only this Thrift-to-measurement direction is defined here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Measurement.LookupTableTemperature Convert(LookupTableTemperature lookupTableTemperature)
        {
            switch (lookupTableTemperature)
            {
                case LookupTableTemperature.Low:
                    return Alrinor.Scanning.Measurement.LookupTableTemperature.Low;
                case LookupTableTemperature.Calibration:
                    return Alrinor.Scanning.Measurement.LookupTableTemperature.Calibration;
                case LookupTableTemperature.High:
                    return Alrinor.Scanning.Measurement.LookupTableTemperature.High;
                // A value that is none of the three named members, for example
                // (LookupTableTemperature)99 cast from an integer, throws with that value
                // attached.
                default:
                    throw new System.ArgumentOutOfRangeException("lookupTableTemperature", lookupTableTemperature, null);
            }
        }

        /// <summary>
        /// Control-to-Thrift direction, and internal rather than public. Continue is sent as
        /// FlagData, so the wire value names what happens to data once the tilt is out of range.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TiltOutOfRangeHandling Convert(Alrinor.Scanning.Control.OutOfRangeHandling outOfRangeHandling)
        {
            switch (outOfRangeHandling)
            {
                case Alrinor.Scanning.Control.OutOfRangeHandling.CancelScan:
                    return TiltOutOfRangeHandling.CancelScan;
                case Alrinor.Scanning.Control.OutOfRangeHandling.Continue:
                    return TiltOutOfRangeHandling.FlagData;
                default:
                    throw new System.ArgumentOutOfRangeException("outOfRangeHandling", outOfRangeHandling, null);
            }
        }

        /// <summary>
        /// Inverse of the converter above: FlagData comes back as Continue and CancelScan keeps its
        /// name, so converting in both directions returns the starting value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Control.OutOfRangeHandling Convert(TiltOutOfRangeHandling outOfRangeHandling)
        {
            switch (outOfRangeHandling)
            {
                case TiltOutOfRangeHandling.CancelScan:
                    return Alrinor.Scanning.Control.OutOfRangeHandling.CancelScan;
                case TiltOutOfRangeHandling.FlagData:
                    return Alrinor.Scanning.Control.OutOfRangeHandling.Continue;
                default:
                    throw new System.ArgumentOutOfRangeException("outOfRangeHandling", outOfRangeHandling, null);
            }
        }
    }
}

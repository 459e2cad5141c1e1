/*
 * Converts kinematic calibration data from KinParams into KinematicParameters, copying each value
 * field by field. Each validity state is translated between the two state enums through a switch.
 * The KinParams Convert relies on the state Convert for its four validity fields, so one unmapped
 * state aborts the whole conversion.
 */
using System;
using System.Runtime.CompilerServices;

using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.ScanControl
{
    public static class KinParamsExtension
    {
        /// <summary>
        /// Maps each state to the member of the same name. Any value outside the four listed, such
        /// as a cast integer, throws NotSupportedException whose message is only the type name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KinematicParametersState Convert(this KinParamsState kinParamsState)
        {
            switch (kinParamsState)
            {
                case KinParamsState.NoCal:
                    return KinematicParametersState.NoCal;
                case KinParamsState.SingleTemperatureCal:
                    return KinematicParametersState.SingleTemperatureCal;
                case KinParamsState.SingleTemperatureReCal:
                    return KinematicParametersState.SingleTemperatureReCal;
                case KinParamsState.ValidCal:
                    return KinematicParametersState.ValidCal;
                default:
                    throw new NotSupportedException("KinParamsState");
            }
        }

        /// <summary>
        /// Each of the thirteen parameters is copied as a triple: its value at base temperature,
        /// its user value at base temperature and its DeltaP term. Every value is copied unchanged,
        /// with no unit or temperature adjustment here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static KinematicParameters Convert(this KinParams kinParams)
        {
            // The initializer lists the triples in four groups, each closed by a validity flag:
            // five with KinAngValid, four with KinOffValid, two with RangeValid and two with
            // IncValid. BaseTemperature is read from the KinParams type, not from the kinParams
            // argument.
            return new KinematicParameters
                {
                    Lam1AtBaseTemperature = kinParams.lam1AtBaseTemperature,
                    Lam1UserAtBaseTemperature = kinParams.lam1UserAtBaseTemperature,
                    Lam1DeltaP = kinParams.lam1DeltaP,
                    Lam2AtBaseTemperature = kinParams.lam2AtBaseTemperature,
                    Lam2UserAtBaseTemperature = kinParams.lam2UserAtBaseTemperature,
                    Lam2DeltaP = kinParams.lam2DeltaP,
                    MuAtBaseTemperature = kinParams.muAtBaseTemperature,
                    MuUserAtBaseTemperature = kinParams.muUserAtBaseTemperature,
                    MuDeltaP = kinParams.muDeltaP,
                    EpsAtBaseTemperature = kinParams.epsAtBaseTemperature,
                    EpsUserAtBaseTemperature = kinParams.epsUserAtBaseTemperature,
                    EpsDeltaP = kinParams.epsDeltaP,
                    DelElAtBaseTemperature = kinParams.delElAtBaseTemperature,
                    DelElUserAtBaseTemperature = kinParams.delElUserAtBaseTemperature,
                    DelElDeltaP = kinParams.delElDeltaP,
                    KinAngValid = kinParams.kinAngValid.Convert(),
                    SoyAtBaseTemperature = kinParams.soyAtBaseTemperature,
                    SoyUserAtBaseTemperature = kinParams.soyUserAtBaseTemperature,
                    SoyDeltaP = kinParams.soyDeltaP,
                    MoxAtBaseTemperature = kinParams.moxAtBaseTemperature,
                    MoxUserAtBaseTemperature = kinParams.moxUserAtBaseTemperature,
                    MoxDeltaP = kinParams.moxDeltaP,
                    Ls2AtBaseTemperature = kinParams.ls2AtBaseTemperature,
                    Ls2UserAtBaseTemperature = kinParams.ls2UserAtBaseTemperature,
                    Ls2DeltaP = kinParams.ls2DeltaP,
                    Ls3AtBaseTemperature = kinParams.ls3AtBaseTemperature,
                    Ls3UserAtBaseTemperature = kinParams.ls3UserAtBaseTemperature,
                    Ls3DeltaP = kinParams.ls3DeltaP,
                    KinOffValid = kinParams.kinOffValid.Convert(),
                    RngOffAtBaseTemperature = kinParams.rngOffAtBaseTemperature,
                    RngOffUserAtBaseTemperature = kinParams.rngOffUserAtBaseTemperature,
                    RngOffDeltaP = kinParams.rngOffDeltaP,
                    RngSclAtBaseTemperature = kinParams.rngSclAtBaseTemperature,
                    RngSclUserAtBaseTemperature = kinParams.rngSclUserAtBaseTemperature,
                    RngSclDeltaP = kinParams.rngSclDeltaP,
                    RangeValid = kinParams.rangeValid.Convert(),
                    LenIdxAtBaseTemperature = kinParams.lenIdxAtBaseTemperature,
                    LenIdxUserAtBaseTemperature = kinParams.lenIdxUserAtBaseTemperature,
                    LenIdxDeltaP = kinParams.lenIdxDeltaP,
                    CroIdxAtBaseTemperature = kinParams.croIdxAtBaseTemperature,
                    CroIdxUserAtBaseTemperature = kinParams.croIdxUserAtBaseTemperature,
                    CroIdxDeltaP = kinParams.croIdxDeltaP,
                    IncValid = kinParams.incValid.Convert(),
                    BaseTemperature = KinParams.BaseTemperature
                };
        }
    }
}

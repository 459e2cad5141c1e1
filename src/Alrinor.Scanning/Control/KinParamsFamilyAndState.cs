/*
 * Enumerates kinematic parameter families and states, and only KinParamsState is marked
 * Serializable.
 */
using System;

namespace Alrinor.Scanning.Control
{
    public enum KinParamsFamily { KinParamsFamilyP20, KinParamsFamilyP40 }
    [Serializable]
    public enum KinParamsState { NoCal, SingleTemperatureCal, SingleTemperatureReCal, ValidCal }
}

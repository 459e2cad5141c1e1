/*
 * Copies a backend battery report into the RPC BatteryStatus, field by field: the active flag,
 * availability flag and charge percent for each of the two battery slots. Nothing is computed or
 * checked, so the RPC side gets the values exactly as the backend reported them.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        /// <summary>
        /// NoInlining tells the JIT to keep this conversion as its own call, as on every Convert in
        /// this class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static BatteryStatus Convert(Alrinor.Scanning.BackendAdapter.BatteryStatus batteryStatus)
        {
            return new BatteryStatus()
            {
                Battery1Active = batteryStatus.Battery1Active,
                Battery2Active = batteryStatus.Battery2Active,
                Battery1Available = batteryStatus.Battery1Available,
                Battery2Available = batteryStatus.Battery2Available,
                Battery1Percent = batteryStatus.Battery1Percent,
                Battery2Percent = batteryStatus.Battery2Percent
            };
        }
    }
}

/*
 * Converts a scanner PowerInfo into read-only IPowerInfo objects for the API. PowerInfoImpl wraps
 * each of its three power sources in a PowerSourceInfoImpl. That class copies the status flags and
 * counters and translates the source type through EnumConverter. Everything is captured at
 * construction, so the objects are snapshots that do not follow later power changes.
 */
using System.Runtime.CompilerServices;
using Alrinor.Scanning.Control;

namespace Alrinor.Scanning.ScannerAPI.Data
{
    internal class PowerInfoImpl : IPowerInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PowerInfoImpl(PowerInfo powerInfo)
        {
            // The internal sources IntBattery1 and IntBattery2 are exposed as Battery1 and
            // Battery2.
            Battery1 = new PowerSourceInfoImpl(powerInfo.IntBattery1);
            Battery2 = new PowerSourceInfoImpl(powerInfo.IntBattery2);
            External = new PowerSourceInfoImpl(powerInfo.External);
        }

        #region Contract Implementation

        public IPowerSourceInfo Battery1 { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public IPowerSourceInfo Battery2 { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public IPowerSourceInfo External { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        #endregion
    }

    internal class PowerSourceInfoImpl : IPowerSourceInfo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PowerSourceInfoImpl(PowerSourceInfo powerSourceInfo)
        {
            Cold = powerSourceInfo.Cold;
            RemainingRunTime = powerSourceInfo.RemainingRunTime;
            RemainingCapacity = powerSourceInfo.RemainingCapacity;
            Active = powerSourceInfo.Active;
            ReadyToUse = powerSourceInfo.ReadyToUse;
            Available = powerSourceInfo.Available;
            // Type is converted last. A source type other than Battery or External throws
            // InvalidEnumArgumentException here, so no PowerSourceInfoImpl is produced, and
            // therefore no PowerInfoImpl either.
            Type = Converters.EnumConverter.ConvertToSourceType(powerSourceInfo.Type);
        }

        #region Contract Implementation
        public SourceType Type { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool Available { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool ReadyToUse { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool Active { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        /// <summary>
        /// Capacity and run time are copied as given, with no range check or unit conversion.
        /// </summary>
        public int RemainingCapacity { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public int RemainingRunTime { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }

        public bool Cold { get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        #endregion
    }
}

/*
 * Defines immutable status values that the back end passes as event data: storage state, the state
 * of two batteries, and a progress pair. StorageStatus and BatteryStatus compare by value. The
 * typed Equals does the field comparison, and the object Equals and the == and != operators all
 * route into it. GetHashCode mixes the same fields, so equal values hash alike. Progress is a
 * plain pair with no equality or checks of its own.
 */
using System;
using System.Runtime.CompilerServices;

namespace Alrinor.Scanning.BackendAdapter
{
#region StorageStatus class

    public class StorageStatus : EventArgs, IEquatable<StorageStatus>
    {
        /// <summary>
        /// The fields are readonly and set only by the constructor, so the hash of an instance
        /// never changes after it is built.
        /// </summary>
        public readonly bool Attached;
        public readonly long UsedBytes;
        public readonly long FreeBytes;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StorageStatus(bool attached, long usedBytes, long freeBytes)
        {
            Attached = attached;
            UsedBytes = usedBytes;
            FreeBytes = freeBytes;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(StorageStatus other)
        {
            // Null is never equal, and the same reference returns true before the three fields are
            // compared.
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return UsedBytes == other.UsedBytes && FreeBytes == other.FreeBytes && Attached == other.Attached;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // This requires the exact same runtime type, so a derived-class instance never equals
            // a base-class instance through this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((StorageStatus) obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            unchecked
            {
                // Each field is folded in with multiply-by-397 and XOR, and unchecked makes
                // overflow wrap instead of throwing. For example, used 0, free 0 and attached true
                // give 0, then 0, then 0 ^ 1 = 1, since true hashes to 1.
                var hashCode = UsedBytes.GetHashCode();
                hashCode = (hashCode*397) ^ FreeBytes.GetHashCode();
                hashCode = (hashCode*397) ^ Attached.GetHashCode();
                return hashCode;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(StorageStatus left, StorageStatus right)
        {
            // The two-argument Equals here is object.Equals, which returns true for two nulls,
            // false when only one is null, and otherwise calls the override above.
            return Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(StorageStatus left, StorageStatus right)
        {
            return !Equals(left, right);
        }
    }
#endregion

#region Progress struct

    /// <summary>
    /// Nothing keeps Current at or below Final or keeps Final above zero. A default Progress holds
    /// zero for both, so a caller computing a fraction must handle that.
    /// </summary>
    public struct Progress
    {
        public readonly long Current;
        public readonly long Final;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Progress(long current, long final)
        {
            Current = current;
            Final = final;
        }
    }
#endregion

#region Battery Status

    public class BatteryStatus : EventArgs, IEquatable<BatteryStatus>
    {
        /// <summary> Whether Battery 1 is available </summary>
        public readonly bool Battery1Available;
        /// <summary> Whether Battery 2 is available </summary>
        public readonly bool Battery2Available;
        /// <summary> Whether Battery 1 is active </summary>
        public readonly bool Battery1Active;
        /// <summary> Whether Battery 2 is active </summary>
        public readonly bool Battery2Active;
        /// <summary> Percentage value for Battery 1 </summary>
        public readonly int Battery1Percent;
        /// <summary> Percentage value for Battery 2 </summary>
        public readonly int Battery2Percent;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public BatteryStatus(bool battery1Available, bool battery1Active, int battery1Percent, bool battery2Available, bool battery2Active, int battery2Percent)
        {
            Battery1Available = battery1Available;
            Battery1Active = battery1Active;
            Battery1Percent = battery1Percent;

            Battery2Available = battery2Available;
            Battery2Active = battery2Active;
            Battery2Percent = battery2Percent;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(BatteryStatus other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Battery1Available == other.Battery1Available && Battery2Available == other.Battery2Available && Battery1Active == other.Battery1Active && Battery2Active == other.Battery2Active && Battery1Percent == other.Battery1Percent && Battery2Percent == other.Battery2Percent;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((BatteryStatus) obj);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Battery1Available.GetHashCode();
                hashCode = (hashCode*397) ^ Battery2Available.GetHashCode();
                hashCode = (hashCode*397) ^ Battery1Active.GetHashCode();
                hashCode = (hashCode*397) ^ Battery2Active.GetHashCode();
                // The percentages are ints and enter the hash directly, while the booleans
                // contribute 1 for true and 0 for false.
                hashCode = (hashCode*397) ^ Battery1Percent;
                hashCode = (hashCode*397) ^ Battery2Percent;
                return hashCode;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(BatteryStatus left, BatteryStatus right)
        {
            // Null handling is the same as in StorageStatus, so two null references compare equal.
            return Equals(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(BatteryStatus left, BatteryStatus right)
        {
            return !Equals(left, right);
        }
    }
    #endregion
}

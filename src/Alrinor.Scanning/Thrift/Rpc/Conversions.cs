/*
 * Converts the Thrift task type to the measurement task type: RangeScan keeps its name, Imaging
 * becomes AcquireImages and RangeAndImaging becomes RangeScanAndAcquireImages. Any other value
 * falls out of the switch and raises ArgumentException, not the ArgumentOutOfRangeException that
 * the other conversions use.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thrift.Rpc
{
    public static partial class Conversions
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Alrinor.Scanning.Measurement.TaskType Convert(Thrift.Rpc.TaskType taskType)
        {
            switch (taskType)
            {
                case Thrift.Rpc.TaskType.RangeScan:
                    return Alrinor.Scanning.Measurement.TaskType.RangeScan;
                case Thrift.Rpc.TaskType.Imaging:
                    return Alrinor.Scanning.Measurement.TaskType.AcquireImages;
                case Thrift.Rpc.TaskType.RangeAndImaging:
                    return Alrinor.Scanning.Measurement.TaskType.RangeScanAndAcquireImages;
            }

            throw new ArgumentException("TaskType: enum value not defined");
        }
    }
}

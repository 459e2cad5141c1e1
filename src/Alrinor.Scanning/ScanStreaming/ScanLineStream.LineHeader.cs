/*
 * The header writer of ScanLineStream: the sixteen-byte marker is written before it by WriteLineMarker,
 * and this writes the header fields of SensorStreamFormat.P20ScanLineHeader after it.
 */
using System;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.P20;

namespace ScanStreaming
{
  internal partial class ScanLineStream
  {
    private unsafe IntPtr WriteLineHeader(IntPtr dest, int lineTimeIndex, int numEl, bool isBack, bool isFirst, int numReturns,
      double temperature, bool tiltValid, double inclLenOriAtAz0, double inclCroOriAtAz0)
    {
      var header = (SensorStreamFormat.P20ScanLineHeader*)dest.ToPointer();
      header->LineTimeIndex = lineTimeIndex;
      header->NumElevations = numEl;
      header->NumReturns = numReturns;
      header->Flags = (isBack ? SensorStreamFormat.FlagBackLine : 0)
        | (isFirst ? SensorStreamFormat.FlagFirstLineInTime : 0)
        | (BinaryType == BinaryType.P20V2 || BinaryType == BinaryType.BLK360 ? SensorStreamFormat.FlagTrigonometricData : 0)
        | (tiltValid ? SensorStreamFormat.FlagTiltValid : 0);
      header->Temperature = temperature;
      header->InclLenOriAtAz0 = inclLenOriAtAz0;
      header->InclCroOriAtAz0 = inclCroOriAtAz0;
      // Microseconds since 1970; the last point follows after the elevation sweep of the line.
      header->FirstPointTimeStamp = (ulong)((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).Ticks / 10);
      header->LastPointTimeStamp = header->FirstPointTimeStamp
        + (ulong)(Math.Max(0, numEl - 1) * ElevationStepPerMeasurement / ScanElevationSpeed * 1e6);
      return dest + sizeof(SensorStreamFormat.P20ScanLineHeader);
    }
  }
}

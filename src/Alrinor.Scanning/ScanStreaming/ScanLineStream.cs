/*
 * Streams simulated scan lines to consumers through a producer–consumer queue that uses the
 * instance itself as its lock and monitor. StartStreaming makes a fresh queue and starts a
 * long-running task that, after a short pause, builds one binary line per line-time index from the
 * given start up to NumAz, blocking while twenty lines are queued. PeekScanLine and TakeScanLine
 * block on the same monitor until a line exists, and a take pulses the producer awake. Stop
 * disposes the queued lines, sets the queue to null, wakes every waiter and then waits for the
 * task. Each line holds a marker, a header, NumEl measurements, a skipped trailer and a closing
 * marker.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Alrinor.Scanning;
using Alrinor.Scanning.Data;
using Alrinor.Scanning.Mathematics;
using Alrinor.Scanning.P20;
using Alrinor.Scanning.P20.Simulation;
using ScanLineCursors;

namespace ScanStreaming
{
  internal partial class ScanLineStream : IDisposable
  {
    #region member

    /// <summary>
    /// Stays null until StartStreaming runs; Stop waits on it when it is set.
    /// </summary>
    private Task streamTask;
    /// <summary>
    /// A null queue means the stream is stopped or never started, and every waiter treats it that
    /// way; it is only read or changed under lock(this).
    /// </summary>
    private Queue<ScanLineCursor> generatedLines;
    /// <summary>
    /// Shared with other users of the cloud, so the header fields and the laser direction are set
    /// under a lock on the cloud itself.
    /// </summary>
    private readonly SimulatedPointCloudCollection cloudData;

    #endregion member

    #region cTor/dTor

    public ScanLineStream(
      double scanWindowCenterAzOri,
      double scanWindowCenterElOri,
      double scanWindowDeltaAz,
      double scanWindowDeltaEl,
      int numAz,
      int numEl,
      int numReturns,
      double scanPeriod,
      BinaryType type,
      SimulatedPointCloudCollection cloud)
    {
      this.ScanWindowCenterAzOri = scanWindowCenterAzOri;
      this.ScanWindowCenterElOri = scanWindowCenterElOri;
      this.ScanWindowDeltaAz = scanWindowDeltaAz;
      this.ScanWindowDeltaEl = scanWindowDeltaEl;
      this.NumAz = numAz;
      // The back-scan line count comes from the azimuth span and line count; the remaining lines
      // are front lines.
      this.NumBackScanLines = LinePosTransform.CalculateNumBackScanLines(scanWindowDeltaAz, numAz);
      this.NumEl = numEl;
      var numFrontScanLines = numAz - NumBackScanLines;

      var overlapc = LinePosTransform.ApplyOverlapAngleAndExtraLines(scanWindowDeltaAz, numAz, this.NumBackScanLines);

      this.BinaryType = type;
      this.NumReturns = numReturns;
      this.cloudData = cloud;

      // One full elevation turn per scanPeriod, so a period of 0.5 gives 4π radians per unit of
      // time.
      this.ScanElevationSpeed = 2 * Math.PI / (double)scanPeriod;
      // NumEl measurements cover scanWindowDeltaEl, so a full 2π turn holds NumEl·2π/ΔEl
      // measurement slots; NumEl 100 with ΔEl π gives 200.
      var numLinesInOneRound = NumEl * 2 * Math.PI / scanWindowDeltaEl;
      // The azimuth moves by one line step for each full elevation turn.
      this.ScanAzimuthSpeed = this.ScanElevationSpeed / numLinesInOneRound;
      // The start is centered on the window using half the combined front and back non-overlapping
      // spans, then wrapped into the unsigned range.
      this.WindowAzimuthStartOri = AngleHelper.ConvertToUnsignedRadian(scanWindowCenterAzOri - (overlapc.DeltaAzFrontNonOverlapping + overlapc.DeltaAzBackNonOverlapping) / 2);
      this.WindowElevationStartOri = AngleHelper.ConvertToUnsignedRadian(scanWindowCenterElOri - scanWindowDeltaEl / 2);
      this.WindowElevationEndOri = AngleHelper.ConvertToUnsignedRadian(scanWindowCenterElOri + scanWindowDeltaEl / 2);
      // NumEl − 1 intervals put the first and last measurements on the window edges; ΔEl π/2 with
      // NumEl 91 gives a step of π/180.
      this.ElevationStepPerMeasurement = scanWindowDeltaEl / (this.NumEl - 1);
      this.AzimuthStepPerLine = overlapc.DeltaAzFront / (numFrontScanLines - 1);
      var numMeasurementsInOneRound = (double)(this.NumEl * 2 * Math.PI / scanWindowDeltaEl);
      // One line's azimuth step is spread across the measurements of a full round, so azimuth
      // drifts a little within each line.
      this.AzimuthStepPerMeasurement = this.AzimuthStepPerLine / (numMeasurementsInOneRound - 1);
    }

    public void Dispose()
    {
      Stop();
    }

    /// <summary>
    /// Finalization goes through Dispose to Stop, which takes the lock and waits for the producer
    /// task.
    /// </summary>
    ~ScanLineStream()
    {
      this.Dispose();
    }

    #endregion cTor/dTor

    #region public properties

    public double ScanWindowCenterAzOri { get; private set; }
    public double ScanWindowCenterElOri { get; private set; }
    public double ScanWindowDeltaAz { get; private set; }
    public double ScanWindowDeltaEl { get; private set; }

    public double ScanElevationSpeed { get; private set; }

    public double ScanAzimuthSpeed { get; private set; }
    public double AzimuthStepPerMeasurement { get; private set; }
    public double AzimuthStepPerLine { get; private set; }
    public double ElevationStepPerMeasurement { get; private set; }
    public double WindowAzimuthStartOri { get; private set; }
    public double WindowElevationStartOri { get; private set; }
    public double WindowElevationEndOri { get; private set; }
    public int NumAz { get; private set; }
    public int NumEl { get; private set; }
    public BinaryType BinaryType { get; private set; }
    public int NumReturns { get; private set; }
    public int NumBackScanLines { get; private set; }

    public bool IsStreamRunning { get; private set; }

    public System.DateTime ScanStarted { get; private set; }

    /// <summary>
    /// Returns the oldest line without removing it, blocking while the queue is empty.
    /// </summary>
    public ScanLineCursor PeekScanLine()
    {
      ScanLineCursor line;

      lock (this)
      {
        if (null == generatedLines)
          throw new ObjectDisposedException("generated lines");

        if (0 == generatedLines.Count)
        {
          Monitor.Wait(this);

          // Rechecked after waking because Stop may have set the queue to null while this thread
          // was waiting.
          if (null == generatedLines)
            throw new ObjectDisposedException("generated lines");
        }

        line = generatedLines.Peek();
      }

      return line;
    }

    public ScanLineCursor TakeScanLine()
    {
      ScanLineCursor line;

      lock (this)
      {
        if (null == generatedLines)
          throw new ObjectDisposedException("generated lines");

        if (0 == generatedLines.Count)
        {
          Monitor.Wait(this);

          if (null == generatedLines)
            throw new ObjectDisposedException("generated lines");
        }

        line = generatedLines.Dequeue();
        // Wakes a producer blocked on a full queue now that a slot is free.
        Monitor.Pulse(this);
      }

      return line;
    }

    public int ScanStartLineTimeIndex { get; private set; }

    /// <summary>
    /// Lines are produced from lineTimeIndex through NumAz − 1; a start at or past NumAz produces
    /// nothing and leaves consumers waiting.
    /// </summary>
    public void StartStreaming(int lineTimeIndex)
    {
      lock (this)
      {
        ScanStarted = System.DateTime.Now;
        ScanStartLineTimeIndex = lineTimeIndex;
        generatedLines = new Queue<ScanLineCursor>();
        IsStreamRunning = true;
      }

      streamTask = new Task(() =>
      {
        System.Threading.Thread.Sleep(200);

        for (var lineTimeIdx = lineTimeIndex; lineTimeIdx < NumAz; ++lineTimeIdx)
        {
          // instantiate line
          ScanLineCursor line = this.InstantiateGeneratedScanLineBuffer(lineTimeIdx);

          lock (this)
          {
            // A null queue means Stop ran, and breaking out ends the task so Stop's Wait can
            // return.
            if (null == generatedLines)
              break;

            // Caps the queue at twenty lines; the producer waits for a take or a stop.
            if (generatedLines.Count() == 20)
            {
              Monitor.Wait(this);

              if (null == generatedLines)
                break;
            }

            generatedLines.Enqueue(line);
            // Wakes a consumer waiting on an empty queue.
            Monitor.Pulse(this);
          }
        }
      }, TaskCreationOptions.LongRunning);

      streamTask.ContinueWith(x =>
      {
        // Reading Exception marks the fault as observed, so a failed producer is not rethrown when
        // the task is finalized.
        var ex = x.Exception;
      }, TaskContinuationOptions.OnlyOnFaulted);

      streamTask.Start();
    }

    /// <summary>
    /// Safe to call more than once: a second call finds the queue already null and waits on the
    /// finished task.
    /// </summary>
    public void Stop()
    {
      lock (this)
      {
        IsStreamRunning = false;

        if (null != generatedLines)
        {
          foreach (var l in generatedLines)
            l.Dispose();

          generatedLines = null;
          // Wakes every blocked consumer and the producer so they see the null queue and leave.
          Monitor.PulseAll(this);
        }
      }

      // Waiting happens outside the lock, because the producer needs the lock to see the stop and
      // finish.
      if (null != streamTask)
        streamTask.Wait();
    }

    #endregion public properties

    #region private methods

    private ScanLineCursor InstantiateGeneratedScanLineBuffer(int lineTimeIndex)
    {
      var line = new ScanLineCursor
      {
        LineTimeIndex = lineTimeIndex,
        ScanLine = new UnAlignedScanLineBuffer(SensorStreamFormat.CalculateRawLineSize(NumEl, NumReturns)),
        UnreadGeneratedScanLineBytes = 0
      };

      // End of the buffer, used by WriteMeasurement to refuse writes past it.
      var lineFin = (IntPtr)line.ScanLine.Pointer + line.ScanLine.Buffer.Length;

      IntPtr dest = line.ScanLine.Pointer;

      bool isFwd;
      // Only the direction flag is used; the spatial index it returns is dropped.
      LinePosTransform.LineTimeIndexToSpatialIndex(lineTimeIndex, NumAz, NumBackScanLines, out isFwd);

      dest = this.WriteLineMarker(dest);
      lock (this.cloudData)
      {
        // Header flags: backward is the inverse of isFwd, and the first-line flag is set only for
        // index 0.
        dest = this.WriteLineHeader(dest, lineTimeIndex, NumEl, !isFwd, 0 == lineTimeIndex, NumReturns,this.cloudData.Temperature, this.cloudData.TiltValid, this.cloudData.InclLenOriAtAz0, this.cloudData.InclCroOriAtAz0);
      }
      // Backward lines start at π minus the window end, so an end of 2.0 gives about 1.1416.
      var elStart = (isFwd ? WindowElevationStartOri : AngleHelper.ConvertToUnsignedRadian(Math.PI - WindowElevationEndOri));

      var frontLineIdx = 0;
      if (0 != lineTimeIndex)
      {
        int dummy;
        LinePosTransform.CalculateNumberOfScannedLines(
          lineTimeIndex - 1,
          NumAz,
          NumBackScanLines,
          out frontLineIdx,
          out dummy);
      }

      var azStart = this.WindowAzimuthStartOri + frontLineIdx * this.AzimuthStepPerLine;

      for (int iel = 0; iel < NumEl; ++iel)
      {
        double azimuth = AngleHelper.ConvertToUnsignedRadian(azStart + iel * this.AzimuthStepPerMeasurement);
        double elevation = AngleHelper.ConvertToUnsignedRadian(elStart + iel * this.ElevationStepPerMeasurement);

        // The measurement is read under the same lock: the sensor simulator turns the laser (ReadScanLine, moves) on other threads.
        lock (this.cloudData)
        {
          this.cloudData.SetLaserDirection(azimuth, elevation);

          dest = this.WriteMeasurement(
              dest,
              lineFin,
              this.cloudData.LaserAzimuthOri,
              this.cloudData.LaserElevationOri,
              !isFwd,
              this.cloudData.Range,
              this.cloudData.Intensity,
              this.cloudData.Status);
        }
      }

      dest = this.SkipLineTrailer(dest);

      dest = this.WriteLineMarker(dest);

      // Bytes actually written, measured from the buffer start to the final position after the
      // closing marker.
      line.UnreadGeneratedScanLineBytes = (int)(dest.ToInt64() - ((IntPtr)line.ScanLine.Pointer).ToInt64());

      return line;
    }

    /// <summary>
    /// Writes sixteen bytes of i·17, which runs 0, 17, … 255, and returns the position after them.
    /// </summary>
    private IntPtr WriteLineMarker(IntPtr dest)
    {
      unsafe
      {
        var pdest = (byte*)dest.ToPointer();
        for (int i = 0; i < 16; ++i)
        {
          *pdest = (byte)(i * 17);
          ++pdest;
        }
        return dest + 16;
      }
    }

    private unsafe IntPtr WriteMeasurement(IntPtr dest, IntPtr lineFin, double az, double el, bool isBack, double range, double intensity, MeasurePointStatus measStatus)
    {
      // Each measurement takes a 16-byte direction plus 12 bytes per return, so two returns take
      // 40 bytes.
      var nextDest = dest + 16 + NumReturns * 12;

      if (nextDest.ToPointer() >= lineFin.ToPointer())
        throw new InternalBufferOverflowException("scan line buffer too small");

      switch (BinaryType)
      {
        case BinaryType.P20V1:
        case BinaryType.HDS6200:
          {
            // Maps [0, 2π) onto the full uint range, so π becomes 2^31.
            var urAz = (uint)(AngleHelper.ConvertToUnsignedRadian(az) * ((Int64)1 << 32) / 2.0 / Math.PI);
            var urEl = (uint)(AngleHelper.ConvertToUnsignedRadian(el) * ((Int64)1 << 32) / 2.0 / Math.PI);

            var pointDirectionDest = (SensorStreamFormat.P20ScanPointDirection*)dest.ToPointer();
            pointDirectionDest->Azimuth = urAz;
            pointDirectionDest->AzimuthDuplicate = urAz;
            pointDirectionDest->Elevation = urEl;
            pointDirectionDest->ElevationDuplicate = urEl;
          }
          break;
        case BinaryType.P20V2:
        case BinaryType.BLK360:
          {
            var dest4 = (SensorStreamFormat.P20ScanPointDirection*)dest.ToPointer();
            // Fixed-point with 0x7fffffff as one, so cos 0 becomes 2147483647.
            dest4->CosAzOri = (int)(Math.Cos(az) * 0x7fffffff);
            dest4->SinAzOri = (int)(Math.Sin(az) * 0x7fffffff);
            dest4->CosElOri = (int)(Math.Cos(el) * 0x7fffffff);
            dest4->SinElOri = (int)(Math.Sin(el) * 0x7fffffff);
            break;
          }
      }

      var pDestReturn = (SensorStreamFormat.P20ScanPointReturn*)(dest + 16).ToPointer();

      for (int ir = 0; ir < NumReturns; ++ir)
      {
        pDestReturn->StatusExt = 0;
        // A range or intensity of −1 writes an empty return with status 19.
        if (((-1d) == range) || ((-1d) == intensity))
        {
          pDestReturn->Range = 0;
          pDestReturn->Intensity = 0;
          pDestReturn->Status = 19;
        }
        else
        {
          // Range in units of 2^−20, so 1.5 becomes 1572864; intensity scales a fraction onto
          // ushort, so 0.5 becomes 32767.
          pDestReturn->Range = (int)(range * (1 << 20));
          pDestReturn->Intensity = (ushort)(intensity * ushort.MaxValue);
          pDestReturn->Status = 7;

          // Bits 0–2 of SnrDomain move to bits 1–3 of a nibble placed in status bits 12–15;
          // SnrDomain 9 gives nibble 2.
          short snrDomain = (short)((measStatus.SnrDomain << 1) & 15);
          snrDomain = (short)(snrDomain << 12);
          pDestReturn->Status = (short)((int)pDestReturn->Status | (int)snrDomain);
          // Bit 3 of SnrDomain becomes bit 0 of StatusExt, so SnrDomain 9 sets it.
          int snrHd = (measStatus.SnrDomain >> 3) & 0x01;
          pDestReturn->StatusExt |= snrHd;
        }

        ++pDestReturn;
      }

      return nextDest;
    }

    private IntPtr SkipLineTrailer(IntPtr dest)
    {
      // Advances past the 12 + 120 trailer bytes without writing them, leaving whatever the buffer
      // already holds.
      return dest + 12 + 120;
    }

    #endregion private methods
  }
}
